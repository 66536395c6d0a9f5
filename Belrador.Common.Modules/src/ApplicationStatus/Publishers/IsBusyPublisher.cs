using Belrador.Common.Modules.ApplicationStatus.Events;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
    /// <summary>
    /// Holds whether one process is busy and publishes each change with its name and group.
    /// Value is set before the event goes out, so a listener that reads it sees the new value.
    /// </summary>
    public sealed class IsBusyPublisher : IDisposable
    {
        #region Private Fields

        private IEventAggregator _EventAggregator;

        private readonly string _ProcessGroup;

        private readonly string _ProcessName;

        private volatile bool _Value;

        #endregion Private Fields

        #region Public Constructors

        public IsBusyPublisher(IEventAggregator eventAggregator, string processName, string processGroup)
        {
            _EventAggregator = eventAggregator;
            _ProcessName = processName;
            _ProcessGroup = processGroup;
        }

        #endregion Public Constructors

        #region Public Properties

        public bool Value
        {
            get { return _Value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Publishes every call, changed or not, so late listeners catch up.
        /// </summary>
        public void SetValue(bool value)
        {
            _Value = value;
            _EventAggregator?.GetEvent<IsBusyChangedEvent>().Publish(new IsBusyChangedEventArgs(value, _ProcessName, _ProcessGroup));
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
