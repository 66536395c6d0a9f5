/*
 * Flushes one front stream position. Each tick sets the loop valve to Position2 and the stream
 * valve to Parameters.Position, returning early until both report success. It then opens the
 * backflush control valve until the configured per-position flush time has elapsed. Finish turns
 * all valves off.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Ralsavel.Models;
using Ralsavel.Modules.Backflush.Process.Parameters;

namespace Ralsavel.Modules.Backflush.Process.Steps
{
    internal class S02_BackflushFront : BackflushStepBase
    {
        internal S02_BackflushFront(Core core, BackflushParameters parameters) : base(core, parameters, "S02_BackflushFront")
        {
        }

        protected override bool Start()
        {
            ResetValveCounters();
            return base.Start();
        }
        protected override bool Finish()
        {
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            UpdateProcessElapsedTime();
            if (!SetLoopValveAndGetSuccess(Instrument7032D.LoopValvePositions.Position2)) return;
            if (!SetStreamValveAndGetSuccess(Parameters.Position)) return;

            Valves.BackFlushControlValve = true;

            // Example: with a flush time of 2, a tick at Elapsed 1.5 minutes only updates the
            // status. The first tick at or past 2.0 closes the control valve and stops the timer.
            if(Elapsed.TotalMinutes < Configuration.BackflushFlushTimePerPosition)
            {
                SetStatusByMinutes("Backflushing Front Ports", Elapsed.TotalMinutes, Configuration.BackflushFlushTimePerPosition);
            }
            else
            {
                Valves.BackFlushControlValve = false;
                StopTimer();
            }
        }
    }
}
