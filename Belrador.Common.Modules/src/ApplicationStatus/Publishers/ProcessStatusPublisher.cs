/*
 * Holds the status text, error text and elapsed time of one process under one lock. After each
 * change it publishes a snapshot of all three together with the name of the part that changed. A
 * setter writes its field under the lock. Publish then re-reads all three under the lock to build
 * the event args and raises the event only after releasing it. ClearAll resets everything and
 * publishes with a null property name, which ApplicationStatusViewModelBase takes as "all three
 * changed".
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Process;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
    /// <summary>
    /// Keeps the last status, error and elapsed time of one process and publishes each change,
    /// with the process name and group, as a ProcessStatusChangedEvent. Without an event aggregator
    /// it only keeps the values.
    /// </summary>
    public sealed class ProcessStatusPublisher : IProcessStatusPublisher
    {
        #region Private Fields

        private readonly IEventAggregator _EventAggregator;

        /// <summary>
        /// Guards the three fields; each getter and each snapshot taken in Publish reads them under
        /// this lock.
        /// </summary>
        private readonly object _Lock = new object();

        private TimeSpan _Elapsed;

        /// <summary>
        /// Starts empty rather than null; together with the null-to-empty setters, this means Error
        /// and Status are never null.
        /// </summary>
        private string _Error = string.Empty;

        private string _Status = string.Empty;

        #endregion Private Fields

        #region Public Constructors

        public ProcessStatusPublisher(IEventAggregator eventAggregator, string processName, string processGroup)
        {
            _EventAggregator = eventAggregator;
            Name = processName;
            ProcessGroup = processGroup;
        }

        #endregion Public Constructors

        #region Public Properties

        public TimeSpan Elapsed
        {
            get { lock (_Lock) return _Elapsed; }
        }

        public string Error
        {
            get { lock (_Lock) return _Error; }
        }

        public string Name { get; }

        public string ProcessGroup { get; }

        public string Status
        {
            get { lock (_Lock) return _Status; }
        }

        #endregion Public Properties

        #region Public Methods

        public void ClearAll()
        {
            lock (_Lock)
            {
                _Status = string.Empty;
                _Error = string.Empty;
                _Elapsed = TimeSpan.Zero;
            }
            // A null property name tells subscribers to refresh status, error and elapsed time
            // together.
            Publish(null);
        }

        public void ClearError()
        {
            SetError(string.Empty);
        }

        public void ClearStatus()
        {
            SetStatus(string.Empty);
        }

        public void SetElapsed(TimeSpan value)
        {
            lock (_Lock) _Elapsed = value;
            // For example, SetElapsed with 5 seconds publishes PropertyName "Elapsed" and Elapsed
            // 5 s, carrying the current status and error unchanged.
            Publish(nameof(Elapsed));
        }

        /// <summary>
        /// Null is kept as an empty text.
        /// </summary>
        public void SetError(string value)
        {
            lock (_Lock) _Error = value ?? string.Empty;
            Publish(nameof(Error));
        }

        public void SetStatus(string value)
        {
            lock (_Lock) _Status = value ?? string.Empty;
            Publish(nameof(Status));
        }

        #endregion Public Methods

        #region Private Methods

        private void Publish(string propertyName)
        {
            // Without an aggregator the values are still kept and readable; only the event is
            // skipped.
            if (_EventAggregator == null) return;

            ProcessStatusChangedEventArgs args;
            // The snapshot is taken under the lock so the three values in the args are read
            // together.
            lock (_Lock) args = new ProcessStatusChangedEventArgs(_Status, _Error, _Elapsed, Name, ProcessGroup, propertyName);
            // Raised after the lock is released, so handlers run without holding it.
            _EventAggregator.GetEvent<ProcessStatusChangedEvent>().Publish(args);
        }

        #endregion Private Methods
    }
}
