using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// Published when a process becomes busy or idle.
    /// </summary>
    public class IsBusyChangedEvent : PubSubEvent<IsBusyChangedEventArgs> { }
}
