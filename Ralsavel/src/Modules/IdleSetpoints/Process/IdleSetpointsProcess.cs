/*
 * Puts the instrument into its idle state. Unless in test mode, it requires communication. It then
 * copies the configuration and temperatures into parameters and runs the single idle-setpoints
 * step. Finally it runs cleanup and reports either an idle or an error status. Start simply
 * forwards its argument to PerformProcess.
 */
using Belrador.Common.Modules.Process;
using Ralsavel.Models;
using Ralsavel.Modules.IdleSetpoints.Process.Parameters;
using Ralsavel.Modules.IdleSetpoints.Process.Steps;
using Prism.Events;

namespace Ralsavel.Modules.IdleSetpoints.Process
{
    internal sealed class IdleSetpointsProcess : ProcessBase
    {
        private readonly Core _Core;

        internal IdleSetpointsProcess(IEventAggregator eventAggregator, Core core) : base(eventAggregator)
        {
            _Core = core;
        }

        internal void Start(object obj)
        {
            PerformProcess(obj);
        }

        protected override bool PerformProcess(object obj)
        {
            // Test mode skips the communication check; otherwise, a core that is not communicating
            // returns false before any work is done.
            if (!_Core.IsTestMode && !_Core.IsCommunicating)
                return false;

            bool isCancelled = false;
            var parameters = CreateParameters();

            if (!isCancelled && !PerformWork(new S01_IdleSetpoints(_Core, parameters)))
                isCancelled = true;

            parameters = null;

            CleanUp(isCancelled);

            return true;
        }

        private void CleanUp(bool isCancelled)
        {
            // Base cleanup runs first, so the status set below comes after anything that cleanup
            // does.
            CleanUp();

            if (isCancelled)
                SetStatus("Error. Unable to set to idle state.");
            else
                SetStatus("Instrument Idle");
        }

        private IdleSetpointsParameters CreateParameters()
        {
            var configuration = _Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel();

            var temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();

            return new IdleSetpointsParameters(configuration, ProcessStatusPublisher, temperatures);
        }
    }
}
