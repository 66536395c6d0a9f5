using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published by a board's data-processed status after each read cycle.
    /// </summary>
    public class DataProcessedEvent : PubSubEvent<DataProcessedEventArgs>
    {
    }

    public class DataProcessedEventArgs : ComponentEventArgs<bool>
    {
        public DataProcessedEventArgs()
        {
        }
    }
}
