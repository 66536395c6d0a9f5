using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when the calibration gain of an analog input or temperature zone changes.
    /// </summary>
    public class GainEvent : PubSubEvent<GainEventArgs>
    {
    }

    public class GainEventArgs : ComponentEventArgs<double>
    {
        public GainEventArgs()
        {
        }
    }
}
