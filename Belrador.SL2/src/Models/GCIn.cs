using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A GC input (e.g. GC ready); Value is the state with the board's GC-ready polarity applied.
    /// </summary>
    public class GCIn : BoardComponent<bool, GCInEvent, GCInEventArgs>
    {
        public GCIn(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
