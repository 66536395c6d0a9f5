/*
 * Holds the valves for the internal-standard transfer for IntStdTransferDuration minutes while
 * reporting elapsed against target time, then stops its timer so E7032Process can move on;
 * E7032Process runs this step only when that duration is above zero.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using Belrador.Instruments.AutoSamplers.Rotary.Enums;
    using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;

    /// <summary>
    /// Transfers the internal standards with the loop valve at Position3 and the stream at
    /// Position15.
    /// </summary>
    internal class S04_IntStdTransfer : E7032StepBase
    {
        public S04_IntStdTransfer(CoreBase core, E7032Parameters parameters)
            : base(core, parameters, "4")
        {
        }

        protected override bool Finish()
        {
            // Closes every valve before the base finish, so no valve stays open into the next
            // step.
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
            // Each tick returns early until both valves report success; only then is the duration
            // checked.
            if (!SetLoopValveAndGetSuccess(Instrument7032D.LoopValvePositions.Position3)) return;
            if (!SetStreamValveAndGetSuccess(E7032Positions.Position15)) return;

            // For example, with a 0.5 minute transfer, the status updates until Elapsed reaches
            // 0.5, then the timer stops.
            if (Elapsed.TotalMinutes < Parameters.Method.IntStdTransferDuration)
            {
                SetStatus($"Transferring Internal Standards {Elapsed.TotalMinutes:N2} ({Parameters.Method.IntStdTransferDuration:N2})");
            }
            else StopTimer();
        }
    }
}
