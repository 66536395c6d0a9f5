/*
 * Base class for the 7032 steps. It adds a safety check on each tick, a helper that starts the GC
 * and a helper that returns the heated zones to idle setpoints.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using System;
    using Ralsavel.Infrastructure.Models.Steps.Base;
    using Ralsavel.Modules.E7032Process.Parameters;
    using CoreBase = Ralsavel.Models.CoreBase;

    internal abstract class E7032StepBase : StepBase<E7032Parameters>
    {
        internal E7032StepBase(CoreBase core, E7032Parameters parameters, string id)
            : base(core, parameters, id)
        {
        }

        protected override void OnTickBeginning()
        {
            // While the safety is tripped, each tick writes the safety warning into the item's
            // error before the base tick logic runs.
            if (SafetyTrippedSubscriber.IsSafetyTripped) Parameters.SequenceItem.Error = SafetyTrippedSubscriber.SafetyWarningMessage;
            base.OnTickBeginning();
		}

        protected void StartGC()
        {
            GCController.StartGC();
            // The GC is started even without an item. InjectTime is recorded only when it has no
            // value, so repeated calls on later ticks keep the first time.
            if (Parameters.SequenceItem == null) return;
            if (!Parameters.SequenceItem.InjectTime.HasValue)
                Parameters.SequenceItem.InjectTime = DateTime.Now;
        }

        internal void SetTemperaturesToIdleState()
        {
            // The rotary valve plate, sample heater and transfer line each get their idle setpoint
            // from the temperatures model and a heater maximum of 255.
            TemperatureZones.RotaryValve.Controller.SetSetpoint(Parameters.Temperatures.IdleRotaryValvePlate);
            TemperatureZones.RotaryValve.Controller.SetHeaterMax(255);

            TemperatureZones.Sample.Controller.SetSetpoint(Parameters.Temperatures.IdleMiniCanHeater);
            TemperatureZones.Sample.Controller.SetHeaterMax(255);

            TemperatureZones.TransferLine.Controller.SetSetpoint(Parameters.Temperatures.IdleTransferLine);
            TemperatureZones.TransferLine.Controller.SetHeaterMax(255);
        }
    }
}
