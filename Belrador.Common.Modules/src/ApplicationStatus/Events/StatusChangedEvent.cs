using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// Published with the application-wide status line, apart from any process.
    /// </summary>
    public class StatusChangedEvent : PubSubEvent<StatusChangedEventArgs> { }
}
