using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A GC output line (e.g. the GC start line).
    /// </summary>
    public class GCOut : BoardComponent<bool, GCOutEvent, GCOutEventArgs>
    {
        public GCOut(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
