using Belrador.SL2.Interfaces;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A view-side mirror of one temperature zone, fed by the zone events its view model
    /// subscribes to. It drives no heater, so its Controller is null.
    /// </summary>
    public class TemperatureZoneItem : BindableCalibrationItem<double>, ITemperatureZone<double>
    {
        private double _Setpoint;
        private byte _HeaterMax;
        private byte _HeaterPower;
        private bool _IsSafetyTripped;
        private string _SetpointAlias;
        private bool _IsSetpointAliasEnabled;

        /// <summary>
        /// The view models pass 1 for the last argument, the number of decimals shown.
        /// </summary>
        public TemperatureZoneItem(IEventAggregator eventAggregator, string name, int resolution)
            : base(eventAggregator, name)
        {
        }

        public ITemperatureZoneController Controller => null;

        public double Setpoint
        {
            get { return _Setpoint; }
            set { SetProperty(ref _Setpoint, value); }
        }

        public byte HeaterMax
        {
            get { return _HeaterMax; }
            set { SetProperty(ref _HeaterMax, value); }
        }

        public byte HeaterPower
        {
            get { return _HeaterPower; }
            set { SetProperty(ref _HeaterPower, value); }
        }

        public bool IsSafetyTripped
        {
            get { return _IsSafetyTripped; }
            set { SetProperty(ref _IsSafetyTripped, value); }
        }

        public string SetpointAlias
        {
            get { return _SetpointAlias; }
            set { SetProperty(ref _SetpointAlias, value); }
        }

        public bool IsSetpointAliasEnabled
        {
            get { return _IsSetpointAliasEnabled; }
            set { SetProperty(ref _IsSetpointAliasEnabled, value); }
        }
    }
}
