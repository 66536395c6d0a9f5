/*
 * Flushes with internal standards through stream Position16 for the method's flush duration, then
 * closes the back-flush control valve and ends.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using Belrador.Instruments.AutoSamplers.Rotary.Enums;
    using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;

    internal sealed class S03_IntStdFlush : E7032StepBase
    {
        public S03_IntStdFlush(CoreBase core, E7032Parameters parameters)
            : base(core, parameters, "3")
        {
        }

        protected override bool Finish()
        {
            Valves.TurnOffAllValves();
            // Valve counters are reset both when this step starts and when it finishes.
            ResetValveCounters();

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
            if (!SetStreamValveAndGetSuccess(E7032Positions.Position16)) return;

            if (Elapsed.TotalMinutes < Parameters.Method.IntStdFlushDuration)
            {
                if (Parameters.Configuration.HasTedlarBag)
                {
                    // With a Tedlar bag, the back-flush control valve opens in the last 0.2
                    // minutes: a 2.0 minute flush opens it after 1.8 minutes, and it stays open
                    // until the duration passes.
                    if (Elapsed.TotalMinutes > Parameters.Method.IntStdFlushDuration - 0.2)
                        Valves.BackFlushControlValve = true;
                }
                SetStatus($"Flushing w/ Internal Standards {Elapsed.TotalMinutes:N2} ({Parameters.Method.IntStdFlushDuration:N2})");
                return;
            }

            Valves.BackFlushControlValve = false;
            StopTimer();
        }
    }
}
