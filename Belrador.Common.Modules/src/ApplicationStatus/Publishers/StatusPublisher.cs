/*
 * Publishes the application-wide status text as a StatusChangedEvent on each SetValue call. It
 * stores nothing itself, and with a null aggregator every call does nothing.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
    /// <summary>
    /// Publishes the application-wide status line.
    /// </summary>
    public sealed class StatusPublisher
    {
        private readonly IEventAggregator _EventAggregator;

        public StatusPublisher(IEventAggregator eventAggregator)
        {
            _EventAggregator = eventAggregator;
        }

        public void SetValue(string value)
        {
            _EventAggregator?.GetEvent<StatusChangedEvent>().Publish(new StatusChangedEventArgs(value));
        }
    }
}
