using Belrador.SL2.Controllers.TemperatureZones;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A heated zone: its thermocouple reading (degC x Gain + Zero) is Value; Controller sets
    /// the setpoint and heater maximum and works out the heater power. While safety is enabled a
    /// reading above SafetyLimit trips the zone (SafetyEvent) and holds its heater off; the trip
    /// stays latched until the software is restarted. Setpoint, HeaterMax, HeaterPower, IsSafetyTripped
    /// and the setpoint alias publish their own events under the zone's name.
    /// <para>As a "virtual valve" (ITemperatureZone&lt;bool&gt;) the zone reads true while its
    /// setpoint is double.MaxValue, i.e. while it is heated at full power.</para>
    /// </summary>
    public class TemperatureZone : CalibratedComponent<ThermoCoupleEvent, ThermoCoupleEventArgs>, ITemperatureZone<double>, ITemperatureZone<bool>, ITemperatureZoneConfig
    {
        private readonly ComponentBase<double, HeaterEvent, HeaterEventArgs> _Setpoint;
        private readonly ComponentBase<byte, HeaterMaxEvent, HeaterMaxEventArgs> _HeaterMax;
        private readonly ComponentBase<byte, HeaterPowerEvent, HeaterPowerEventArgs> _HeaterPower;
        private readonly ComponentBase<bool, SafetyEvent, SafetyEventArgs> _IsSafetyTripped;
        private readonly ComponentBase<string, SetpointAliasEvent, SetpointAliasEventArgs> _SetpointAlias;
        private readonly ComponentBase<bool, SetpointAliasEnabledEvent, SetpointAliasEnabledEventArgs> _IsSetpointAliasEnabled;
        private readonly TemperatureZoneController _Controller;

        public TemperatureZone(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
            SafetyLimit = definition.SafetyLimit;
            _Setpoint = Create<double, HeaterEvent, HeaterEventArgs>(eventAggregator, nameof(Setpoint));
            _HeaterMax = Create<byte, HeaterMaxEvent, HeaterMaxEventArgs>(eventAggregator, nameof(HeaterMax));
            _HeaterPower = Create<byte, HeaterPowerEvent, HeaterPowerEventArgs>(eventAggregator, nameof(HeaterPower));
            _IsSafetyTripped = Create<bool, SafetyEvent, SafetyEventArgs>(eventAggregator, nameof(IsSafetyTripped));
            _SetpointAlias = Create<string, SetpointAliasEvent, SetpointAliasEventArgs>(eventAggregator, nameof(SetpointAlias));
            _IsSetpointAliasEnabled = Create<bool, SetpointAliasEnabledEvent, SetpointAliasEnabledEventArgs>(eventAggregator, nameof(IsSetpointAliasEnabled));
            _Controller = new TemperatureZoneController(eventAggregator, this);
        }

        public ITemperatureZoneController Controller => _Controller;

        public double Setpoint => _Setpoint.Value;

        public byte HeaterMax => _HeaterMax.Value;

        public byte HeaterPower => _HeaterPower.Value;

        public bool IsSafetyTripped => _IsSafetyTripped.Value;

        public string SetpointAlias => _SetpointAlias.Value;

        public bool IsSetpointAliasEnabled => _IsSetpointAliasEnabled.Value;

        public bool IsSafetyEnabled { get; set; } = true;

        public bool IsControllerEnabled { get; set; } = true;

        /// <summary>
        /// The reading (degC) above which the zone trips, from the board file.
        /// </summary>
        public double SafetyLimit { get; set; }

        bool IComponentValue<bool>.Value => Setpoint == double.MaxValue;

        bool ITemperatureZoneReadOnly<bool>.Setpoint => Setpoint == double.MaxValue;

        /// <summary>
        /// Republishes the reading, calibration, setpoint, heater and safety states.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            _Setpoint.Refresh();
            _HeaterMax.Refresh();
            _HeaterPower.Refresh();
            _IsSafetyTripped.Refresh();
            _SetpointAlias.Refresh();
            _IsSetpointAliasEnabled.Refresh();
        }

        /// <summary>
        /// Takes the board's reading (degC), checks the safety limit and lets the controller
        /// work out the heater power.
        /// </summary>
        internal override void SetReading(double reading)
        {
            base.SetReading(reading);
            _IsSafetyTripped.SetValue(IsSafetyTripped || (IsSafetyEnabled && Value > SafetyLimit));
            _Controller.Update();
        }

        /// <summary>
        /// The heater bit of the next output frame.
        /// </summary>
        internal bool GetNextHeaterPulse()
        {
            return _Controller.GetNextPulse();
        }

        internal bool SetSetpoint(double value) => _Setpoint.SetValue(value);

        internal bool SetHeaterMax(byte value) => _HeaterMax.SetValue(value);

        internal void SetHeaterPower(byte value) => _HeaterPower.SetValue(value);

        private ComponentBase<T, TEvent, TEventArgs> Create<T, TEvent, TEventArgs>(IEventAggregator eventAggregator, string propertyName)
            where TEvent : PubSubEvent<TEventArgs>, new()
            where TEventArgs : SLX.Events.Base.ComponentEventArgs<T>, new()
        {
            // Each part raises PropertyChanged on the zone under the zone's own property name.
            var component = new ComponentBase<T, TEvent, TEventArgs>(eventAggregator, BoardNumber, Name, PhysicalComponentName);
            component.PropertyChanged += (s, e) => RaisePropertyChanged(propertyName);
            return component;
        }
    }
}
