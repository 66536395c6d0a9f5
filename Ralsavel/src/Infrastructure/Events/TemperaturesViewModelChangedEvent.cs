/*
 * Declares a Prism event that reports a change in a temperatures view model, with the new value
 * typed only as object.
 */
using Belrador.MVVM.Events;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Ralsavel.Infrastructure.Events
{
    public class TemperaturesViewModelChangedEvent : PubSubEvent<TemperaturesViewModelChangedEventArgs>
    {
        #region Constructors

        public TemperaturesViewModelChangedEvent()
        {
        }

        #endregion Constructors
    }

    public class TemperaturesViewModelChangedEventArgs : GenericChangedEventArgs<object>
    {
        #region Constructors

        public TemperaturesViewModelChangedEventArgs()
        {
        }

        /// <summary>
        /// Since the value is an untyped object, subscribers must cast it to the expected type
        /// themselves, and may use the property name to tell which member changed.
        /// </summary>
        public TemperaturesViewModelChangedEventArgs(object value,
                                                        [CallerMemberName] string propertyName = null,
                                                        object sender = null) : base(value, propertyName, sender)
        {
        }

        #endregion Constructors
    }
}
