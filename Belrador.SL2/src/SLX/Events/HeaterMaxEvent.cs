using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a temperature zone's heater maximum power (0-255) changes.
    /// </summary>
    public class HeaterMaxEvent : PubSubEvent<HeaterMaxEventArgs>
    {
    }

    public class HeaterMaxEventArgs : ComponentEventArgs<byte>
    {
        public HeaterMaxEventArgs()
        {
        }
    }
}
