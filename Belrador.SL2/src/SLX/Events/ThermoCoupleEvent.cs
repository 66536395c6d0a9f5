using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a temperature zone's calibrated reading (degC) changes.
    /// </summary>
    public class ThermoCoupleEvent : PubSubEvent<ThermoCoupleEventArgs>
    {
    }

    public class ThermoCoupleEventArgs : ComponentEventArgs<double>
    {
        public ThermoCoupleEventArgs()
        {
        }
    }
}
