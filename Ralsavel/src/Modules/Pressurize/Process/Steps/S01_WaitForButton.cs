using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Models;
using Ralsavel.Modules.Pressurize.Process.Parameters;

namespace Ralsavel.Modules.Pressurize.Process.Steps
{
    /// <summary>
    /// Represents a step in the internal process method
    /// </summary>
    sealed class S01_WaitForButton : PressurizeStepBase
    {
        #region Constructors
        /// <summary>
        /// P2 ranges read as the button signal, bounds inclusive: 35 to 45 selects pressurize, 0 to
        /// 15 selects flush. Anything else, e.g. 25 or a negative reading, keeps waiting.
        /// </summary>
        const double PRESSURIZE_MIN = 35;
        const double PRESSURIZE_MAX = 45;
        const double FLUSH_MIN = 0;
        const double FLUSH_MAX = 15;

        /// <summary>
        /// Default constructor for a step in the internal process method
        /// </summary>
        /// <param name="core">Instance of Core representing the instruments for this automation</param>
        /// <param name="parameters">Instance of PressurizeParameters that contains parameters to be used within this class</param>
        internal S01_WaitForButton(Core core, PressurizeParameters parameters) : base(core, parameters, nameof(S01_WaitForButton))
        {
        }

        protected override bool Start()
        {
            ResetValveCounters();
            ClearStatus();
            return base.Start();
        }

        protected override void Tick()
        {
            // Valves are positioned first, and the tick retries until both are confirmed, so the
            // button is never read before then.
            if (!SetLoopValveAndGetSuccess(Instrument7032D.LoopValvePositions.InjectingGas))
                return;

            if (!SetStreamValveAndGetSuccess(E7032Positions.Stream8))
                return;

            SetStatus("Press Flush or Pressurize Button to Start");

            if (PressureSensors.P2.Value >= PRESSURIZE_MIN && PressureSensors.P2.Value <= PRESSURIZE_MAX)
                Parameters.PressurizeType = PressurizeTypes.Pressurize;
            else if (PressureSensors.P2.Value >= FLUSH_MIN && PressureSensors.P2.Value <= FLUSH_MAX)
                Parameters.PressurizeType = PressurizeTypes.Flush;

            // Keeps waiting until a type is chosen, which relies on PressurizeType being None when
            // the step starts.
            if (Parameters.PressurizeType == PressurizeTypes.None)
                return;

            StopTimer();
        }

        #endregion Constructors
    }
}
