using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// Published when a process's status, error or elapsed time changes.
    /// </summary>
    public class ProcessStatusChangedEvent : PubSubEvent<ProcessStatusChangedEventArgs> { }
}
