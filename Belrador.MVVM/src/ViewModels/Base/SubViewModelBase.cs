using Prism.Events;
using System;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// View model fed by one event: it subscribes OnChangeCallBack when built with an event
    /// aggregator outside a designer, and unsubscribes on Dispose. SubscribeToEvents and
    /// UnsubscribeFromEvents may be called any number of times: there is at most one
    /// subscription. keepAlive makes the aggregator hold this view model strongly; otherwise an
    /// unreferenced view model is collected and drops out.
    /// </summary>
    public abstract class SubViewModelBase<TEvent, TEventArgs> : BelradorViewModelBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs
    {
        #region Fields

        private readonly bool _KeepAlive;
        private readonly object _Lock = new object();
        private SubscriptionToken _SubscriptionToken;

        #endregion

        #region Constructors & Destructor

        protected SubViewModelBase(IEventAggregator eventAggregator) : this(eventAggregator, false)
        {
        }

        protected SubViewModelBase(IEventAggregator eventAggregator, bool keepAlive) : base(eventAggregator)
        {
            _KeepAlive = keepAlive;

            if (!IsDesignTime)
                SubscribeToEvents();
        }

        ~SubViewModelBase()
        {
            Dispose(false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called on the publisher's thread for each published event.
        /// </summary>
        protected abstract void OnChangeCallBack(TEventArgs e);

        protected void SubscribeToEvents()
        {
            lock (_Lock)
            {
                if (_SubscriptionToken != null || EventAggregator == null)
                    return;

                _SubscriptionToken = EventAggregator.GetEvent<TEvent>().Subscribe(OnChangeCallBack, ThreadOption.PublisherThread, _KeepAlive);
            }
        }

        protected void UnsubscribeFromEvents()
        {
            lock (_Lock)
            {
                _SubscriptionToken?.Dispose();
                _SubscriptionToken = null;
            }
        }

        #endregion

        #region Disposable Support

        /// <summary>
        /// Unsubscribes whatever the overrides of Dispose(bool) do; safe to call again, from an
        /// override of Dispose(bool) as well.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            UnsubscribeFromEvents();
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                UnsubscribeFromEvents();
        }

        #endregion
    }
}
