/*
 * Diagnostics view model that opens and closes five valves on the instrument's valve model, one
 * command per valve. Each command parses its parameter as a Boolean and assigns it directly to the
 * matching valve property, with no other state kept. All five commands share the base CanExecute,
 * so they are available only while the instrument communicates. The valve model is captured and
 * the commands are built only by the internal constructor outside design time.
 */
using System;

using Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D;
using Belrador.MVVM.Commands;
using Ralsavel.Models.Instruments;

using Prism.Events;

namespace Ralsavel.Modules.Diagnostics
{
    public class DiagnosticsValvesViewModel : DiagnosticsComponentViewModelBase
    {
        #region Data

        private readonly E7032DValves _Valves;

        #endregion Data

        #region Construction

        public DiagnosticsValvesViewModel()
        {
            if (IsDesignTime) return;
        }

        internal DiagnosticsValvesViewModel(IEventAggregator eventAggregator, Instrument instrument)
            : base(eventAggregator, instrument)
        {
            if (IsDesignTime) return;

            _Valves = instrument.Valves;

            Initialize();
        }

        #endregion Construction

        #region Properties

        public BelradorCommand ThreeWayValveToggleCommand { get; private set; }

        public BelradorCommand CryoValveToggleCommand { get; private set; }

        public BelradorCommand PressurizeValveToggleCommand { get; private set; }

        public BelradorCommand InjectGasValveToggleCommand { get; private set; }

        public BelradorCommand BackFlushControlValveToggleCommand { get; private set; }

        #endregion Properties

        #region Initialization

        private void Initialize()
        {
            // All five commands share the base CanExecute, so they enable and disable together as
            // the instrument's communication state changes.
            ThreeWayValveToggleCommand = new BelradorCommand(ThreeWayValveToggleCommandExecute, CanExecute);
            CryoValveToggleCommand = new BelradorCommand(CryoValveToggleCommandExecute, CanExecute);
            PressurizeValveToggleCommand = new BelradorCommand(PressurizeValveToggleCommandExecute, CanExecute);
            InjectGasValveToggleCommand = new BelradorCommand(InjectGasValveToggleCommandExecute, CanExecute);
            BackFlushControlValveToggleCommand = new BelradorCommand(BackFlushControlValveToggleCommandExecute, CanExecute);
        }

        #endregion Initialization

        #region Command Handlers

        /// <summary>
        /// Each handler below assigns the parsed parameter directly. A null or unparseable
        /// parameter writes false, for example "True" gives true and "open" gives false.
        /// </summary>
        private void ThreeWayValveToggleCommandExecute(Object arg)
        {
            _Valves.ThreeWayValve = GetBoolParameter(arg);
        }

        private void CryoValveToggleCommandExecute(Object arg)
        {
            _Valves.CryoValve = GetBoolParameter(arg);
        }

        private void PressurizeValveToggleCommandExecute(Object arg)
        {
            _Valves.PressurizeValve = GetBoolParameter(arg);
        }

        private void InjectGasValveToggleCommandExecute(Object arg)
        {
            _Valves.InjectGasValve = GetBoolParameter(arg);
        }

        private void BackFlushControlValveToggleCommandExecute(Object arg)
        {
            _Valves.BackFlushControlValve = GetBoolParameter(arg);
        }

        #endregion Command Handlers
    }
}
