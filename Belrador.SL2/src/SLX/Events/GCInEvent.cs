using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a GC input (ready line, polarity applied) changes.
    /// </summary>
    public class GCInEvent : PubSubEvent<GCInEventArgs>
    {
    }

    public class GCInEventArgs : ComponentEventArgs<bool>
    {
        public GCInEventArgs()
        {
        }
    }
}
