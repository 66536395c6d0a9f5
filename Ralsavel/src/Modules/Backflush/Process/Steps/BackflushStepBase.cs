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

        internal void UpdateProcessElapsedTime()
        {
            // Despite its name, timeLeft is the time elapsed since ProcessStartTime; the view
            // model subtracts it from the estimate.
            var timeLeft = DateTime.Now - Parameters.ProcessStartTime;
            EventAggregator.GetEvent<ProcessElapsedTimeChangedEvent>().Publish(new ProcessElapsedTimeEventArgs(timeLeft, "BackflushProcess"));
        }
    }
}
