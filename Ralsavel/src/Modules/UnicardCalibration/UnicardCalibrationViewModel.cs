/*
 * Presents the instrument's temperature zones and P1 pressure sensor for calibration. On
 * construction it loads the stored calibration setpoints into the zones and sensors. Two
 * always-enabled commands then either apply those setpoints to the instrument or save its
 * calibration data. All zone and sensor state lives in the instrument passed in, so this view
 * model holds no copy of it.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Ralsavel.Models.Instruments;
using Ralsavel.Modules.Configuration;
using Prism.Events;

namespace Ralsavel.Modules.UnicardCalibration
{
    public class UnicardCalibrationViewModel : BelradorViewModelBase, I7032DTemperatureZones
    {
        private readonly Instrument _Instrument;

        /// <summary>
        /// The parameterless constructor does nothing further, so _Instrument and both commands
        /// stay null.
        /// </summary>
        public UnicardCalibrationViewModel()
        {
            if (IsDesignTime) { }
        }

        internal UnicardCalibrationViewModel(IEventAggregator eventAggregator, Instrument instrument, IConfigurationModel configuration)
            : base(eventAggregator)
        {
            // In design mode it returns before storing the instrument or reading the
            // configuration.
            if (IsDesignTime) return;

            _Instrument = instrument;

            // The flag is read once here; the get-only property keeps that value for the view
            // model's lifetime.
            IsCryofocuserEnabled = configuration.IsCryofocuserEnabled;

            Initialize();
        }

        public bool IsCryofocuserEnabled { get; }

        public BelradorCommand SaveUnicardCalibrationCommand { get; private set; }

        public BelradorCommand ApplyUnicardCalibrationCommand { get; private set; }

        /// <summary>
        /// These properties read through to the instrument on every access instead of caching the
        /// zone objects.
        /// </summary>
        public ITemperatureZone<double> RotaryValve => _Instrument.TemperatureZones.RotaryValve;

        public ITemperatureZone<double> TransferLine => _Instrument.TemperatureZones.TransferLine;

        public ITemperatureZone<double> Sample => _Instrument.TemperatureZones.Sample;

        public ITemperatureZone<double> Cryofocuser => _Instrument.TemperatureZones.Cryofocuser;

        public ICalibration<double> P1 => _Instrument.PressureSensors.P1;


        /// <summary>
        /// The commands are created first, then the stored setpoints are loaded from the
        /// instrument.
        /// </summary>
        private void Initialize()
        {
            ApplyUnicardCalibrationCommand = new BelradorCommand(ApplyUnicardCalibrationExecute, CanExecute);
            
            SaveUnicardCalibrationCommand = new BelradorCommand(SaveUnicardCalibrationExecute, CanExecute);

            LoadUnicardCalibration();
        }

        /// <summary>
        /// Both commands share this predicate, so neither is ever disabled.
        /// </summary>
        private bool CanExecute(object arg)
        {
            return true;
        }

        private void LoadUnicardCalibration()
        {
            // Temperature zones load before the pressure sensors; apply keeps the same order.
            _Instrument.TemperatureZones.LoadAllCalibrationSetpoints();
            _Instrument.PressureSensors.LoadAllCalibrationSetpoints();
        }

        private void ApplyUnicardCalibrationExecute(object obj)
        {
            _Instrument.TemperatureZones.ApplyAllCalibrationSetpoints();
            _Instrument.PressureSensors.ApplyAllCalibrationSetpoints();
        }

        /// <summary>
        /// Saving goes through the instrument as a whole and does not call apply first.
        /// </summary>
        private void SaveUnicardCalibrationExecute(object obj)
        {
            _Instrument.SaveCalibrationData();
        }
    }
}
