/*
 * Last step. It flushes the inlets through the N2 flush position for the method's inlet flush
 * duration. On finish it turns off all valves and returns the heated zones to their idle
 * setpoints.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;

    internal sealed class S08_InletFlush : E7032StepBase
    {
        public S08_InletFlush(CoreBase core, E7032Parameters parameters)
            : base(core, parameters, "8")
        {
        }

        protected override bool Finish()
        {
            Valves.TurnOffAllValves();
            // Applying idle setpoints here moves the heated zones off the method temperatures set
            // in the first step.
            SetTemperaturesToIdleState();

            return base.Finish();
        }

        protected override bool Start()
        {
            ResetValveCounters();
            return base.Start();
        }

        protected override void Tick()
        {
            if (!SetLoopValveAndGetSuccess(Instrument7032D.LoopValvePositions.Position1)) return;
            if (!SetStreamValveAndGetSuccess(Parameters.N2FlushPosition)) return;
            if (Elapsed.TotalMinutes < Parameters.Method.InletFlushDuration)
            {
                SetStatus($"Flushing Inlets {Elapsed.TotalMinutes:N2} ({Parameters.Method.InletFlushDuration:N2})");
            }
            else StopTimer();
        }
    }
}
