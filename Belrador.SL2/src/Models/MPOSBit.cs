using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A multi-position-valve position bit output (sent only while MPOS bits are enabled).
    /// </summary>
    public class MPOSBit : BoardComponent<bool, MPOSBitEvent, MPOSBitEventArgs>
    {
        public MPOSBit(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
