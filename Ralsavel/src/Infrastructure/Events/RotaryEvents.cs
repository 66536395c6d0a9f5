/*
 * Declares two Prism events for the 7032D rotary valves: one carries a new loop valve position as
 * an Instrument7032D.LoopValvePositions value, the other a stream valve setting as a string. Both
 * argument types pass value, property name and optional sender to GenericChangedEventArgs, with
 * the property name filled from the caller's member name when left out.
 */
using Belrador.MVVM.Events;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Ralsavel.Infrastructure.Events
{
    public class RotaryLoopValveChangedEvent : PubSubEvent<RotaryLoopValveChangedEventArgs>
    {
        #region Constructors

        public RotaryLoopValveChangedEvent()
        {
        }

        #endregion Constructors
    }

    public class RotaryLoopValveChangedEventArgs : GenericChangedEventArgs<Instrument7032D.LoopValvePositions>
    {
        #region Constructors

        public RotaryLoopValveChangedEventArgs()
        {
        }

        public RotaryLoopValveChangedEventArgs(Instrument7032D.LoopValvePositions value,
                                          [CallerMemberName] string propertyName = null,
                                          object sender = null) : base(value, propertyName, sender)
        {
        }

        #endregion Constructors
    }

    public class RotaryStreamValveChangedEvent : PubSubEvent<RotaryStreamValveChangedEventArgs>
    {
        #region Constructors

        public RotaryStreamValveChangedEvent()
        {
        }

        #endregion Constructors
    }

    public class RotaryStreamValveChangedEventArgs : GenericChangedEventArgs<string>
    {
        #region Constructors

        public RotaryStreamValveChangedEventArgs()
        {
        }

        /// <summary>
        /// The stream valve value is plain text, so publishers and subscribers must agree on its
        /// format; nothing here checks it.
        /// </summary>
        public RotaryStreamValveChangedEventArgs(string value,
                                                          [CallerMemberName] string propertyName = null,
                                                          object sender = null) : base(value, propertyName, sender)
        {
        }

        #endregion Constructors
    }
}
