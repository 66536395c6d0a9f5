/*
 * Adjusts a temperature zone's heater power offset from a queue of recent readings. Control caches
 * the readings' max, min and spread in fields, and the private checks compare these with the
 * controller's Setpoint and Value to pick a step. UpdateOffset adds that step to a running total,
 * sends the total to the controller, and then blocks further steps for TemperatureReadingsSize
 * calls.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    internal class PowerController : EventAggregatorBase
    {
        #region Fields
        /// <summary>
        /// Calls left before another step is allowed. UpdateOffset sets it, and each Control call
        /// lowers it by one.
        /// </summary>
        private int _CountDown;
        private readonly TemperatureZoneController _Controller;
        private bool _IsHeaterCooling;
        private bool _IsHeaterOn;
        private double _OscillationRange;
        /// <summary>
        /// Running total of all steps. ClearOffset zeroes it but does not send the new value to the
        /// controller.
        /// </summary>
        private int _Offset;
        private double _TemperatureReadingsMax;
        private double _TemperatureReadingsMin;
        #endregion

        #region Constructor
        public PowerController(IEventAggregator eventAggregator, TemperatureZoneController controller)
            : base(eventAggregator)
        {
            _Controller = controller;
        }
        #endregion

        #region Public Methods
        internal void ClearOffset()
        {
            _Offset = 0;
        }

        /// <summary>
        /// readings must not be empty, because Max and Min throw on an empty queue. The branches
        /// are tried in order, so oscillation is checked before the all-above and all-below tests.
        /// </summary>
        internal void Control(Queue<double> readings)
        {
            if (!_Controller.HeaterConfig.IsControllerEnabled) return;
            _IsHeaterOn = GetIsHeaterOn(readings);
            _IsHeaterCooling = GetIsHeaterCooling(readings);
            _TemperatureReadingsMax = readings.Max();
            _TemperatureReadingsMin = readings.Min();
            _OscillationRange = GetOscillationRange();

            // Example: with TemperatureReadingsSize 10, a step sets the count to 10. The next ten
            // calls bring it down to 0, so the tenth call is the first that can step again.
            if (_CountDown > 0) _CountDown--;

            if (_Controller.IsDefaultSetpointValue) return;
            if (_IsHeaterOn) return;
            if (_IsHeaterCooling) return;
            // if out of control and oscillation is large, make a bigger correction to the control
            if (GetIsOscillating() && _OscillationRange >= 10)
            {
                UpdateOffset(-2);
            }
            else if (GetIsOscillating() && _OscillationRange >= 5)
            {
                UpdateOffset(-1);
            }
            else if (GetIsOscillating() && _OscillationRange < 5)
            {
                return;
            }
            else if (AllReadingsAboveSetpoint())
            {
                UpdateOffset(-1);
            }
            else if (AllReadingsBelowSetpoint())
            {
                UpdateOffset(1);
            }
            else if (_Controller.Value > _Controller.Setpoint && _OscillationRange > 15)
            {
                Debug.WriteLine("Wild Oscillation > 15");
                UpdateOffset(-5);
            }
        }

        private bool AllReadingsAboveSetpoint()
        {
            return _TemperatureReadingsMin >= (_Controller.Setpoint + 2);
        }

        private bool AllReadingsBelowSetpoint()
        {
            return _TemperatureReadingsMax <= (_Controller.Setpoint - 2);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// True when at least 75% of readings are above Setpoint + 10. For example, with Setpoint
        /// 100, three of four readings above 110 gives exactly 0.75.
        /// </summary>
        private bool GetIsHeaterCooling(Queue<double> readings)
        {
            var count = 0;
            foreach (var reading in readings)
                if (reading > _Controller.Setpoint + 10) count++;
            return (double)count / readings.Count() >= .75;
        }

        private bool GetIsHeaterOn(Queue<double> readings)
        {
            var count = 0;
            foreach (var reading in readings)
                if (reading < _Controller.Setpoint - 10) count++;
            return (double)count / readings.Count() >= .75;
        }

        private bool GetIsOscillating()
        {
            if (_Controller.Value > _Controller.Setpoint - 10)
                if (_TemperatureReadingsMax > _Controller.Setpoint &&
                    _TemperatureReadingsMin <= _Controller.Setpoint) return true;
            return false;
        }

        private double GetOscillationRange()
        {
            return _TemperatureReadingsMax - _TemperatureReadingsMin;
        }
        private void UpdateOffset(int offset)
        {
            // A nonzero countdown discards the step rather than deferring it.
            if (_CountDown != 0) return;
            _CountDown = _Controller.TemperatureReadingsSize;
            _Offset += offset;
            _Controller.SetHeaterPowerOffset(_Offset);
        }
        #endregion
    }
}
