/*
 * Pauses a backflush run for the operator. With a tedlar bag configured, every tick repeats the
 * prompt to cap the gas port and the step never stops its own timer. Without one, the first tick
 * stops the timer so the run moves straight on.
 */
using Ralsavel.Models;
using Ralsavel.Modules.Backflush.Process.Parameters;

namespace Ralsavel.Modules.Backflush.Process.Steps
{
    internal class S01_TedlarBagCheck : BackflushStepBase
    {
        internal S01_TedlarBagCheck(Core core, BackflushParameters parameters) : base(core, parameters, "S01_TedlarBagCheck")
        {
        }
        protected override bool Finish()
        {
            return base.Finish();
        }
        protected override void Tick()
        {
            if (Configuration.HasTedlarBag)
            {
                SetStatus("Please cap off backflush gas port - hit next to continue");
            }
            else
            {
                StopTimer();
            }
        }
    }
}
