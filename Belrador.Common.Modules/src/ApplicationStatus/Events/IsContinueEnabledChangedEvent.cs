using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// Published when a process's Continue command may or may not run.
    /// </summary>
    public class IsContinueEnabledChangedEvent : PubSubEvent<IsContinueEnabledChangedEventArgs> { }
}
