/*
 * Runs the pressurize process for one PressurizeViewModel. It validates the method and lights the
 * pressurizing-canister LED. It then loops: a wait-for-button step runs, followed by a pressurize
 * or flush step chosen by that wait, until a step fails. One PressurizeParameters object per run
 * is shared by every step and carries the method, the configuration model and the selected
 * PressurizeType. CleanUp follows the loop in every case except a null argument, and returns the
 * core to idle setpoints.
 */
using Belrador.Common.Modules.Process;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Modules.Pressurize.Process.Parameters;
using Prism.Events;
using Ralsavel.Modules.Pressurize.Process.Steps;

namespace Ralsavel.Modules.Pressurize.Process
{
    /// <summary>
    /// Represents the Pressurize process
    /// </summary>
    sealed class PressurizeProcess : ProcessBase
    {
        #region Fields

        readonly Models.Core _Core;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default constructor for PressurizeProcess
        /// </summary>
        /// <param name="eventAggregator"> Instance of running  EventAggregator service </param>
        /// <param name="core">Instance of Core used as the core (model) component for this module </param>
        internal PressurizeProcess(IEventAggregator eventAggregator, Models.Core core) : base(eventAggregator)
        {
            _Core = core;
        }

        #endregion Constructors

        /// <summary>
        /// Entry method for running this class
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected override bool PerformProcess(object arg)
        {
            ClearAll();
            var isCancelled = false;

            // A null argument returns true, meaning cancelled, before the LED or setpoints are
            // touched, so CleanUp is skipped on that path; an argument of another type throws on
            // this cast.
            var method = (PressurizeViewModel)arg;
            if (method == null)
            {
                isCancelled = true;
                return isCancelled;
            }

            var parameters = CreateParameters();
            // Steps write InitialPsia and FinalPsia into this same view model instance, so the
            // bound Psid recalculates as the run proceeds.
            parameters.Method = method;

            if (IsMethodValid(method))
                _Core.SetPressurizingCanisterLED(true);
            else
                isCancelled = true;

            // The loop has no other exit than a failed step: each pass waits for a button, runs
            // one action, and then waits again.
            while (!isCancelled)
            {
                if (!isCancelled && !PerformWork(new S01_WaitForButton(_Core, parameters)))
                    isCancelled = true;

                // Reaching this point after a successful wait means S01 assigned Pressurize or
                // Flush, because it only stops its timer once a type is set.
                if (parameters.PressurizeType == PressurizeTypes.Pressurize)
                {
                    if (!isCancelled && !PerformWork(new S02_Pressurize(_Core, parameters)))
                        isCancelled = true;
                }
                else if (parameters.PressurizeType == PressurizeTypes.Flush)
                {
                    if (!isCancelled && !PerformWork(new S02_Flush(_Core, parameters)))
                        isCancelled = true;
                }

                // Resetting to None forces the next S01 pass to detect a fresh button press
                // instead of reusing the last choice.
                parameters.PressurizeType = PressurizeTypes.None;
            }
                
            CleanUp(isCancelled);
            return isCancelled;
        }

        private void CleanUp(bool isCancelled)
        {
            _Core.SetPressurizingCanisterLED(false);

            SetStatus(string.Empty);
            // Setpoints go idle after the LED is turned off and the status is cleared, whether the
            // loop ended by failure or by invalid input.
            _Core.IdleSetpoints();
            CleanUp();
            return;
        }

        private PressurizeParameters CreateParameters() => new PressurizeParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);

        /// <summary>
        /// The checks run in order, and the first failure sets its message and returns false. For
        /// example, an Absolute method with TargetPsia 30 while P1 reads 32 is rejected, but a
        /// Factor method is not compared against P1.
        /// </summary>
        private bool IsMethodValid(PressurizeViewModel method)
        {
            if (method.ContainerType == ContainerTypes.None)
            {
                SetStatus("Method Invalid - Please select a container type.");
                return false;
            }

            if (method.DilutionType == DilutionTypes.None)
            {
                SetStatus("Method Invalid - Please select a dilution type.");
                return false;
            }

            if (method.DilutionType == DilutionTypes.Absolute && method.TargetPsia < method.PressureSensors.P1.Value)
            {
                SetStatus("Method Invalid - Target psia must be greater than current pressure.");
                return false;
            }

            if (method.DilutionType == DilutionTypes.Factor && method.DilutionFactor == DilutionFactors.None)
            {
                SetStatus("Method Invalid - Please select a dilution factor.");
                return false;
            }

            return true;
        }
    }
}
