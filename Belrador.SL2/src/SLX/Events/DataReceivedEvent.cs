using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published by a board's data-received status; Value is true when the last read brought a frame.
    /// </summary>
    public class DataReceivedEvent : PubSubEvent<DataReceivedEventArgs>
    {
    }

    public class DataReceivedEventArgs : ComponentEventArgs<bool>
    {
        public DataReceivedEventArgs()
        {
        }
    }
}
