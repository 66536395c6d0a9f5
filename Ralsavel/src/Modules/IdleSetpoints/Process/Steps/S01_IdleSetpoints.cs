/*
 * Step that drives the instrument to idle. Each tick first tries to move the loop valve to
 * position 1 and the stream valve to position 15. If either move fails, the tick returns early
 * with the timer still running, so a later tick tries again. Once both succeed, it clears the
 * pressurizing and sequence LEDs, turns off all valves, applies idle temperatures, stops the GC
 * and stops the timer.
 */
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Models;
using Ralsavel.Modules.IdleSetpoints.Process.Parameters;

namespace Ralsavel.Modules.IdleSetpoints.Process.Steps
{
    internal sealed class S01_IdleSetpoints : StepBase<IdleSetpointsParameters>
    {
        public S01_IdleSetpoints(CoreBase core, IdleSetpointsParameters parameters) : base(core, parameters, "0")
        {
        }

        protected override bool Start()
        {
            // Valve counters are reset before the base start, so counting begins from zero for
            // this step.
            ResetValveCounters();
            return base.Start();
        }

        protected override void Tick()
        {
            SetStatus("Setting to idle state...");

            if (!SetLoopValveAndGetSuccess(Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D.LoopValvePositions.Position1))
                return;

            if (!SetStreamValveAndGetSuccess(Belrador.Instruments.AutoSamplers.Rotary.Enums.E7032Positions.Position15))
                return;

            LEDs.IsPressurizingCanister = false;
            LEDs.IsSequenceRunning = false;

            Valves.TurnOffAllValves();

            SetTemperaturesToIdleState();

            GCController.StopGC();

            StopTimer();
        }

        private void SetTemperaturesToIdleState()
        {
            TemperatureZones.RotaryValve.Controller.SetSetpoint(Parameters.Temperatures.IdleRotaryValvePlate);
            TemperatureZones.RotaryValve.Controller.SetHeaterMax(255);

            // The sample zone gets the shutoff setpoint with heater max 0, while the rotary valve
            // and transfer line get their idle setpoints with max 255.
            TemperatureZones.Sample.Controller.SetSetpoint(ValidationConstants.SAMPLE_SHUTOFF_TEMPERATURE_SETPOINT);
            TemperatureZones.Sample.Controller.SetHeaterMax(0);

            TemperatureZones.TransferLine.Controller.SetSetpoint(Parameters.Temperatures.IdleTransferLine);
            TemperatureZones.TransferLine.Controller.SetHeaterMax(255);
        }
    }
}
