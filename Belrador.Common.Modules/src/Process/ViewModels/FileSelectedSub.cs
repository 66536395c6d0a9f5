/*
 * Keeps the full path of the file selected by one process or group, updated from
 * FileSelectChangedEvent payloads that pass the base class filter check. The parameterless
 * constructor sets a design-time placeholder.
 */
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Belrador.Common.Modules.Process.Events;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.Process.ViewModels
{
    public sealed class FileSelectedSub : ProcessFilteredViewModelBase<FileSelectChangedEvent, FileSelectChangedEventArgs>
    {
        #region Private Fields

        private string _SelectedFile;

        #endregion Private Fields

        #region Public Constructors

        public FileSelectedSub() : base(null)
        {
            SelectedFile = "Design Time";
        }

        public FileSelectedSub(IEventAggregator eventAggregator, String processName, bool useProcessName,
            String processGroup = null, bool useProcessGroup = false) : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public string SelectedFile
        {
            // Unlike FileNameSub, no placeholder is substituted: the value stays null until the
            // first matching event, and a blank value is returned as it is.
            get { return _SelectedFile; }
            private set { this.SetProperty(ref _SelectedFile, value); }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnChangeCallBack(FileSelectChangedEventArgs e)
        {
            // Events that don't match leave the path as it was.
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) SelectedFile = e.Value;
        }

        #endregion Protected Methods
    }
}
