using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a general analog input's calibrated reading changes.
    /// </summary>
    public class AnalogInEvent : PubSubEvent<AnalogInEventArgs>
    {
    }

    public class AnalogInEventArgs : ComponentEventArgs<double>
    {
        public AnalogInEventArgs()
        {
        }
    }
}
