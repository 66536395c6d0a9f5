using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a temperature zone's heater power (0-255) changes.
    /// </summary>
    public class HeaterPowerEvent : PubSubEvent<HeaterPowerEventArgs>
    {
    }

    public class HeaterPowerEventArgs : ComponentEventArgs<byte>
    {
        public HeaterPowerEventArgs()
        {
        }
    }
}
