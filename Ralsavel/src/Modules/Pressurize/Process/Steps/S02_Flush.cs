using Ralsavel.Models;
using Ralsavel.Modules.Pressurize.Process.Parameters;

namespace Ralsavel.Modules.Pressurize.Process.Steps
{
    /// <summary>
    /// Represents a step in the internal process method
    /// </summary>
    sealed class S02_Flush : PressurizeStepBase
    {
        #region Constructors

        /// <summary>
        /// Default constructor for a step in the internal process method
        /// </summary>
        /// <param name="core">Instance of Core representing the instruments for this automation</param>
        /// <param name="parameters">Instance of PressurizeParameters that contains parameters to be used within this class</param>
        internal S02_Flush(Core core, PressurizeParameters parameters) : base(core, parameters, nameof(S02_Flush))
        {
        }

        /// <summary>
        /// All valves are closed when the step ends, whatever state Tick left them in.
        /// </summary>
        protected override bool Finish()
        {
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        /// <summary>
        /// Called when this step is about to start process
        /// </summary>
        protected override bool Start()
        {
            ClearStatus();
            return base.Start();
        }

        /// <summary>
        /// Called when this step is expecting execution desired work
        /// </summary>
        protected override void Tick()
        {
            // FlushTime is in minutes, so a value of 2 holds the pressurize valve open for two
            // minutes. A FlushTime of 0 or less closes the valve and stops on the first tick.
            if (Elapsed.TotalMinutes < Parameters.Configuration.FlushTime)
            {
                Valves.PressurizeValve = true;
                SetStatusByMinutes("Flushing Inlet", Elapsed.TotalMinutes, Parameters.Configuration.FlushTime);
            }
            else
            {
                Valves.PressurizeValve = false;
                StopTimer();
            }
        }
        #endregion Constructors
    }
}
