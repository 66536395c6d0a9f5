using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a multi-position valve's commanded position changes.
    /// </summary>
    public class MultiPositionValveEvent : PubSubEvent<MultiPositionValveEventArgs>
    {
    }

    public class MultiPositionValveEventArgs : ComponentEventArgs<int>
    {
        public MultiPositionValveEventArgs()
        {
        }
    }
}
