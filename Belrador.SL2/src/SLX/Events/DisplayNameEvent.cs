using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when the user-facing name of a component changes.
    /// </summary>
    public class DisplayNameEvent : PubSubEvent<DisplayNameEventArgs>
    {
    }

    public class DisplayNameEventArgs : ComponentEventArgs<string>
    {
        public DisplayNameEventArgs()
        {
        }
    }
}
