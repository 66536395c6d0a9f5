using Belrador.SL2.Interfaces;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A general analog input (volts x Gain + Zero).
    /// </summary>
    public class AnalogIn : CalibratedComponent<AnalogInEvent, AnalogInEventArgs>, IAnalogInConfig
    {
        public AnalogIn(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
