/*
 * Keeps the display text of the loaded file for one process or group, taken from
 * FileNameChangedEvent payloads that pass the base class filter check. The parameterless
 * constructor sets a design-time placeholder.
 */
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Belrador.Common.Modules.Process.Events;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.Process.ViewModels
{
    public sealed class FileNameSub : ProcessFilteredViewModelBase<FileNameChangedEvent, FileNameChangedEventArgs>
    {
        #region Private Fields

        private string _FileName;

        #endregion Private Fields

        #region Public Constructors

        public FileNameSub() : base(null)
        {
            FileName = "Design Time";
        }

        public FileNameSub(IEventAggregator eventAggregator, String processName, bool useProcessName,
            String processGroup = null, bool useProcessGroup = false) : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public string FileName
        {
            get
            {
                // A blank or null value reads as "No File Loaded", the same text
                // FileSelectProcessBase.FileName gives when nothing is selected.
                if (String.IsNullOrWhiteSpace(_FileName)) return "No File Loaded";
                else return _FileName;
            }
            private set { SetProperty(ref _FileName, value); }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnChangeCallBack(FileNameChangedEventArgs e)
        {
            // Events whose filter or process group doesn't match are ignored, leaving the current
            // name unchanged.
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) FileName = e.Value;
        }

        #endregion Protected Methods
    }
}
