using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when an analog output (0-255) changes.
    /// </summary>
    public class AnalogOutEvent : PubSubEvent<AnalogOutEventArgs>
    {
    }

    public class AnalogOutEventArgs : ComponentEventArgs<byte>
    {
        public AnalogOutEventArgs()
        {
        }
    }
}
