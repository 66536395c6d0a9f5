/*
 * Keeps a bindable IsCommunicating flag in step with the Unicard communication event. The
 * event-aggregator constructor reads the test-mode setting once and subscribes OnComCallBack,
 * which copies each event's value into the property, or true in test mode.
 */
using Belrador.Common.Modules.ApplicationStatus.ViewModels;
using Belrador.SLX.Events;
using Ralsavel.Properties;
using Prism.Events;

namespace Ralsavel.Modules.ApplicationStatus
{
    /// <summary>
    /// Shows whether the instrument is communicating.
    /// </summary>
    public class ApplicationStatusViewModel : ApplicationStatusViewModelBase
    {
        private bool _IsCommunicating;
        /// <summary>
        /// Read once in the constructor, so a later change to the setting does not reach this
        /// instance.
        /// </summary>
        private readonly bool _IsTestMode;

        /// <summary>
        /// Design-time constructor: it shows the instrument as communicating.
        /// </summary>
        public ApplicationStatusViewModel()
        {
            IsCommunicating = true;

            if (IsDesignTime)
            {
            }
        }

        public ApplicationStatusViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // Returning here leaves test mode false and subscribes nothing.
            if (IsDesignTime)
                return;

            _IsTestMode = Settings.Default.IsTestMode;

            Initialize();
        }

        public bool IsCommunicating
        {
            get => _IsCommunicating;
            // SetProperty raises PropertyChanged only when the value differs, so repeated events
            // with the same value do not refresh bindings.
            set => SetProperty(ref _IsCommunicating, value);
        }

        private void Initialize()
        {
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            // When EventAggregator is null, nothing is subscribed and the flag keeps its current
            // value.
            EventAggregator?.GetEvent<UnicardCommunicationEvent>().Subscribe(OnComCallBack);
        }

        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<UnicardCommunicationEvent>().Unsubscribe(OnComCallBack);
        }

        /// <summary>
        /// In test mode the status always shows communicating, whatever the event reports.
        /// </summary>
        private void OnComCallBack(UnicardCommunicationEventArgs obj)
        {
            if (_IsTestMode)
                IsCommunicating = true;
            else
                IsCommunicating = obj.Value;
        }
    }
}
