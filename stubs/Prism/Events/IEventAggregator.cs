// Stand-in for Prism (Prism.Events.IEventAggregator): not served by the package registry.
namespace Prism.Events
{
    /// <summary>
    /// Hands out one event instance per event type, so publishers and subscribers sharing the
    /// aggregator meet on the same event.
    /// </summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
