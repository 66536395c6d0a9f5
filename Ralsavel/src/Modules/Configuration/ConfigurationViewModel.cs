/*
 * View model for editing and saving the configuration, whose properties read and write the current
 * ConfigurationModel. ConfigurationPub publishes that model's changes on the event aggregator. Its
 * PropertyChanged events come back here to validate the property, mark the file as needing save
 * and re-raise the change for the view. Replacing the model through the Model setter stops
 * publishing the old instance and starts on the new one. The design-time constructor creates only
 * a bare model, with no publisher and no subscriptions.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Belrador.Common.Enums;
using Belrador.IMS.Valves;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Directories;
using Prism.Events;

namespace Ralsavel.Modules.Configuration
{
    public class ConfigurationViewModel : IOViewModelBase<ConfigurationModel>, IFileViewModel<ConfigurationModel>, IConfigurationModel
    {
        private readonly IEventAggregator _EventAggregator;
        private ConfigurationModel _Model;
        private ConfigurationPub _Publisher;

        public ConfigurationViewModel()
        {
            InitializeForDesignTime();

            if (IsDesignTime)
                return;
        }

        internal ConfigurationViewModel(IEventAggregator eventAggregator)
        {
            // At design time all setup is skipped, leaving the model, publisher and aggregator
            // unset.
            if (IsDesignTime)
                return;

            _EventAggregator = eventAggregator;

            Initialize();
        }

        public double AllowedOffset
        {
            get => Model.AllowedOffset;
            set => Model.AllowedOffset = value;
        }

        public double BackflushFlushTimePerPosition
        {
            get => _Model.BackflushFlushTimePerPosition;
            set => Model.BackflushFlushTimePerPosition = value;
        }

        /// <summary>
        /// The Range bounds sit on this view model property only, so ConfigurationModel itself
        /// accepts and stores out-of-range values.
        /// </summary>
        [Range(ValidationConstants.FLUSH_TIME_MIN, ValidationConstants.FLUSH_TIME_MAX)]
        public double FlushTime
        {
            get => Model.FlushTime;
            set => Model.FlushTime = value;
        }

        public double GCFlowRateAtGCReady
        {
            get => Model.GCFlowRateAtGCReady;
            set => Model.GCFlowRateAtGCReady = value;
        }

        public GCType GCType
        {
            get => Model.GCType;
            set => Model.GCType = value;
        }

        public double GCWaitTimeOut
        {
            get => Model.GCWaitTimeOut;
            set => Model.GCWaitTimeOut = value;
        }

        public bool HasTedlarBag
        {
            get => Model.HasTedlarBag;
            set => Model.HasTedlarBag = value;
        }

        public bool IsCryofocuserEnabled
        {
            get => Model.IsCryofocuserEnabled;
            set => Model.IsCryofocuserEnabled = value;
        }

        [Range(ValidationConstants.MAX_PRESSURE_MIN, ValidationConstants.MAX_PRESSURE_MAX)]
        public double MaximumPressure
        {
            get => Model.MaximumPressure;
            set => Model.MaximumPressure = value;
        }

        public ValveControllerType TwoWayValveType
        {
            get => Model.TwoWayValveType;
            set => Model.TwoWayValveType = value;
        }

        /// <summary>
        /// Publishing stops on the old model before the swap and starts on the new one, so only the
        /// current instance's changes reach the view. The null checks let this run before
        /// Initialize has created the publisher.
        /// </summary>
        protected override ConfigurationModel Model
        {
            get => _Model;
            set
            {
                _Publisher?.StopPublishing();
                _Model = value;
                _Publisher?.StartPublishing(value);
            }
        }

        /// <summary>
        /// Republishes every property. It needs the publisher from the aggregator constructor,
        /// which the design-time path never creates.
        /// </summary>
        public void Refresh() => _Publisher.RepublishAll();

        /// <summary>
        /// Returns a member-wise copy, so a process reading it is not affected by later edits made
        /// through this view model.
        /// </summary>
        public ConfigurationModel ShallowCloneOfUnderLyingModel() => Model.ShallowClone();

        /// <summary>
        /// When no model exists, the model is created through the Model setter so the publisher is
        /// attached to it before the values are reset.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null)
                Model = new ConfigurationModel();

            Model.SetDefaultValues();
        }

        #region private methods

        /// <summary>
        /// Runs for each change the publisher rebroadcasts. It validates that property, flags an
        /// unsaved edit, clears the saved-at text, and re-raises the name so bindings on this view
        /// model refresh.
        /// </summary>
        private void Publisher_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ValidateProperty(e.PropertyName);
            RequireSave = true;
            FileSavedAt = string.Empty;
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Re-raises the property name when its validation errors change, so the view re-reads both
        /// the value and its error state.
        /// </summary>
        private void ConfigurationViewModel_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        private void Initialize()
        {
            DefaultExtension = FileExtensions.CONFIGURATION_EXTENSION;
            DefaultSelectedExportFormat = FileExtensions.CONFIGURATION_EXTENSION;
            DefaultFolder = Paths.Current.Configuration;
            // The backing field is set before the publisher exists, so the model is published here.
            _Model = new ConfigurationModel();
            _Publisher = new ConfigurationPub(_EventAggregator);
            _Publisher.StartPublishing(_Model);
            SubscribeToEvents();
        }

        private void InitializeForDesignTime()
        {
            _Model = new ConfigurationModel();
        }

        private void SubscribeToEvents()
        {
            // The publisher check lets this run when no publisher exists, while ErrorsChanged is
            // always attached.
            if (_Publisher != null)
                _Publisher.PropertyChanged += Publisher_PropertyChanged;
            ErrorsChanged += ConfigurationViewModel_ErrorsChanged;
        }

        private void UnsubscribeFromEvents()
        {
            if (_Publisher != null)
                _Publisher.PropertyChanged -= Publisher_PropertyChanged;
            ErrorsChanged -= ConfigurationViewModel_ErrorsChanged;
        }

        #endregion private methods
    }
}
