/*
 * Flushes one back stream position. It works like the front step: it waits each tick until the
 * loop valve reaches Position2 and the stream valve reaches Parameters.Position. It then opens the
 * backflush control valve together with the three-way valve until the per-position flush time has
 * elapsed. Finish turns all valves off.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Ralsavel.Models;
using Ralsavel.Modules.Backflush.Process.Parameters;

namespace Ralsavel.Modules.Backflush.Process.Steps
{
    internal class S03_BackflushBack : BackflushStepBase
    {
        internal S03_BackflushBack(Core core, BackflushParameters parameters) : base(core, parameters, "S03_BackflushBack")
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
            // The three-way valve is what sets this step apart from the front step; the process
            // pairs it with positions mapped using three-way state true.
            Valves.ThreeWayValve = true;

            if (Elapsed.TotalMinutes < Configuration.BackflushFlushTimePerPosition)
            {
                SetStatusByMinutes("Backflushing Ports", Elapsed.TotalMinutes, Configuration.BackflushFlushTimePerPosition);
            }
            else
            {
                Valves.BackFlushControlValve = false;
                Valves.ThreeWayValve = true;
                StopTimer();
            }
        }
    }
}
