/*
 * Flushes with the sample through the item's own stream position for the method's sample flush
 * duration. It uses the same Tedlar bag back-flush timing as the internal standard flush.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;

    internal sealed class S05_SampleFlush : E7032StepBase
    {
        public S05_SampleFlush(CoreBase core, E7032Parameters parameters)
            : base(core, parameters, "5")
        {
        }

        protected override bool Finish()
        {
            Valves.TurnOffAllValves();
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
            // The stream valve follows the item's position rather than a fixed position.
            if (!SetStreamValveAndGetSuccess(Parameters.SequenceItem.Position)) return;

            if (Elapsed.TotalMinutes < Parameters.Method.SampleFlushDuration)
            {
                if (Parameters.Configuration.HasTedlarBag)
                {
                    // The back-flush control valve opens once elapsed time passes the duration
                    // minus 0.2 minutes, and it closes on the tick that ends the step.
                    if (Elapsed.TotalMinutes > Parameters.Method.SampleFlushDuration - 0.2)
                        Valves.BackFlushControlValve = true;
                }
                SetStatus($"Flushing w/ Sample {Elapsed.TotalMinutes:N2} ({Parameters.Method.SampleFlushDuration:N2})");
            }
            else
            {
                Valves.BackFlushControlValve = false;
                StopTimer();
            }
        }
    }
}
