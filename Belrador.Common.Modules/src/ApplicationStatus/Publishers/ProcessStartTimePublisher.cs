/*
 * Publishes the start time of one process as a ProcessStartTimeChangedEvent, tagged with the
 * process name and group, and ClearValue publishes null to mark the end. It stores no value, so
 * each call only publishes. Dispose drops the aggregator, so later calls publish nothing.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
    /// <summary>
    /// Publishes when one process started (null once it has ended) with its name and group.
    /// </summary>
    public sealed class ProcessStartTimePublisher : IDisposable
    {
        #region Private Fields

        private IEventAggregator _EventAggregator;

        private readonly string _ProcessGroup;

        private readonly string _ProcessName;

        #endregion Private Fields

        #region Public Constructors

        public ProcessStartTimePublisher(IEventAggregator eventAggregator, string processName, string processGroup)
        {
            _EventAggregator = eventAggregator;
            _ProcessName = processName;
            _ProcessGroup = processGroup;
        }

        #endregion Public Constructors

        #region Public Methods

        public void ClearValue()
        {
            // Null is the value subscribers receive as "the process has ended".
            SetValue(null);
        }

        public void SetValue(DateTime? value)
        {
            // Publishes on every call, even with a repeated value; with no aggregator, or after
            // Dispose, the null-conditional turns the call into a no-op.
            _EventAggregator?.GetEvent<ProcessStartTimeChangedEvent>().Publish(new ProcessStartTimeChangedEventArgs(value, _ProcessName, _ProcessGroup));
        }

        /// <summary>
        /// Stops publishing.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator = null;
        }

        #endregion Public Methods
    }
}
