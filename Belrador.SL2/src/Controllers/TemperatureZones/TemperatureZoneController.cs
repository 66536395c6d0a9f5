using System;
using System.Collections.Generic;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Prism.Events;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    /// <summary>
    /// Works out a zone's heater power once per new reading: a proportional term (full power at
    /// ProportionalBand degC below the setpoint, none at or above it) plus the offset the
    /// PowerController learns from the last TemperatureReadingsSize readings, capped at the zone's
    /// HeaterMax. The power is 0 while HeaterMax is 0, the setpoint is the default (0 or below)
    /// or the zone's safety is tripped. Each output frame takes one heater bit from the
    /// PWMLookUpTable for that power, so one 10-frame cycle (4 s at 400 ms) carries the power.
    /// </summary>
    internal class TemperatureZoneController : EventAggregatorBase, ITemperatureZoneController
    {
        #region Fields
        /// <summary>
        /// degC below the setpoint at which the proportional term reaches full power.
        /// </summary>
        internal const double ProportionalBand = 10;
        /// <summary>
        /// degC below the setpoint within which the zone no longer counts as heating.
        /// </summary>
        internal const double HeatingBand = 2;
        private readonly TemperatureZone _Zone;
        private readonly PowerController _PowerController;
        private readonly PWMLookUpTable _PWMLookUpTable = new PWMLookUpTable();
        private readonly Queue<double> _Readings = new Queue<double>();
        private int _HeaterPowerOffset;
        #endregion

        #region Constructor
        public TemperatureZoneController(IEventAggregator eventAggregator, TemperatureZone zone)
            : base(eventAggregator)
        {
            _Zone = zone;
            _PowerController = new PowerController(eventAggregator, this);
        }
        #endregion

        #region Properties
        internal ITemperatureZoneConfig HeaterConfig => _Zone;

        /// <summary>
        /// True at the default (off) setpoint: 0, or an idle setpoint below it such as -220.
        /// </summary>
        internal bool IsDefaultSetpointValue => Setpoint <= 0;

        internal double Value => _Zone.Value;

        internal double Setpoint => _Zone.Setpoint;

        /// <summary>
        /// How many recent readings the PowerController looks at (10 readings = 4 s).
        /// </summary>
        internal int TemperatureReadingsSize => 10;
        #endregion

        #region ITemperatureZoneController
        public void SetSetpoint(double setpoint)
        {
            // A new setpoint starts the learned offset afresh.
            if (_Zone.SetSetpoint(setpoint))
            {
                _PowerController.ClearOffset();
                _HeaterPowerOffset = 0;
            }
            UpdatePower();
        }

        public void SetHeaterMax(byte heaterMax)
        {
            _Zone.SetHeaterMax(heaterMax);
            UpdatePower();
        }

        public void TurnOffHeater(double setpoint)
        {
            SetHeaterMax(0);
            SetSetpoint(setpoint);
        }

        public bool IsHeating()
        {
            return _Zone.HeaterMax > 0 && !IsDefaultSetpointValue && Value < Setpoint - HeatingBand;
        }
        #endregion

        #region Internal Methods
        internal void SetHeaterPowerOffset(int offset)
        {
            _HeaterPowerOffset = offset;
        }

        /// <summary>
        /// Takes the zone's new reading into the PowerController and works out the power.
        /// </summary>
        internal void Update()
        {
            _Readings.Enqueue(Value);
            while (_Readings.Count > TemperatureReadingsSize)
                _Readings.Dequeue();
            _PowerController.Control(_Readings);
            UpdatePower();
        }

        internal bool GetNextPulse()
        {
            return _PWMLookUpTable.GetNextPulse(_Zone.HeaterPower);
        }
        #endregion

        #region Private Methods
        private void UpdatePower()
        {
            double power = 0;
            if (_Zone.HeaterMax > 0 && !IsDefaultSetpointValue && !_Zone.IsSafetyTripped)
            {
                // Setpoint double.MaxValue (ballistic heating) gives full power up to HeaterMax.
                var error = Math.Min(Setpoint - Value, ProportionalBand);
                power = Math.Max(error, 0) * byte.MaxValue / ProportionalBand + _HeaterPowerOffset;
                power = Math.Max(0, Math.Min(power, _Zone.HeaterMax));
            }
            _Zone.SetHeaterPower((byte)Math.Round(power));
        }
        #endregion
    }
}
