/*
 * Computes the up time from a fixed start time on demand and publishes it. The class has no timer,
 * so a caller must invoke UpdateUpTime each time a new value should go out.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
    /// <summary>
    /// Publishes the time since the given start time each time UpdateUpTime is called.
    /// </summary>
    public sealed class ApplicationUpTimePublisher
    {
        private readonly IEventAggregator _EventAggregator;

        private readonly DateTime _StartTime;

        public ApplicationUpTimePublisher(IEventAggregator eventAggregator, DateTime startTime)
        {
            _EventAggregator = eventAggregator;
            _StartTime = startTime;
        }

        public void UpdateUpTime()
        {
            // Subtracts from the local clock, so the result matches only when startTime is local
            // too: a start at 10:00:00 and a call at 10:05:30 give 00:05:30.
            _EventAggregator?.GetEvent<ApplicationUpTimeChangedEvent>().Publish(new ApplicationUpTimeChangedEventArgs(DateTime.Now - _StartTime));
        }
    }
}
