/*
 * Lets the user edit temperature settings and load or save them as files in the configuration
 * folder, exposing each value as a pass-through to a TemperaturesModel. A TemperaturesPub
 * broadcasts that model on the event aggregator, and replacing Model moves publishing from the old
 * instance to the new one. Changes reported by the publisher mark the file as needing a save and
 * are re-raised under the same name. A loaded file triggers validation and a full republish.
 */
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Directories;
using Prism.Events;
using System.ComponentModel;


namespace Ralsavel.Modules.Temperatures
{
    public class TemperaturesViewModel : IOViewModelBase<TemperaturesModel>, IFileViewModel<TemperaturesModel>, ITemperaturesModel
    {
        #region Constructors & Destructor


        /// <summary>
        /// Skips Initialize, so this constructor sets up no model, publisher or event handlers.
        /// </summary>
        public TemperaturesViewModel() : base()

        {
            if (this.IsDesignTime)
            { //optional code for a design mode or empty constructor
              //if this.IsDesignTime

                return;
            }
        }

        /// <summary>
        /// In design time this returns before storing the aggregator, which leaves the view model
        /// without a model or a publisher.
        /// </summary>
        internal TemperaturesViewModel(IEventAggregator eventAggregator) : base()
        {
            if (this.IsDesignTime)
            { //optional code for a design mode or empty constructor
              //if this.IsDesignTime

                return;
            }

            this._EventAggregator = eventAggregator;

            Initialize();
        }

        #endregion

        #region Properties

        //Note that these pass-thru properties mean that only the Model
        //is primary, limiting subtle bugs that could result from caching
        //here without an event publisher

        public double BakeOutTimeOut
        {
            get { return Model.BakeOutTimeOut; }
            set { Model.BakeOutTimeOut = value; }
        }



        public double IdleMiniCanHeater
        {
            get { return Model.IdleMiniCanHeater; }
            set { Model.IdleMiniCanHeater = value; }
        }
        public double BakeOutRotaryValvePlate
        {
            get { return Model.BakeOutRotaryValvePlate; }
            set { Model.BakeOutRotaryValvePlate = value; }
        }

        public double IdleRotaryValvePlate
        {
            get { return Model.IdleRotaryValvePlate; }
            set { Model.IdleRotaryValvePlate = value; }
        }

        public double BakeOutTransferLine
        {
            get { return Model.BakeOutTransferLine; }
            set { Model.BakeOutTransferLine = value; }
        }

        public double IdleTransferLine
        {
            get { return Model.IdleTransferLine; }
            set { Model.IdleTransferLine = value; }
        }

        #endregion



        #region Fields

        private readonly IEventAggregator _EventAggregator;

        private TemperaturesModel _Model;

        private TemperaturesPub _Publisher;

        #endregion

        #region Methods

        private void Initialize()
        {
            this.DefaultExtension = FileExtensions.TEMPERATURES_EXTENSION;
            this.DefaultSelectedExportFormat = FileExtensions.TEMPERATURES_EXTENSION;
            this.DefaultFolder = Paths.Current.Configuration;

            // This assigns the field rather than going through Model, because _Publisher is still
            // null here and the setter would not publish; the next lines create the publisher and
            // start it on this model.
            this._Model = new TemperaturesModel();

            // The publisher is created after the model and starts publishing it at once.
            _Publisher = new TemperaturesPub(this._EventAggregator);
            _Publisher.StartPublishing(this._Model);

            // This must come after the publisher is created, since the PropertyChanged handler is
            // attached only when _Publisher is not null.
            SubscribeToEvents();
        }
        private void SubscribeToEvents()
        {
            if (_Publisher != null)
                _Publisher.PropertyChanged += Publisher_PropertyChanged;


            this.ErrorsChanged += TemperaturesViewModel_ErrorsChanged;

            this.FileLoaded += TemperaturesViewModel_FileLoaded;
        }

        private void UnsubscribeFromEvents()
        {
            if (_Publisher != null)
                _Publisher.PropertyChanged -= Publisher_PropertyChanged;

            this.ErrorsChanged -= TemperaturesViewModel_ErrorsChanged;

            this.FileLoaded -= TemperaturesViewModel_FileLoaded;
        }

        /// <summary>
        /// Re-raises PropertyChanged for the property whose errors changed, so bindings on that
        /// property refresh.
        /// </summary>
        private void TemperaturesViewModel_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            this.RaisePropertyChanged(e.PropertyName);
        }

        private void TemperaturesViewModel_FileLoaded(object sender, string fileName)
        {
            // A null, empty or whitespace file name means nothing was loaded, so neither
            // validation nor a republish takes place.
            if (string.IsNullOrWhiteSpace(fileName))
                return;

            this.ValidateProperties();

            if (_Publisher != null)
                _Publisher.RepublishAll();

        }

        private void Publisher_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change the publisher reports marks the work as unsaved and clears the saved-at
            // text.
            this.RequireSave = true;
            this.FileSavedAt = string.Empty;

            // The view model's properties share the model's names, so re-raising e.PropertyName
            // updates the matching pass-through binding.
            this.RaisePropertyChanged(e.PropertyName);
        }

        public TemperaturesModel ShallowCloneOfUnderLyingModel()
        {
            return this.Model.ShallowClone();
        }

        /// <summary>
        /// If no model exists, this creates one through the Model setter, which also starts
        /// publishing it, and then resets that model's values to their defaults.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null)
                Model = new TemperaturesModel();

            this.Model.SetDefaultValues();
        }

        protected override TemperaturesModel Model
        {
            get { return _Model; }
            // Stopping before the swap keeps the publisher from staying attached to the old model;
            // before Initialize creates the publisher, only the field is set.
            set
            {
                if (_Publisher != null)
                    _Publisher.StopPublishing();  //kills all observers of the old model

                _Model = value;

                if (_Publisher != null)
                    _Publisher.StartPublishing(value);  //Rebind a new model
            }
        }

        #endregion

        #region Disposable Support

        /// <summary>
        /// A protected implementation of Dispose pattern.         
        /// </summary>
        bool _Disposed = false;
        /// <summary>
        /// The _Disposed flag makes unsubscribing and disposing the publisher happen only once even
        /// if Dispose is called again, while the base implementation runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Free any other managed objects here.
                    UnsubscribeFromEvents();

                    this._Publisher?.Dispose();
                }

                _Disposed = true;
            }

            // Call base class implementation.
            base.Dispose(disposing);
        }
        #endregion
    }
}
