using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a pressure sensor's calibrated reading changes.
    /// </summary>
    public class PressureSensorEvent : PubSubEvent<PressureSensorEventArgs>
    {
    }

    public class PressureSensorEventArgs : ComponentEventArgs<double>
    {
        public PressureSensorEventArgs()
        {
        }
    }
}
