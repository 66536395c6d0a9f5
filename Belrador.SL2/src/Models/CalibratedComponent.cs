using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A board reading with gain and zero calibration: Value = reading x Gain + Zero, worked
    /// out again when the reading, Gain or Zero changes. Gain,
    /// Zero and DisplayName publish their own events under the component's name.
    /// </summary>
    public class CalibratedComponent<TEvent, TEventArgs> : BoardComponent<double, TEvent, TEventArgs>, ICalibration<double>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : ComponentEventArgs<double>, new()
    {
        private readonly ComponentBase<double, GainEvent, GainEventArgs> _Gain;
        private readonly ComponentBase<double, ZeroEvent, ZeroEventArgs> _Zero;
        private readonly ComponentBase<string, DisplayNameEvent, DisplayNameEventArgs> _DisplayName;
        private double _Reading;
        private double _GainSetpoint;
        private double _ZeroSetpoint;

        public CalibratedComponent(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
            _Gain = new ComponentBase<double, GainEvent, GainEventArgs>(eventAggregator, boardNumber, Name, PhysicalComponentName);
            _Zero = new ComponentBase<double, ZeroEvent, ZeroEventArgs>(eventAggregator, boardNumber, Name, PhysicalComponentName);
            _DisplayName = new ComponentBase<string, DisplayNameEvent, DisplayNameEventArgs>(eventAggregator, boardNumber, Name, PhysicalComponentName);
            _Gain.SetValue(definition.Gain);
            _Zero.SetValue(definition.Zero);
            _DisplayName.SetValue(definition.DisplayName ?? definition.Name);
            _Gain.PropertyChanged += (s, e) => Recalculate();
            _Zero.PropertyChanged += (s, e) => Recalculate();
        }

        public IComponentSetValue<double> Gain => _Gain;

        public IComponentSetValue<double> Zero => _Zero;

        public IComponentSetValue<string> DisplayName => _DisplayName;

        public double GainSetpoint
        {
            get { return _GainSetpoint; }
            set { SetProperty(ref _GainSetpoint, value); }
        }

        public double ZeroSetpoint
        {
            get { return _ZeroSetpoint; }
            set { SetProperty(ref _ZeroSetpoint, value); }
        }

        public void LoadCalibrationSetpoints()
        {
            GainSetpoint = Gain.Value;
            ZeroSetpoint = Zero.Value;
        }

        public void ApplyCalibrationSetpoints()
        {
            Gain.SetValue(GainSetpoint);
            Zero.SetValue(ZeroSetpoint);
        }

        /// <summary>
        /// Republishes the value and the calibration.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            _Gain.Refresh();
            _Zero.Refresh();
            _DisplayName.Refresh();
        }

        /// <summary>
        /// Takes a new uncalibrated reading from the board (degC for a zone, V for an analog input).
        /// </summary>
        internal virtual void SetReading(double reading)
        {
            _Reading = reading;
            Recalculate();
        }

        private void Recalculate()
        {
            SetValue(_Reading * Gain.Value + Zero.Value);
        }
    }
}
