/*
 * Declares a Prism pub-sub event announcing that a configuration view model changed, carrying the
 * new value as object, the changed property's name and an optional sender. The event is internal,
 * so only this assembly can publish or subscribe to it.
 */
using Belrador.MVVM.Events;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Ralsavel.Infrastructure.Events
{
    internal class ConfigViewModelChangedEvent : PubSubEvent<ConfigViewModelChangedEventArgs>
    {
        #region Constructors

        public ConfigViewModelChangedEvent()
        {
        }

        #endregion Constructors
    }

    internal class ConfigViewModelChangedEventArgs : GenericChangedEventArgs<object>
    {
        #region Constructors

        public ConfigViewModelChangedEventArgs()
        {
        }

        /// <summary>
        /// When propertyName is left out, CallerMemberName fills it with the calling member's name.
        /// </summary>
        public ConfigViewModelChangedEventArgs(object value,
                                                        [CallerMemberName] string propertyName = null,
                                                        object sender = null) : base(value, propertyName, sender)
        {
        }

        #endregion Constructors
    }
}
