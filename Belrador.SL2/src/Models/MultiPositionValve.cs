using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A multi-position valve; Value is the commanded position number (0-255 on the wire).
    /// </summary>
    public class MultiPositionValve : BoardComponent<int, MultiPositionValveEvent, MultiPositionValveEventArgs>
    {
        public MultiPositionValve(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
