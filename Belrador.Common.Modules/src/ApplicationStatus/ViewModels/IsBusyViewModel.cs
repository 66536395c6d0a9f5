using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    /// <summary>
    /// Whether any matching process is busy. Busy state is kept per process name, so one
    /// process going idle does not clear the busy state of another that still runs.
    /// </summary>
    public class IsBusyViewModel : ProcessFilteredViewModelBase<IsBusyChangedEvent, IsBusyChangedEventArgs>
    {
        #region Private Fields

        private readonly Dictionary<string, bool> _IsBusyByProcessName = new Dictionary<string, bool>();

        private readonly object _Lock = new object();

        private bool _IsBusy;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Without filters it follows every process.
        /// </summary>
        public IsBusyViewModel(IEventAggregator eventAggregator, string processName = null, bool useProcessName = false, string processGroup = null, bool useProcessGroup = false)
            : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public bool IsBusy
        {
            get { return _IsBusy; }
            private set { SetProperty(ref _IsBusy, value); }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnChangeCallBack(IsBusyChangedEventArgs e)
        {
            if (!GetDoesFilterMatch(e.Filter, e.ProcessGroup)) return;

            lock (_Lock)
            {
                _IsBusyByProcessName[e.Filter ?? string.Empty] = e.Value;
                IsBusy = _IsBusyByProcessName.Values.Any(q => q);
            }
        }

        #endregion Protected Methods
    }
}
