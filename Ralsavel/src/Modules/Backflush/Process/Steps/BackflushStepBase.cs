/*
 * Base for backflush steps that binds each step to the shared BackflushParameters and lets steps
 * publish time elapsed since the process start, which the backflush screen uses for its
 * remaining-time display.
 */
using Ralsavel.Infrastructure.Events;
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Models;
using Ralsavel.Modules.Backflush.Process.Parameters;
using System;

namespace Ralsavel.Modules.Backflush.Process.Steps
{
    internal abstract class BackflushStepBase : StepBase<BackflushParameters>
    {
        internal BackflushStepBase(CoreBase core, BackflushParameters parameters, string id) : base(core, parameters, id)
        {
        }

        /// <summary>
        /// S02_BackflushFront calls this at the start of every Tick, so the display refreshes once
        /// per tick.
        /// </summary>
        internal void UpdateProcessElapsedTime()
        {
            // The time elapsed since ProcessStartTime; the view model subtracts it from the
            // estimate.
            var elapsed = DateTime.Now - Parameters.ProcessStartTime;
            EventAggregator.GetEvent<ProcessElapsedTimeChangedEvent>().Publish(new ProcessElapsedTimeEventArgs(elapsed, "BackflushProcess"));
        }
    }
}
