/*
 * Declares Prism pub/sub events for X, Y and Z position changes carrying an int, and for common
 * and rotary valve position changes. The valve argument types add a Filter string beside the
 * changed value. The axis argument type instead takes its property name from the calling member.
 */
using System.Runtime.CompilerServices;
using Prism.Events;
using Belrador.MVVM.Events;

namespace Belrador.IMS.Events
{
    public class XPositionChangedEvent : PubSubEvent<PositionChangedEventArgs>
    {
    }

    public class YPositionChangedEvent : PubSubEvent<PositionChangedEventArgs>

    {
    }

    public class ZPositionChangedEvent : PubSubEvent<PositionChangedEventArgs>
    {
    }

    public class CommonValvePositionChangedEvent : PubSubEvent<CommonValvePositionChangedEventArgs>
    {
    }

    public class CommonValvePositionChangedEventArgs : GenericChangedEventArgs<Enums.CommonValvePosition>
    {
        public CommonValvePositionChangedEventArgs()
        { }

        /// <summary>
        /// Unlike PositionChangedEventArgs, propertyName has no caller attribute here, so it stays
        /// null unless it is passed.
        /// </summary>
        public CommonValvePositionChangedEventArgs(Enums.CommonValvePosition value, string filter, string propertyName=null, object sender = null) : base(value, propertyName, sender)
        {
            this.Filter = filter;
        }

        /// <summary>
        /// Null after the parameterless constructor.
        /// </summary>
        public string Filter { get; private set; }
    }

    public class PositionChangedEventArgs : GenericChangedEventArgs<int>
    {
        public PositionChangedEventArgs()
        { }

        public PositionChangedEventArgs(int value, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
        }
    }

    public class RotaryValvePositionChangedEvent : PubSubEvent<RotaryValvePositionChangedEventArgs>
    {
    }

    public class RotaryValvePositionChangedEventArgs : GenericChangedEventArgs<RotaryValvePositions.IRotaryValvePosition>
    {
        public RotaryValvePositionChangedEventArgs()
        { }

        /// <summary>
        /// The value is an IRotaryValvePosition interface rather than an enum, so the payload may
        /// be null.
        /// </summary>
        public RotaryValvePositionChangedEventArgs(RotaryValvePositions.IRotaryValvePosition value, string filter, string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
            this.Filter = filter;
        }

        public string Filter { get; private set; }
    }
}
