using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels.Base
{
    /// <summary>
    /// A view model fed by one process event, which it can filter by process name, by process
    /// group, or both. Built without an event aggregator (design time) it receives nothing.
    /// </summary>
    public abstract class ProcessFilteredViewModelBase<TEvent, TEventArgs> : SubViewModelBase<TEvent, TEventArgs>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs
    {
        #region Private Fields

        private readonly string _ProcessGroup;

        private readonly string _ProcessName;

        private readonly bool _UseProcessGroup;

        private readonly bool _UseProcessName;

        #endregion Private Fields

        #region Protected Constructors

        /// <summary>
        /// No filter: every event matches.
        /// </summary>
        protected ProcessFilteredViewModelBase(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }

        /// <summary>
        /// The name is compared only when useProcessName is set, the group only when
        /// useProcessGroup is set.
        /// </summary>
        protected ProcessFilteredViewModelBase(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false)
            : base(eventAggregator)
        {
            _ProcessName = processName;
            _UseProcessName = useProcessName;
            _ProcessGroup = processGroup;
            _UseProcessGroup = useProcessGroup;
        }

        #endregion Protected Constructors

        #region Protected Methods

        /// <summary>
        /// Ordinal comparison of the event's process name (filter) and group with this instance's.
        /// </summary>
        protected bool GetDoesFilterMatch(string filter, string processGroup)
        {
            if (_UseProcessName && filter != _ProcessName) return false;
            if (_UseProcessGroup && processGroup != _ProcessGroup) return false;
            return true;
        }

        #endregion Protected Methods
    }
}
