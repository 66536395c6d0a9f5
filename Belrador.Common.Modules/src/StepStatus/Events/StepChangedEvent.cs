using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.Events
{
    /// <summary>
    /// Published by a step as it starts (Running) and as it ends (Finished).
    /// </summary>
    public class StepChangedEvent : PubSubEvent<StepChangedEventArgs> { }
}
