using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published by a board's communication status when it changes or is refreshed; Value is true while the board communicates.
    /// </summary>
    public class UnicardCommunicationEvent : PubSubEvent<UnicardCommunicationEventArgs>
    {
    }

    public class UnicardCommunicationEventArgs : ComponentEventArgs<bool>
    {
        public UnicardCommunicationEventArgs()
        {
        }
    }
}
