/*
 * Declares Prism pub/sub events for movement on X, Y and Z, which all share one boolean change
 * argument type.
 */
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.IMS.Events
{
    public class IsXMovingEvent : PubSubEvent<IsMovingEventArgs>
    {
    }

    public class IsYMovingEvent : PubSubEvent<IsMovingEventArgs>
    {
    }

    public class IsZMovingEvent : PubSubEvent<IsMovingEventArgs>
    {
    }

    public class IsMovingEventArgs : GenericChangedEventArgs<bool>
    {
        public IsMovingEventArgs()
        { }

        /// <summary>
        /// When propertyName is left out, the compiler passes the calling member's name.
        /// </summary>
        public IsMovingEventArgs(bool value, [CallerMemberName] string propertyName=null, object sender=null) : base(value, propertyName, sender)
        {
        }
    }
}
