using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when an MPOS bit output changes.
    /// </summary>
    public class MPOSBitEvent : PubSubEvent<MPOSBitEventArgs>
    {
    }

    public class MPOSBitEventArgs : ComponentEventArgs<bool>
    {
        public MPOSBitEventArgs()
        {
        }
    }
}
