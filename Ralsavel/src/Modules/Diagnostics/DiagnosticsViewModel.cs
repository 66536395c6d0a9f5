/*
 * Holds the five diagnostics child view models (GC controller, LEDs, temperature zones, valves,
 * position) under one left-nav toggle view model. The public constructor fills every child with
 * its parameterless instance for design-time use. The internal constructor stores the instrument,
 * then builds each child from the shared event aggregator and that instrument. Disposal passes
 * down to the GC controller, LED, temperature-zone and valve children once, then defers to the
 * base class.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Ralsavel.Models.Instruments;
using Prism.Events;

namespace Ralsavel.Modules.Diagnostics
{
    public class DiagnosticsViewModel : LeftNavViewToggleViewModelBase
    {
        #region Construction

        /// <summary>
        /// Children are created before the design-time check, so the properties are non-null at
        /// design time and at runtime alike.
        /// </summary>
        public DiagnosticsViewModel() 
        {
            InitializeForDesignTime();

            if (IsDesignTime) return;
        }

        /// <summary>
        /// _Instrument must be assigned before Initialize runs, because Initialize passes it to
        /// every child constructor.
        /// </summary>
        internal DiagnosticsViewModel(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator) 
        {
            if (IsDesignTime) return;

            _Instrument = instrument;

            Initialize();
        }

        #endregion

        #region Public Properties

        public DiagnosticsGCController GCController { get; private set; }

        public DiagnosticsLEDsViewModel LEDs { get; private set; }

        public DiagnosticsTemperatureZonesViewModel TemperatureZones { get; private set; }

        public DiagnosticsValvesViewModel Valves { get; private set; }

        public PositionDiagnosticsViewModel Position { get; private set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Every child shares this view model's EventAggregator, so they all see the same published
        /// events.
        /// </summary>
        private void Initialize()
        {
            GCController    = new DiagnosticsGCController(EventAggregator, _Instrument);
            LEDs            = new DiagnosticsLEDsViewModel(EventAggregator, _Instrument);
            TemperatureZones = new DiagnosticsTemperatureZonesViewModel(EventAggregator, _Instrument);
            Valves          = new DiagnosticsValvesViewModel(EventAggregator, _Instrument);
            Position        = new PositionDiagnosticsViewModel(EventAggregator, _Instrument);
        }

        private void InitializeForDesignTime()
        {
            GCController    = new DiagnosticsGCController();
            LEDs            = new DiagnosticsLEDsViewModel();
            TemperatureZones = new DiagnosticsTemperatureZonesViewModel();
            Valves          = new DiagnosticsValvesViewModel();
            Position        = new PositionDiagnosticsViewModel();
        }

        #endregion

        #region Private Fields

        private readonly Instrument _Instrument;
        private const byte HEATER_MAX = 127;
        private bool _Disposed;

        #endregion

        /// <summary>
        /// _Disposed makes later calls skip the child disposal. base.Dispose still runs on every
        /// call, so the base class must tolerate repeated calls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    GCController?.Dispose();
                    LEDs?.Dispose();
                    TemperatureZones?.Dispose();
                    Valves?.Dispose();
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
