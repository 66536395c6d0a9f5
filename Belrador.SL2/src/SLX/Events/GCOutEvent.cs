using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a GC output (start/stop line) changes.
    /// </summary>
    public class GCOutEvent : PubSubEvent<GCOutEventArgs>
    {
    }

    public class GCOutEventArgs : ComponentEventArgs<bool>
    {
        public GCOutEventArgs()
        {
        }
    }
}
