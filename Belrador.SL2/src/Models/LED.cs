/*
 * Models an on/off LED output whose Value sets its channel's bit in the LED byte of each host
 * frame.
 */
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// An LED output.
    /// </summary>
    public class LED : BoardComponent<bool, LEDEvent, LEDEventArgs>
    {
        /// <summary>
        /// Name, display name and channel come from the board definition.
        /// </summary>
        public LED(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
