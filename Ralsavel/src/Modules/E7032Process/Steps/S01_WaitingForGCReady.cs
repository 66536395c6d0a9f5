/*
 * First step. It stops the GC and sets idle temperatures. Then, on each tick, it sets both valves,
 * raises the transfer line and rotary valve setpoints to the method values, and waits until
 * neither zone is heating and the GC reports ready. The step ends by stopping its timer, or with
 * an error once the GC wait timeout passes.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using Belrador.Instruments.AutoSamplers.Rotary.Enums;
    using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;

    internal sealed class S01_WaitingForGCReady : E7032StepBase
    {
        public S01_WaitingForGCReady(CoreBase core, E7032Parameters parameters)
            : base(core, parameters, "1")
        {
            // The base timeout is one minute longer than the configured GC wait, so the Tick check
            // below raises its own error first; with a 10 minute wait, Tick errors after 10
            // minutes and the base limit is 11.
            TimeOutMinutes = Parameters.Configuration.GCWaitTimeOut + 1.0;
        }

        protected override bool Finish()
        {
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            GCController.StopGC();
            SetTemperaturesToIdleState();
            ResetValveCounters();

            return base.Start();
        }

        protected override void Tick()
        {
            // Until both valves report success, the tick returns early and tries again on the next
            // tick.
            if (!SetLoopValveAndGetSuccess(Instrument7032D.LoopValvePositions.Position1)) return;
            if (!SetStreamValveAndGetSuccess(E7032Positions.Position15)) return;
            SetZoneSetpoints();

            if (TemperatureZones.TransferLine.Controller.IsHeating())
            {
                SetStatusByTemperature("Heating GC Transfer Line",
                    TemperatureZones.TransferLine.Value,
                    Parameters.Method.GCTransferLineTemperature);
            }
            else if (TemperatureZones.RotaryValve.Controller.IsHeating())
            {
                SetStatusByTemperature("Heating Rotary Valve Plate",
                    TemperatureZones.RotaryValve.Value,
                    Parameters.Method.ValvesTemperature);
            }
            else if (Elapsed.TotalMinutes > Configuration.GCWaitTimeOut)
            {
                SetError($"GC Wait Timeout {Elapsed.TotalMinutes:N2} ({Configuration.GCWaitTimeOut:N2})", true);
            }
            else if (!IsGCReady())
            {
                SetStatus("Waiting for GC Ready...");
            }
            else StopTimer();
        }

        private void SetZoneSetpoints()
        {
            TemperatureZones.TransferLine.Controller.SetSetpoint(Parameters.Method.GCTransferLineTemperature);
            TemperatureZones.TransferLine.Controller.SetHeaterMax(255);

            TemperatureZones.RotaryValve.Controller.SetSetpoint(Parameters.Method.ValvesTemperature);
            TemperatureZones.RotaryValve.Controller.SetHeaterMax(255);
        }

        private bool IsGCReady()
        {
            return GCController.IsGCReadyB;
        }
    }
}
