/*
 * Steps typed by their parameters, whose publisher goes to the base step and whose configuration
 * is exposed; at each tick start, after the base's own work, a tripped heater safety is logged and
 * aborts the tick.
 */
using Ralsavel.Models;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Temperatures;
using System;

namespace Ralsavel.Infrastructure.Models.Steps.Base
{
	abstract class StepBase<TofParameters> : StepBase where TofParameters : ParametersBase
	{
		public StepBase(CoreBase core, TofParameters parameters, string id)
			: base(core, parameters.ProcessStatusPublisher, id)
		{
			Parameters = parameters;
		}

		protected IConfigurationModel Configuration => Parameters.Configuration;

		protected virtual TofParameters Parameters { get; private set; }

        protected override void OnTickBeginning()
        {
            base.OnTickBeginning();
            // The warning goes to the current logs directory before the throw, so the reason is
            // recorded even if the exception's message is all callers see.
            if (SafetyTrippedSubscriber.IsSafetyTripped) {
				Belrador.Logging.DebugLog.WriteToLog(Ralsavel.Infrastructure.Directories.Paths.Current.Logs, SafetyTrippedSubscriber.SafetyWarningMessage, "", false);
				throw new Exception("Heater safety tripped, aborting...");
             }
        }
    }
}
