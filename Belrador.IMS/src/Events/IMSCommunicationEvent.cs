/*
 * Declares a Prism pub/sub event whose payload carries a boolean change together with a Filter
 * string.
 */
using Prism.Events;

namespace Belrador.IMS.Events
{
    public class IMSCommunicationEvent : PubSubEvent<IMSCommunicationEventArgs>
    {
    }

    public class IMSCommunicationEventArgs : MVVM.Events.GenericChangedEventArgs<bool>
    {
        public IMSCommunicationEventArgs()
        { }

        public IMSCommunicationEventArgs(bool value, string filter, string propertyName=null, object sender = null) : base(value, propertyName, sender)
        {
            this.Filter = filter;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used; only the full constructor sets
        /// it.
        /// </summary>
        public string Filter { get; private set; }
    }
}
