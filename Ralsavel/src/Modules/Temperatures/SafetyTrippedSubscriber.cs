/*
 * Tracks whether one component's safety has tripped, and the warning text that goes with it, by
 * reacting to SafetyEvent notifications through its SubViewModelBase base. The constructor
 * subscribes unless running at design time. Each callback overwrites both properties, which raise
 * change notifications through SetProperty. Disposing unsubscribes once and then hands off to the
 * base dispose.
 */
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System;

namespace Ralsavel.Modules.Temperatures
{
    /// <summary>SafetyTrippedSubscriber - Subscribes to ComponentModel Safety class SafetyEvent events.</summary>
    internal class SafetyTrippedSubscriber : SubViewModelBase<SafetyEvent, SafetyEventArgs>, IDisposable
    {
        public SafetyTrippedSubscriber(IEventAggregator eventAggregator, string componentName) : base(eventAggregator, true)
        {
            // At design time nothing is subscribed and no field is assigned, so
            // SafetyWarningMessage stays null rather than empty.
            if (IsDesignTime) return;

            _ComponentName = componentName;
            _SafetyWarningMessage = string.Empty;
            SubscribeToEvents(); 
        }


        #region Properties

        private readonly string _ComponentName;

        private bool _IsSafetyTripped;
        public bool IsSafetyTripped
        {
            get { return _IsSafetyTripped; }
            private set
            {
                SetProperty(ref _IsSafetyTripped, value);
            }
        }

        private string _SafetyWarningMessage;
        public string SafetyWarningMessage
        {
            get { return _SafetyWarningMessage; }
            private set
            {
                SetProperty(ref _SafetyWarningMessage, value);
            }
        }

        #endregion Properties

        #region SafetyTrippedSubscription

        /// <summary>
        /// Runs for each received SafetyEventArgs and replaces both values. A later event with
        /// Value false clears the trip flag, and the message always comes from the args' ToString.
        /// </summary>
        protected override void OnChangeCallBack(SafetyEventArgs e)
        {
            IsSafetyTripped = e.Value;
            SafetyWarningMessage = e.ToString();
        }

        #endregion SafetyTrippedSubscription

        #region IDisposable Support

        private bool _Disposed = false; // To detect redundant calls

        /// <summary>
        /// _Disposed makes a second call do nothing. Unsubscribing only on the disposing path stops
        /// further callbacks before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                UnsubscribeFromEvents();
            }

            _Disposed = true;

            // call our base classes dispose method.
            base.Dispose();
        }
        #endregion
    }
}
