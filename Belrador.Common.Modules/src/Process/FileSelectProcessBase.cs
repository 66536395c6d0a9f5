/*
 * Lets a process have the user pick a file through a Windows Forms open-file dialog and share that
 * choice with the rest of the application. Extensions registered through the Extension setter or
 * AddExtensionAndExportFormat build the dialog's filter list, and SetExtensionIndex chooses which
 * entry is preselected. Running FileSelectCommand shows the dialog. The chosen path goes into
 * SelectedFile, whose setter raises a FileName change and pushes both the raw path and the display
 * text through the two publishers. The command can't run while the process is busy, because each
 * busy change makes it re-query FileSelectCanExecute.
 */
using Belrador.Common.Modules.Process.Commands;
using Belrador.Common.Modules.Process.Publishers;
using Belrador.Common.Modules.ApplicationStatus.ViewModels;
using Belrador.MVVM.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Belrador.Common.Modules.Process
{
    public abstract class FileSelectProcessBase : ProcessBase, IFileSelectProcess, IProcessCommands, IFileSelectCommands
    {
        #region Private Fields

        /// <summary>
        /// Registered extensions, stored with the same string as key and value. Its enumeration
        /// order sets both the filter order in BuildFilter and the position that SetExtensionIndex
        /// counts.
        /// </summary>
        private readonly Dictionary<String, String> _Extensions = new Dictionary<String, string>();

        private FileNamePub _FileNamePub;

        private FileSelectedPub _FileSelectedPub;

        private IsBusyViewModel _IsBusyViewModel;

        private string _SelectedFile;

        private string _SelectedFileExt;

        /// <summary>
        /// One-based index into the dialog's filter list, kept in range by SetFilterIndex; 1
        /// selects the first registered extension.
        /// </summary>
        private int _FilterIndex = 1;

        private String _Extension = String.Empty;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Name and ProcessGroup here come from the base constructor, which has already run, so the
        /// publishers and the busy view model are keyed to the type name and the assembly name.
        /// </summary>
        public FileSelectProcessBase(IEventAggregator eventAggregator, String extension, string folderPath)
             : base(eventAggregator)
        {
            Extension = extension;
            DefaultFolderPath = folderPath;
            _FileSelectedPub = new FileSelectedPub(EventAggregator, Name, ProcessGroup);
            _FileNamePub = new FileNamePub(EventAggregator, Name, ProcessGroup);
            _IsBusyViewModel = new IsBusyViewModel(eventAggregator, Name, true);
            // Each busy change makes FileSelectCommand re-check FileSelectCanExecute, so the
            // command turns off while the process runs.
            _IsBusyViewModel.PropertyChanged += IsBusyViewModel_PropertyChanged;
            FileSelectCommand = new BelradorCommand(FileSelectExecute, FileSelectCanExecute);
        }

        public FileSelectProcessBase(IEventAggregator eventAggregator, String name, string processGroup, String extension, string folderPath) : base(eventAggregator, name, processGroup)
        {
            Extension = extension;
            DefaultFolderPath = folderPath;
            _FileSelectedPub = new FileSelectedPub(EventAggregator, name, processGroup);
            _FileNamePub = new FileNamePub(EventAggregator, name, processGroup);
            _IsBusyViewModel = new IsBusyViewModel(eventAggregator, name, true);
            _IsBusyViewModel.PropertyChanged += IsBusyViewModel_PropertyChanged;
            FileSelectCommand = new BelradorCommand(FileSelectExecute, FileSelectCanExecute);
        }

        #endregion Public Constructors

        #region Public Properties

        public string DefaultFolderPath { get; protected set; }

        public string Extension
        {
            get { return _Extension; }
            protected set
            {
                // Only a changed, non-blank value is registered, so setting a blank extension or
                // the same one twice leaves the list as it is.
                if (SetProperty(ref _Extension, value) && !string.IsNullOrWhiteSpace(value))
                {
                    if (!_Extensions.ContainsKey(value))
                    {
                        _Extensions.Add(value, value);
                    }
                }
            }
        }

        public virtual string FileName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(SelectedFile)) { return "No File Loaded"; }

                // Strips the default folder from the display text, e.g. folder C:\Data\ and file
                // C:\Data\a.csv give "Loaded File: a.csv".
                String displayedPath = String.IsNullOrEmpty(DefaultFolderPath) ? SelectedFile : SelectedFile.Replace(DefaultFolderPath, "");

                return String.Format("Loaded File: {0}", displayedPath);
            }
        }

        public BelradorCommand FileSelectCommand { get; private set; }

        public string SelectedFile
        {
            get { return _SelectedFile; }
            private set
            {
                // Notifying and publishing happen only on a real change, so choosing the same file
                // again publishes nothing.
                if (SetProperty(ref _SelectedFile, value))
                {
                    RaisePropertyChanged(nameof(FileName));
                    _FileSelectedPub.SetValue(value);
                    // FileName is read after the field is set, so the published text reflects the
                    // new path.
                    _FileNamePub.SetValue(FileName);
                }
            }
        }

        public string SelectedFileExt
        {
            get { return _SelectedFileExt; }
            private set
            {
                SetProperty(ref _SelectedFileExt, value);
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override void DisableAllCommands()
        {
            base.DisableAllCommands();
            FileSelectCommand.Disable();
        }

        public override void EnableAllCommands()
        {
            base.EnableAllCommands();
            FileSelectCommand.Enable();
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Ignores blank input and exact duplicates. The dictionary's default key comparison is
        /// case-sensitive, so "csv" and "CSV" count as different entries.
        /// </summary>
        protected void AddExtensionAndExportFormat(String extension)
        {
            if (String.IsNullOrWhiteSpace(extension)) { return; }

            if (_Extensions.ContainsKey(extension)) { return; }

            _Extensions.Add(extension, extension);
        }

        /// <summary>
        /// Counts entries until a key equals the upper-cased argument, e.g. with CSV then XLSX
        /// registered, "xlsx" stops at 2 and selects the second filter. Only upper-case keys can
        /// match.
        /// </summary>
        protected void SetExtensionIndex(String extension)
        {
            if (String.IsNullOrWhiteSpace(extension)) return;

            int i = 0;

            foreach (KeyValuePair<String, String> entry in _Extensions)
            {
                i++;

                if (entry.Key.Equals(extension.ToUpper()))
                {
                    break;
                }
            }

            SetFilterIndex(i);
        }

        protected void SetInitialFileSelected(string path)
        {
            SelectedFile = path;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Produces one "name files (*.ext)|*.ext" pair per extension, then an "All files" pair,
        /// e.g. CSV alone gives "CSV files (*.CSV)|*.CSV|All files (*.*)|*.*".
        /// </summary>
        private String BuildFilter()
        {
            List<String> filters = new List<string>();

            String filter = String.Empty;

            foreach (KeyValuePair<String, String> entry in _Extensions)
            {
                filters.Add(string.Format("{1} files (*.{0})|*.{0}", entry.Key, entry.Value));
            }

            foreach (String item in filters)
            {
                filter += String.Format("{0}|", item);
            }

            filter += "All files (*.*)|*.*";

            return filter;
        }

        private bool FileSelectCanExecute(object arg)
        {
            if (IsBusy) return false;

            return true;
        }

        private void FileSelectExecute(object obj)
        {
            using OpenFileDialog dialog = new OpenFileDialog();

            dialog.DefaultExt = Extension;
            dialog.Filter = BuildFilter();
            dialog.FilterIndex = _FilterIndex;
            dialog.InitialDirectory = DefaultFolderPath;

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The extension is worked out before SelectedFile is set, so listeners that react
                // to the new path already see the matching SelectedFileExt.
                GetSelectedFileExtFromDialogFileName(dialog.FileName);
                SelectedFile = dialog.FileName;
            }
            else
            {
                // Cancelling clears the selection, so FileName falls back to "No File Loaded" and
                // the empty value is published.
                SelectedFile = String.Empty;
            }
        }

        private bool GetSelectedFileExtFromDialogFileName(string fileName)
        {
            if (String.IsNullOrWhiteSpace(fileName)) return false;

            string ext = String.Empty;
            string[] parts = fileName.Split('.');
            int count = parts.Length;
            if (!(count > 0)) return false;


            bool hasDottedExtension = false;
            foreach (var entry in this._Extensions)
            {
                // If any registered extension contains a dot, the last two dot-separated parts of
                // the name are taken as the extension.
                if (entry.Value.Contains('.')) hasDottedExtension = true;
            }

            ext = parts[count - 1];
            // For example "report.tar.gz" gives "gz" normally, and "tar.gz" when a dotted
            // extension such as "tar.gz" is registered.
            if (hasDottedExtension && count > 1) ext = parts[count - 2] + '.' + ext;


            if (String.IsNullOrWhiteSpace(ext)) return false;

            SelectedFileExt = ext;

            return true;
        }

        private void IsBusyViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FileSelectCommand.RaiseCanExecuteChanged();
        }

        private void SetFilterIndex(int index)
        {
            // Clamps to a valid position: no extensions, an index past the last extension, or an
            // index below 1 all fall back to 1. So the "All files" entry at Count + 1 is never
            // chosen here.
            if (_Extensions == null || !_Extensions.Any())
                _FilterIndex = 1;
            else if (index > _Extensions.Count())
                _FilterIndex = 1;
            else
                _FilterIndex = index < 1 ? 1 : index;
        }

        #endregion Private Methods
    }
}
