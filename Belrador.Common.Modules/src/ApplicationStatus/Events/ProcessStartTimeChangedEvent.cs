using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// Published when a process starts (its start time) and when it ends (null).
    /// </summary>
    public class ProcessStartTimeChangedEvent : PubSubEvent<ProcessStartTimeChangedEventArgs> { }
}
