using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A view-side mirror of one calibrated channel, fed by the SLX events its view model
    /// subscribes to. It talks to no board: its Gain, Zero and DisplayName publish nothing, and
    /// applying the setpoints changes only the mirror.
    /// </summary>
    public class BindableCalibrationItem<TValue> : BindableBase, ICalibration<TValue>
    {
        private TValue _Value;
        private double _GainSetpoint;
        private double _ZeroSetpoint;

        public BindableCalibrationItem(IEventAggregator eventAggregator, string name)
        {
            Name = name;
            Gain = new ComponentBase<double, GainEvent, GainEventArgs>(null, 0, name, name);
            Zero = new ComponentBase<double, ZeroEvent, ZeroEventArgs>(null, 0, name, name);
            DisplayName = new ComponentBase<string, DisplayNameEvent, DisplayNameEventArgs>(null, 0, name, name);
        }

        public string Name { get; }

        public TValue Value
        {
            get { return _Value; }
            set { SetProperty(ref _Value, value); }
        }

        public IComponentSetValue<double> Gain { get; }

        public IComponentSetValue<double> Zero { get; }

        public IComponentSetValue<string> DisplayName { get; }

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
    }
}
