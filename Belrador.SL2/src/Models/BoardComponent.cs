using Belrador.SL2.Models.Base;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A component wired to a channel of the board (1-based within its kind).
    /// </summary>
    public class BoardComponent<T, TEvent, TEventArgs> : ComponentBase<T, TEvent, TEventArgs>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : ComponentEventArgs<T>, new()
    {
        public BoardComponent(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition.Name, definition.DisplayName ?? definition.Name)
        {
            Channel = definition.Channel;
        }

        public byte Channel { get; }
    }
}
