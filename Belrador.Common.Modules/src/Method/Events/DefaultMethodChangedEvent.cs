/*
 * Prism event type that carries a DefaultMethodChangedEventArgs payload through the aggregator.
 */
using Prism.Events;

namespace Belrador.Common.Modules.Method.Events
{
    public class DefaultMethodChangedEvent : PubSubEvent<DefaultMethodChangedEventArgs> { }
}
