/*
 * Bake-out step. On each tick it opens the GC split valve and holds the rotary valve and transfer
 * line heaters at a fixed setpoint with a capped heater output. Once the configured bake-out time
 * has passed, it restores idle setpoints and stops its timer.
 */
using Ralsavel.Models;
using Ralsavel.Modules.BakeOut.Parameters;

namespace Ralsavel.Modules.BakeOut.Steps
{
    internal class S01_BakeOut : BakeOutStepBase
    {
        private const byte HEATER_MAX = 127;
        private const double HEATER_SETPOINT = 100;

        internal S01_BakeOut(CoreBase core, BakeOutParameters parameters) : base(core, parameters, "01")
        {
            // The step timeout is five minutes past the bake duration, so Tick can end the step
            // itself first; e.g. BakeOutTimeOut 60 gives TimeOutMinutes 65.
            TimeOutMinutes = TemperaturesModel.BakeOutTimeOut + 5;
        }

        protected override bool Finish()
        {
            // Valves are shut and idle setpoints reapplied here as well, so the heaters are
            // restored however Tick last left them.
            Valves.TurnOffAllValves();
            SetIdleTemperatures();

            return base.Finish();
        }

        protected override void Tick()
        {
            Valves.GCSplitValve = true;

            TemperatureZones.RotaryValve.Controller.SetSetpoint(HEATER_SETPOINT);
            TemperatureZones.RotaryValve.Controller.SetHeaterMax(HEATER_MAX);

            TemperatureZones.TransferLine.Controller.SetSetpoint(HEATER_SETPOINT);
            TemperatureZones.TransferLine.Controller.SetHeaterMax(HEATER_MAX);

            // While elapsed minutes are below BakeOutTimeOut, the tick only reports progress. Once
            // the time is reached, it sets idle setpoints and stops the timer.
            if (Elapsed.TotalMinutes < TemperaturesModel.BakeOutTimeOut)
            {
                SetStatusByMinutes("System Bake", Elapsed.TotalMinutes, TemperaturesModel.BakeOutTimeOut);

                return;
            }

            SetIdleTemperatures();
            StopTimer();
        }

        private void SetIdleTemperatures()
        {
            TemperatureZones.RotaryValve.Controller.SetSetpoint(TemperaturesModel.IdleRotaryValvePlate);
            TemperatureZones.RotaryValve.Controller.SetHeaterMax(255);

            TemperatureZones.TransferLine.Controller.SetSetpoint(TemperaturesModel.IdleTransferLine);
            TemperatureZones.TransferLine.Controller.SetHeaterMax(255);
        }
    }
}
