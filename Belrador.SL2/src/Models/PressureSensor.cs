using Belrador.SL2.Interfaces;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A pressure sensor on an analog input (volts x Gain + Zero, e.g. psia).
    /// </summary>
    public class PressureSensor : CalibratedComponent<PressureSensorEvent, PressureSensorEventArgs>, IPressureSensorConfig
    {
        public PressureSensor(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
