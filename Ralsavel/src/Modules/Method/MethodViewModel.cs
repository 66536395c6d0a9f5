/*
 * View model for editing a method file. Each method property forwards to the current MethodModel,
 * while IsCryofocuserEnabled is read from the injected configuration. The Model setter moves the
 * PropertyChanged handler from the old model to the new one. That handler re-raises each change
 * for the view and, unless a file is loading, marks the file as needing save. Dispose detaches the
 * handler from the current model once.
 */
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Modules.Configuration;
using System.ComponentModel;
using System;

namespace Ralsavel.Modules.Method
{
    internal class MethodViewModel : IOViewModelBase<MethodModel>, IFileViewModel<MethodModel>, IMethodModel
    {
        private MethodModel _Model;
        /// <summary>
        /// Kept as the object passed in and read on each access, so IsCryofocuserEnabled follows
        /// that configuration rather than a copy.
        /// </summary>
        private readonly IConfigurationModel _Configuration;
        private bool _Disposed;

        public MethodViewModel(IConfigurationModel configuration)
        {
            _Configuration = configuration;
            Initialize();
        }

        public double IntStdFlushDuration
        {
            get => Model.IntStdFlushDuration;
            set => Model.IntStdFlushDuration = value;
        }

        public double IntStdTransferDuration
        {
            get => Model.IntStdTransferDuration;
            set => Model.IntStdTransferDuration = value;
        }

        public double SampleFlushDuration
        {
            get => Model.SampleFlushDuration;
            set => Model.SampleFlushDuration = value;
        }

        public double SampleTransferDuration
        {
            get => Model.SampleTransferDuration;
            set => Model.SampleTransferDuration = value;
        }

        public double InjectionDuration
        {
            get => Model.InjectionDuration;
            set => Model.InjectionDuration = value;
        }

        public double InletFlushDuration
        {
            get => Model.InletFlushDuration;
            set => Model.InletFlushDuration = value;
        }

        public bool IsUseCryofocuser
        {
            get => Model.IsUseCryofocuser;
            set => Model.IsUseCryofocuser = value;
        }

        public double FocusingTemperature
        {
            get => Model.FocusingTemperature;
            set => Model.FocusingTemperature = value;
        }

        public double DesorptionTemperature
        {
            get => Model.DesorptionTemperature;
            set => Model.DesorptionTemperature = value;
        }

        public double SampleTemperature
        {
            get => Model.SampleTemperature;
            set => Model.SampleTemperature = value;
        }

        public double ValvesTemperature
        {
            get => Model.ValvesTemperature;
            set => Model.ValvesTemperature = value;
        }

        public double GCTransferLineTemperature
        {
            get => Model.GCTransferLineTemperature;
            set => Model.GCTransferLineTemperature = value;
        }

        /// <summary>
        /// Comes from the configuration, not the method, so it has no setter here.
        /// </summary>
        public bool IsCryofocuserEnabled => _Configuration.IsCryofocuserEnabled;

        /// <summary>
        /// The handler is detached from the old model before the swap, so a replaced model no
        /// longer raises changes through this view model; null is handled on both sides.
        /// </summary>
        protected override MethodModel Model
        {
            get => _Model;
            set
            {
                if (_Model != null)
                    _Model.PropertyChanged -= Model_PropertyChanged;

                _Model = value;

                if (_Model != null)
                    _Model.PropertyChanged += Model_PropertyChanged;
            }
        }

        private void Initialize()
        {
            // The backing field is set directly, bypassing the setter, and SubscribeToEvents
            // attaches the handler instead. Going through the setter as well would attach it
            // twice.
            _Model = new MethodModel();
            DefaultExtension = FileExtensions.METHOD_EXTENSION;
            DefaultSelectedExportFormat = FileExtensions.METHOD_EXTENSION;
            DefaultFolder = Paths.Current.Methods;
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            Model.PropertyChanged += Model_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            Model.PropertyChanged -= Model_PropertyChanged;
        }

        /// <summary>
        /// The name is re-raised even while a file loads so bindings refresh, but only edits made
        /// outside loading set RequireSave and clear FileSavedAt.
        /// </summary>
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            if (IsFileLoading)
                return;

            RequireSave = true;
            FileSavedAt = String.Empty;
        }

        protected override void SetModelDefaultValues()
        {
            // When no model exists, the model is created through the Model setter so the handler
            // is attached before defaults are applied.
            if (Model == null)
                Model = new MethodModel();

            Model.SetDefaultValues();
        }

        public MethodModel ShallowCloneOfUnderLyingModel() => Model.ShallowClone();

        /// <summary>
        /// The flag makes repeated calls detach the handler only once, while base.Dispose still
        /// runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
