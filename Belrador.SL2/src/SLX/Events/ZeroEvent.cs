using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when the calibration zero (offset) of an analog input or temperature zone changes.
    /// </summary>
    public class ZeroEvent : PubSubEvent<ZeroEventArgs>
    {
    }

    public class ZeroEventArgs : ComponentEventArgs<double>
    {
        public ZeroEventArgs()
        {
        }
    }
}
