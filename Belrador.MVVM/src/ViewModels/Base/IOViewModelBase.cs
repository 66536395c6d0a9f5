using Belrador.MVVM.Commands;
using Belrador.MVVM.Models;
using Belrador.MVVM.Modules.FileCommands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml.Serialization;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// View model over a model kept in a file, written with XmlSerializer. The default file is
    /// "Default.{DefaultExtension}" in DefaultFolder. Every load ends by assigning Model through
    /// the property, so subclasses (re)bind publishers and handlers in its setter. Properties of
    /// the view model carrying DataAnnotations are checked by ValidateProperty(ies), and
    /// failures are reported through INotifyDataErrorInfo.
    /// </summary>
    public abstract class IOViewModelBase<TModel> : BelradorViewModelBase, IFileViewModelBase, IFileCommands, INotifyDataErrorInfo, IDisposable
        where TModel : class, IFileModel<TModel>, new()
    {
        #region Fields

        private readonly Dictionary<string, List<string>> _Errors = new Dictionary<string, List<string>>();
        private bool _Disposed;
        private string _FileErrorMessage = string.Empty;
        private string _FileSavedAt = string.Empty;
        private bool _IsFileLoading;
        private bool _RequireSave;

        #endregion

        #region Constructors

        protected IOViewModelBase() : base()
        {
            LoadCommand = new BelradorCommand(LoadExecute, true);
            SaveCommand = new BelradorCommand(SaveExecute, true);
            SaveDefaultCommand = new BelradorCommand(_ => SaveToDefaultFile());
            SetFileExtensionAndFolderPath();
        }

        #endregion

        #region Events

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Raised after each load with the file's path; blank when no file was read.
        /// </summary>
        public event EventHandler<string> FileLoaded;

        #endregion

        #region Properties

        public ICommand LoadCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand SaveDefaultCommand { get; }

        /// <summary>
        /// Extension of the files, without the leading dot.
        /// </summary>
        public string DefaultExtension { get; protected set; }

        public string DefaultFolder { get; protected set; }

        /// <summary>
        /// Format offered by the file dialogs.
        /// </summary>
        public string DefaultSelectedExportFormat { get; protected set; }

        /// <summary>
        /// Why the last load or save failed; empty after a success.
        /// </summary>
        public string FileErrorMessage
        {
            get { return _FileErrorMessage; }
            private set { SetProperty(ref _FileErrorMessage, value); }
        }

        /// <summary>
        /// When the file was last saved; subclasses clear it when the model changes.
        /// </summary>
        public string FileSavedAt
        {
            get { return _FileSavedAt; }
            protected set { SetProperty(ref _FileSavedAt, value); }
        }

        public bool HasErrors
        {
            get { lock (_Errors) return _Errors.Count > 0; }
        }

        /// <summary>
        /// True while a file is being read and the model assigned.
        /// </summary>
        public bool IsFileLoading
        {
            get { return _IsFileLoading; }
            private set { SetProperty(ref _IsFileLoading, value); }
        }

        /// <summary>
        /// True when the model has changed since it was loaded or saved.
        /// </summary>
        public bool RequireSave
        {
            get { return _RequireSave; }
            protected set { SetProperty(ref _RequireSave, value); }
        }

        protected abstract TModel Model { get; set; }

        private string DefaultFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(DefaultFolder) || string.IsNullOrEmpty(DefaultExtension))
                    return null;

                return Path.Combine(DefaultFolder, "Default." + DefaultExtension);
            }
        }

        #endregion

        #region Methods

        public IEnumerable GetErrors(string propertyName)
        {
            lock (_Errors)
            {
                if (string.IsNullOrEmpty(propertyName))
                    return _Errors.Values.SelectMany(e => e).ToList();

                return _Errors.TryGetValue(propertyName, out List<string> errors) ? errors.ToList() : new List<string>();
            }
        }

        /// <summary>
        /// Loads the default file; without one (no folder or extension set, or no file) the model
        /// takes its default values. A file that cannot be read is reported in FileErrorMessage
        /// and OnLoadDefaultFileException, and the model keeps its values (defaults when there
        /// was none). Afterwards the model is unchanged for saving purposes.
        /// </summary>
        public void LoadDefaultFile()
        {
            string path = DefaultFilePath;
            string loadedPath = string.Empty;

            IsFileLoading = true;
            try
            {
                if (path != null && File.Exists(path))
                {
                    Model = ReadFile(path);
                    loadedPath = path;
                }
                else
                {
                    SetModelDefaultValues();
                    Model = Model;
                }

                FileErrorMessage = string.Empty;
            }
            catch (Exception ex)
            {
                FileErrorMessage = GetErrorMessage(path, ex);
                OnLoadDefaultFileException(ex);

                if (Model == null)
                    SetModelDefaultValues();

                Model = Model;
            }
            finally
            {
                IsFileLoading = false;
            }

            RequireSave = false;
            FileLoaded?.Invoke(this, loadedPath);
        }

        /// <summary>
        /// Loads the file at the path and raises one change for every property, so the view shows
        /// the new model. Returns false, with the reason in FileErrorMessage and the model
        /// unchanged, when it is missing or cannot be read.
        /// </summary>
        public bool LoadFromPath(string path)
        {
            IsFileLoading = true;
            try
            {
                Model = ReadFile(path);
                FileErrorMessage = string.Empty;
            }
            catch (Exception ex)
            {
                FileErrorMessage = GetErrorMessage(path, ex);
                return false;
            }
            finally
            {
                IsFileLoading = false;
            }

            RequireSave = false;
            RaisePropertyChanged(string.Empty);
            FileLoaded?.Invoke(this, path);
            return true;
        }

        /// <summary>
        /// Called when the default file exists but cannot be read.
        /// </summary>
        public virtual void OnLoadDefaultFileException(Exception ex)
        {
        }

        /// <summary>
        /// Writes the model to the default file, creating its folder. Returns false, with the
        /// reason in FileErrorMessage, when it cannot.
        /// </summary>
        public bool SaveToDefaultFile()
        {
            return SaveToPath(DefaultFilePath);
        }

        /// <summary>
        /// Writes the model to the path, creating its folder; afterwards nothing needs saving
        /// and FileSavedAt shows the time.
        /// </summary>
        public bool SaveToPath(string path)
        {
            try
            {
                if (path == null)
                    throw new InvalidOperationException("No default folder or extension is set.");

                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);

                using (FileStream stream = File.Create(path))
                {
                    new XmlSerializer(typeof(TModel)).Serialize(stream, Model);
                }
            }
            catch (Exception ex)
            {
                FileErrorMessage = GetErrorMessage(path, ex);
                return false;
            }

            FileErrorMessage = string.Empty;
            RequireSave = false;
            FileSavedAt = DateTime.Now.ToString("g");
            return true;
        }

        /// <summary>
        /// Gives Model its default values, creating it when null.
        /// </summary>
        protected abstract void SetModelDefaultValues();

        /// <summary>
        /// Called by the constructor, before any subclass constructor runs, to set the default
        /// extension and folder.
        /// </summary>
        protected virtual void SetFileExtensionAndFolderPath()
        {
        }

        /// <summary>
        /// Checks every property of the view model that carries validation attributes.
        /// </summary>
        protected void ValidateProperties()
        {
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                ValidateProperty(property);
        }

        /// <summary>
        /// Checks the named property of the view model against its validation attributes; a
        /// name that is empty or not such a property is ignored.
        /// </summary>
        protected void ValidateProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return;

            PropertyInfo property = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.Name == propertyName);
            if (property != null)
                ValidateProperty(property);
        }

        private static string GetErrorMessage(string path, Exception ex)
        {
            Exception cause = ex.InnerException ?? ex;
            return string.Format("{0}: {1}", path, cause.Message);
        }

        private static TModel ReadFile(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (TModel)new XmlSerializer(typeof(TModel)).Deserialize(stream);
            }
        }

        private void LoadExecute(object parameter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog() { Filter = GetDialogFilter(), InitialDirectory = DefaultFolder })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    LoadFromPath(dialog.FileName);
            }
        }

        private void SaveExecute(object parameter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog() { Filter = GetDialogFilter(), InitialDirectory = DefaultFolder, DefaultExt = DefaultExtension })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    SaveToPath(dialog.FileName);
            }
        }

        private string GetDialogFilter()
        {
            string format = DefaultSelectedExportFormat ?? DefaultExtension;
            return string.Format("{0} (*.{0})|*.{0}", format);
        }

        private void ValidateProperty(PropertyInfo property)
        {
            if (!property.IsDefined(typeof(ValidationAttribute), true) || property.GetIndexParameters().Length > 0)
                return;

            List<ValidationResult> results = new List<ValidationResult>();
            Validator.TryValidateProperty(property.GetValue(this), new ValidationContext(this) { MemberName = property.Name }, results);

            List<string> errors = results.Select(r => r.ErrorMessage).ToList();
            lock (_Errors)
            {
                bool hadErrors = _Errors.ContainsKey(property.Name);
                if (errors.Count == 0 && !hadErrors)
                    return;

                if (errors.Count == 0)
                    _Errors.Remove(property.Name);
                else
                    _Errors[property.Name] = errors;
            }

            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(property.Name));
            RaisePropertyChanged(nameof(HasErrors));
        }

        #endregion

        #region Disposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;

            if (disposing)
            {
                ((IDisposable)LoadCommand).Dispose();
                ((IDisposable)SaveCommand).Dispose();
                ((IDisposable)SaveDefaultCommand).Dispose();
            }

            _Disposed = true;
        }

        #endregion
    }
}
