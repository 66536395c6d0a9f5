using Belrador.SL2.Interfaces;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A voltage sensor on an analog input, e.g. a rotary valve encoder (0-5 V).
    /// </summary>
    public class VoltageSensor : CalibratedComponent<VoltageSensorEvent, VoltageSensorEventArgs>, IVoltageSensorConfig
    {
        public VoltageSensor(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
