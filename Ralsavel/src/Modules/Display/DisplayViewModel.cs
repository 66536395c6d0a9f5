using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Infrastructure.ViewModels;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Temperatures;
using Prism.Events;
using System;

namespace Ralsavel.Modules.Display
{
    /// <summary>
    /// View model that contains various properties and services to display the information of the instrument
    /// </summary>
    public class DisplayViewModel : BelradorViewModelBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Assigned only by the injected constructor; IsCryofocuserEnabled reads through to it on
        /// each access without raising change notification.
        /// </summary>
        readonly IConfigurationModel _Configuration;

        bool _Disposed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default constructor for instantiating design time
        /// </summary>
        public DisplayViewModel()
        {
            // At design time only TemperatureZones and Valves are created, so bindings to the
            // other child view models find null.
            InitializeForDesignTime();

            if (IsDesignTime)
            {
                return;
            }
        }

        /// <summary>
        /// Constructor for DisplayViewModel
        /// </summary>
        /// <param name="eventAggregator">Instance of EventAggregator to be used by this class</param>
        public DisplayViewModel(IEventAggregator eventAggregator, IConfigurationModel configuration) : base(eventAggregator)
        {
            if (IsDesignTime)
            {
                return;
            }

            _Configuration = configuration;

            Initialize();
        }

        #endregion Constructors

        /// <summary>
        /// Gets the value that represents if CryoFocusing is enabled
        /// </summary>
        public bool IsCryofocuserEnabled => _Configuration.IsCryofocuserEnabled;

        #region Properties

        /// <summary>
        /// Gets the viewmodel containing data from the GC inputs
        /// </summary>
        public GCInputsViewModel GCInputsViewModel { get; private set; }

        /// <summary>
        /// Gets the viewmodel containing the data pertaining to the temperature zones
        /// </summary>
        public TemperatureZonesViewModel TemperatureZones { get; private set; }

        /// <summary>
        /// Gets the viewmodel containing data pertaining to temperature safety constants
        /// </summary>
        public TemperaturesSafetyViewModel TemperaturesSafety { get; private set; }

        /// <summary>
        /// Gets the ViewModel containing detector valve data
        /// </summary>
        public ValvesViewModel Valves { get; private set; }

        /// <summary>
        /// Gets the viewmodel containing voltage sensor data
        /// </summary>
        public VoltageSensorsViewModel VoltageSensors { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the DisplayViewModel
        /// </summary>
        private void Initialize()
        {
            // Each child view model gets the aggregator so it can subscribe to its own instrument
            // events.
            GCInputsViewModel = new GCInputsViewModel(EventAggregator);
            TemperatureZones = new TemperatureZonesViewModel(EventAggregator);
            TemperaturesSafety = new TemperaturesSafetyViewModel(EventAggregator);
            Valves = new ValvesViewModel(EventAggregator);
            VoltageSensors = new VoltageSensorsViewModel(EventAggregator);
        }

        /// <summary>
        /// Initializes the DisplayViewModel at design time
        /// </summary>
        private void InitializeForDesignTime()
        {
            TemperatureZones = new TemperatureZonesViewModel();
            Valves = new ValvesViewModel();
        }

        #region IDisposable Members

        /// <summary>
        /// Perform application-defined tasks associated with freeing, releasing, 
        /// or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern: subclasses override Dispose(bool) and call the base.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of all external dependencies
        /// </summary>
        /// <param name="disposing">Indicates if disposable should be disposed</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guarded so that calls after the first do nothing.
            if (!_Disposed)
            {
                if (disposing)
                {
                    TemperatureZones?.Dispose();
                    Valves?.Dispose();
                }

                _Disposed = true;
            }
        }
        #endregion IDisposable Members

        #endregion Methods
    }
}
