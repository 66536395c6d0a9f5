/*
 * Transfers the sample with the loop valve at Position3 and the stream valve at the N2 flush
 * position, for the method's transfer duration.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;

    internal sealed class S06_SampleTransfer : E7032StepBase
    {
        public S06_SampleTransfer(CoreBase core, E7032Parameters parameters)
            : base(core, parameters, "6")
        {
        }

        protected override bool Finish()
        {
            // Finish stops the GC and turns off all valves.
            GCController.StopGC();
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
            if (!SetLoopValveAndGetSuccess(Instrument7032D.LoopValvePositions.Position3)) return;
            if (!SetStreamValveAndGetSuccess(Parameters.N2FlushPosition)) return;

            if (Elapsed.TotalMinutes < Parameters.Method.SampleTransferDuration)
            {
                // Without the cryofocuser, the GC starts during transfer; StartGC keeps the first
                // inject time, so calling it on every tick does not move that time.
                if (!Parameters.Method.IsUseCryofocuser)
                    StartGC();

                SetStatus($"Transferring Sample {Elapsed.TotalMinutes:N2} ({Parameters.Method.SampleTransferDuration:N2})");
            }
            else StopTimer();
        }
    }
}
