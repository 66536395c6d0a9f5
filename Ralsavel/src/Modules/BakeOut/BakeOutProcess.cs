/*
 * Runs the bake-out as a process. It checks that the core is communicating, copies the
 * configuration and temperatures into parameters, and runs the single bake-out step. It then
 * returns the instrument to idle setpoints and reports status.
 */
using Belrador.Common.Modules.Process;
using Ralsavel.Models;
using Ralsavel.Modules.BakeOut.Parameters;
using Ralsavel.Modules.BakeOut.Steps;
using Prism.Events;

namespace Ralsavel.Modules.BakeOut
{
    internal class BakeOutProcess : ProcessBase
    {
        private readonly Core _Core;

        internal BakeOutProcess(IEventAggregator eventAggregator, Core core) : base(eventAggregator)
        {
            _Core = core;
        }

        protected override bool PerformProcess(object arg)
        {
            // Returns false without doing any work when the core is not communicating. Otherwise
            // the method returns true, even when the step fails.
            if (!_Core.IsCommunicating)
                return false;

            bool isCancelled = false;
            var parameters = CreateParameters();

            if (!isCancelled && !PerformWork(new S01_BakeOut(_Core, parameters)))
                isCancelled = true;

            parameters = null;

            CleanUp(isCancelled);

            return true;
        }

        private void CleanUp(bool isCancelled)
        {
            // Idle setpoints are applied on both outcomes, but the idle status text is set only
            // when PerformWork succeeded.
            _Core.IdleSetpoints();

            if (!isCancelled)
                SetStatus("Instrument Idle");

            CleanUp();
        }

        private BakeOutParameters CreateParameters()
        {
            return new BakeOutParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher, _Core.Temperatures.ShallowCloneOfUnderLyingModel());
        }
    }
}
