/*
 * Diagnostics view model that switches two heated zones, the rotary valve and the transfer line,
 * on or off. Each toggle command reads its parameter as a Boolean and hands the chosen zone to
 * SetHeater. Turning a zone on sends a fixed setpoint followed by a fixed heater maximum, and
 * turning it off calls TurnOffHeater with zero. The commands and the setpoint are set only by the
 * internal constructor outside design time.
 */
using System;

using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D;
using Belrador.MVVM.Commands;
using Belrador.SL2.Interfaces;
using Ralsavel.Models.Instruments;

using Prism.Events;

namespace Ralsavel.Modules.Diagnostics
{
    public class DiagnosticsTemperatureZonesViewModel : DiagnosticsComponentViewModelBase
    {
        #region Data

        private readonly E7032DTemperatureZones _TemperatureZones;

        /// <summary>
        /// The heater maximum sent to the controller each time a zone is switched on.
        /// </summary>
        private const Byte HEATER_MAX = 127;

        /// <summary>
        /// The setpoint used for every zone that is switched on. It is assigned 100 in Initialize
        /// and not changed anywhere else in this class.
        /// </summary>
        private Double _Setpoint;

        #endregion Data

        #region Construction

        public DiagnosticsTemperatureZonesViewModel()
        {
            if (IsDesignTime) return;
        }

        internal DiagnosticsTemperatureZonesViewModel(IEventAggregator eventAggregator, Instrument instrument)
            : base(eventAggregator, instrument)
        {
            if (IsDesignTime) return;

            _TemperatureZones = instrument.TemperatureZones;

            Initialize();
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Exposes the zones through their interface so the view can bind to them.
        /// </summary>
        public I7032DTemperatureZones TemperatureZones => _TemperatureZones;

        public BelradorCommand RotaryValveToggleCommand { get; private set; }

        public BelradorCommand TransferLineToggleCommand { get; private set; }

        #endregion Properties

        #region Initialization

        private void Initialize()
        {
            RotaryValveToggleCommand = new BelradorCommand(RotaryValveToggleCommandExecute, CanExecute);
            TransferLineToggleCommand = new BelradorCommand(TransferLineToggleCommandExecute, CanExecute);

            _Setpoint = 100;
        }

        #endregion Initialization

        #region Command Handlers

        /// <summary>
        /// A null or non-Boolean parameter parses as false, so the rotary valve heater is turned
        /// off.
        /// </summary>
        private void RotaryValveToggleCommandExecute(Object arg)
        {
            Boolean turnHeaterOn = GetBoolParameter(arg);

            SetHeater(_TemperatureZones.RotaryValve, turnHeaterOn);
        }

        private void TransferLineToggleCommandExecute(Object arg)
        {
            Boolean turnHeaterOn = GetBoolParameter(arg);

            SetHeater(_TemperatureZones.TransferLine, turnHeaterOn);
        }

        #endregion Command Handlers

        #region Other Methods

        /// <summary>
        /// Turning on calls SetSetpoint(_Setpoint) and then SetHeaterMax(HEATER_MAX); with the
        /// values above that is 100 and then 127. Turning off sends only TurnOffHeater(0).
        /// </summary>
        private void SetHeater(ITemperatureZone<Double> heater, Boolean turnHeaterOn)
        {
            if (turnHeaterOn)
            {
                heater.Controller.SetSetpoint(_Setpoint);
                heater.Controller.SetHeaterMax(HEATER_MAX);
            }
            else heater.Controller.TurnOffHeater(0d);
        }

        #endregion Other Methods
    }
}
