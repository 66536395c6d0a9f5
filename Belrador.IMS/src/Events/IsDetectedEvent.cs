/*
 * Declares three Prism pub/sub events for up, sample and gripper detection, which all share one
 * boolean change argument type.
 */
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.IMS.Events
{
    public class IsUpDetectedEvent : PubSubEvent<IsDetectedEventArgs>
    {
    }

    public class IsSampleDetectedEvent : PubSubEvent<IsDetectedEventArgs>
    {
    }

    public class IsGripperDetectedEvent : PubSubEvent<IsDetectedEventArgs>
    {
    }

    public class IsDetectedEventArgs : GenericChangedEventArgs<bool>
    {
        public IsDetectedEventArgs()
        { }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name when the argument is
        /// left out.
        /// </summary>
        public IsDetectedEventArgs(bool value, [CallerMemberName] string propertyName=null, object sender=null) : base(value, propertyName, sender)
        {
        }
    }
}
