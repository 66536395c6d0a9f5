using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a voltage sensor's calibrated reading (V) changes.
    /// </summary>
    public class VoltageSensorEvent : PubSubEvent<VoltageSensorEventArgs>
    {
    }

    public class VoltageSensorEventArgs : ComponentEventArgs<double>
    {
        public VoltageSensorEventArgs()
        {
        }
    }
}
