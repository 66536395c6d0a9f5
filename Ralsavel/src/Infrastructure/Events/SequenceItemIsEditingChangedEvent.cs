/*
 * Declares a Prism event announcing whether a sequence item has entered or left editing, carried
 * as a bool.
 */
using Belrador.MVVM.Events;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Ralsavel.Infrastructure.Events
{
    public class SequenceItemIsEditingChangedEvent : PubSubEvent<SequenceItemIsEditingChangedEventArgs>
    {
        #region Constructors

        public SequenceItemIsEditingChangedEvent()
        {
        }

        #endregion Constructors
    }

    public class SequenceItemIsEditingChangedEventArgs : GenericChangedEventArgs<bool>
    {
        #region Constructors

        public SequenceItemIsEditingChangedEventArgs()
        {
        }

        /// <summary>
        /// The bool is the new editing state; propertyName defaults to the calling member's name
        /// through CallerMemberName and sender is optional.
        /// </summary>
        public SequenceItemIsEditingChangedEventArgs(bool value,
                                                      [CallerMemberName] string propertyName = null,
                                                      object sender = null) : base(value, propertyName, sender)
        {
        }

        #endregion Constructors
    }
}
