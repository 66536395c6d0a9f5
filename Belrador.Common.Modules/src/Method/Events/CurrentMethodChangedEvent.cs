/*
 * Prism event type that carries a CurrentMethodChangedEventArgs payload through the aggregator.
 */
using Prism.Events;

namespace Belrador.Common.Modules.Method.Events
{
    public class CurrentMethodChangedEvent : PubSubEvent<CurrentMethodChangedEventArgs> { }
}
