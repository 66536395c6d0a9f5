/*
 * Tracks whether a process's Continue command may run, using the IsContinueEnabledChangedEventArgs
 * passed to OnChangeCallBack. Unlike IsBusyViewModel it keeps no per-process table: the last
 * matching event wins. With no filter, the flag therefore follows whichever process published most
 * recently.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    /// <summary>
    /// Whether the Continue command of the matching process may run; false until a step enables
    /// it.
    /// </summary>
    public class IsContinueEnabledViewModel : ProcessFilteredViewModelBase<IsContinueEnabledChangedEvent, IsContinueEnabledChangedEventArgs>
    {
        #region Private Fields

        /// <summary>
        /// Starts false, so Continue stays disabled until a matching event enables it.
        /// </summary>
        private bool _IsContinueEnabled;

        #endregion Private Fields

        #region Public Constructors

        public IsContinueEnabledViewModel(IEventAggregator eventAggregator, string processName = null, bool useProcessName = false, string processGroup = null, bool useProcessGroup = false)
            : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public bool IsContinueEnabled
        {
            get { return _IsContinueEnabled; }
            private set { SetProperty(ref _IsContinueEnabled, value); }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnChangeCallBack(IsContinueEnabledChangedEventArgs e)
        {
            // Events that fail the name or group filter are dropped and leave the flag unchanged;
            // filtered on name A, an event from B carrying true changes nothing.
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) IsContinueEnabled = e.Value;
        }

        #endregion Protected Methods
    }
}
