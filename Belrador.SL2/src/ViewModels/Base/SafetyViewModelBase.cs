/*
 * Tracks whether one named component's safety has tripped, using SafetyEvent messages delivered
 * through SubViewModelBase. OnChangeCallBack copies e.Value into IsSafetyTripped only when
 * e.PropertyName equals the name given at construction.
 */
using System;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;
using Prism.Events;


namespace Belrador.SL2.ViewModels.Base
{
    public abstract partial class SafetyViewModelBase : SubViewModelBase<SafetyEvent, SafetyEventArgs>, IDisposable
    {
        private readonly string _ComponentName;
        private bool _IsSafetyTripped;
        private bool _Disposed;

        public SafetyViewModelBase(IEventAggregator eventAggregator, string componentName)
            : base(eventAggregator)
        {
            // At design time, subscription is skipped and _ComponentName stays null.
            if (IsDesignTime)
                return;

            _ComponentName = componentName;

            SubscribeToEvents();
        }

        public bool IsSafetyTripped
        {
            get { return _IsSafetyTripped; }
            private set { SetProperty(ref _IsSafetyTripped, value); }
        }

        protected override void OnChangeCallBack(SafetyEventArgs e)
        {
            if (_ComponentName != e.PropertyName)
                return;

            IsSafetyTripped = e.Value;
        }

        protected override void Dispose(bool disposing)
        {
            // The _Disposed guard makes repeat calls return before unsubscribing or calling
            // base.Dispose again.
            if (_Disposed)
                return;

            if (disposing)
            {
                UnsubscribeFromEvents();
            }

            _Disposed = true;

            base.Dispose();
        }
    }
}
