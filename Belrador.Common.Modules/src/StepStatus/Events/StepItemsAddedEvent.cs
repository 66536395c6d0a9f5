using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.Events
{
    /// <summary>
    /// Published with the list of steps a process is about to run, so the step view can show them.
    /// </summary>
    public class StepItemsAddedEvent : PubSubEvent<StepItemsAddedEventArgs> { }
}
