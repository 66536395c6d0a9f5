/*
 * Collects the status bar's values from the event aggregator: up time, the application status
 * line, the latest process status, error and elapsed time, and a busy flag. The constructor
 * subscribes to three events. It also creates an unfiltered IsBusyViewModel and copies that
 * object's IsBusy whenever it raises PropertyChanged; Dispose undoes all of this.
 * StatusChangedEvent and ProcessStatusChangedEvent both write Status, so the display shows
 * whichever arrived last.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using System;
using System.ComponentModel;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    /// <summary>
    /// The status bar: application up time, the status line, and the status, error and elapsed
    /// time last published by any process, with whether any process is busy. Each part shows the
    /// latest change, from whichever process made it, so a cleared error clears the display.
    /// </summary>
    public abstract class ApplicationStatusViewModelBase : BelradorViewModelBase, IDisposable
    {
        #region Private Fields

        private TimeSpan _Elapsed;

        private string _Error;

        private bool _IsBusy;

        private IsBusyViewModel _IsBusyViewModel;

        private string _Status;

        private TimeSpan _UpTime;

        /// <summary>
        /// Makes Dispose do its teardown only once; any later call returns immediately.
        /// </summary>
        private bool _Disposed;

        #endregion Private Fields

        #region Protected Constructors

        /// <summary>
        /// Design time: subscribes to nothing.
        /// </summary>
        protected ApplicationStatusViewModelBase() : base()
        {
        }

        protected ApplicationStatusViewModelBase(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // At design time, or without an aggregator, nothing is subscribed and no
            // IsBusyViewModel is created, so IsBusy stays false and every value stays at its
            // default.
            if (IsDesignTime || EventAggregator == null) return;

            // Built without a filter, so it reports busy while any process at all is busy.
            _IsBusyViewModel = new IsBusyViewModel(EventAggregator);
            _IsBusyViewModel.PropertyChanged += IsBusyViewModel_PropertyChanged;
            EventAggregator.GetEvent<ApplicationUpTimeChangedEvent>().Subscribe(OnApplicationUpTimeChanged);
            EventAggregator.GetEvent<StatusChangedEvent>().Subscribe(OnStatusChanged);
            EventAggregator.GetEvent<ProcessStatusChangedEvent>().Subscribe(OnProcessStatusChanged);
        }

        #endregion Protected Constructors

        #region Public Properties

        public TimeSpan Elapsed
        {
            get { return _Elapsed; }
            private set { SetProperty(ref _Elapsed, value); }
        }

        public string Error
        {
            get { return _Error; }
            private set { SetProperty(ref _Error, value); }
        }

        public bool IsBusy
        {
            get { return _IsBusy; }
            private set { SetProperty(ref _IsBusy, value); }
        }

        public string Status
        {
            get { return _Status; }
            private set { SetProperty(ref _Status, value); }
        }

        public TimeSpan UpTime
        {
            get { return _UpTime; }
            private set { SetProperty(ref _UpTime, value); }
        }

        #endregion Public Properties

        #region Private Methods

        private void IsBusyViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copies IsBusy on any property change of the child, whatever property was named.
            IsBusy = _IsBusyViewModel.IsBusy;
        }

        private void OnApplicationUpTimeChanged(ApplicationUpTimeChangedEventArgs e)
        {
            UpTime = e.Value;
        }

        private void OnProcessStatusChanged(ProcessStatusChangedEventArgs e)
        {
            // A null PropertyName comes from ClearAll and updates all three values. Otherwise only
            // the named part changes: an "Error" event from process A leaves Status as process B
            // last set it.
            if (e.PropertyName == null || e.PropertyName == nameof(Status)) Status = e.Value;
            if (e.PropertyName == null || e.PropertyName == nameof(Error)) Error = e.Error;
            if (e.PropertyName == null || e.PropertyName == nameof(Elapsed)) Elapsed = e.Elapsed;
        }

        private void OnStatusChanged(StatusChangedEventArgs e)
        {
            // Overwrites any status set by a process event, and a later process event overwrites
            // this in turn.
            Status = e.Value;
        }

        #endregion Private Methods

        #region IDisposable Support

        public void Dispose()
        {
            if (_Disposed) return;

            // Null when the object was built for design time or without an aggregator.
            if (_IsBusyViewModel != null)
            {
                _IsBusyViewModel.PropertyChanged -= IsBusyViewModel_PropertyChanged;
                _IsBusyViewModel.Dispose();
            }

            // Applies the same condition as the constructor, so it unsubscribes only handlers that
            // were actually subscribed.
            if (EventAggregator != null && !IsDesignTime)
            {
                EventAggregator.GetEvent<ApplicationUpTimeChangedEvent>().Unsubscribe(OnApplicationUpTimeChanged);
                EventAggregator.GetEvent<StatusChangedEvent>().Unsubscribe(OnStatusChanged);
                EventAggregator.GetEvent<ProcessStatusChangedEvent>().Unsubscribe(OnProcessStatusChanged);
            }

            _Disposed = true;
        }

        #endregion IDisposable Support
    }
}
