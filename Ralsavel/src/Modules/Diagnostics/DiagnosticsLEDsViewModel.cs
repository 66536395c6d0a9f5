/*
 * Diagnostics view model that drives two status LEDs, sequence running and pressurizing canister,
 * on the instrument's LED model. Each command reads its parameter as a Boolean and writes it
 * straight to the matching LED property. The internal constructor captures the LED model before
 * building the commands. Both commands are enabled only while the instrument communicates, and
 * both stay null at design time.
 */
using System;

using Belrador.MVVM.Commands;
using Ralsavel.Models.Instruments;

using Prism.Events;

namespace Ralsavel.Modules.Diagnostics
{
    public class DiagnosticsLEDsViewModel : DiagnosticsComponentViewModelBase
    {
        #region Construction

        public DiagnosticsLEDsViewModel()
        {
            if (IsDesignTime) return;
        }

        internal DiagnosticsLEDsViewModel(IEventAggregator eventAggregator, Instrument instrument)
            : base(eventAggregator, instrument)
        {
            if (IsDesignTime) return;

            _LEDs = instrument.LEDs;

            Initialize();
        }

        #endregion Construction

        #region Properties

        internal Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DLEDs _LEDs { get; }

        public BelradorCommand IsSequenceRunningToggleCommand { get; private set; }

        public BelradorCommand IsPressurizingCanisterToggleCommand { get; private set; }

        #endregion Properties

        #region Initialization

        private void Initialize()
        {
            IsSequenceRunningToggleCommand = new BelradorCommand(IsSequenceRunningToggleCommandExecute, CanExecute);
            IsPressurizingCanisterToggleCommand = new BelradorCommand(IsPressurizingCanisterToggleCommandExecute, CanExecute);
        }

        #endregion Initialization

        #region Command Handlers

        /// <summary>
        /// The parameter goes through GetBoolParameter, so a null or unparseable parameter turns
        /// the LED off. For example, "True" sets IsSequenceRunning to true, while null or "yes"
        /// sets it to false.
        /// </summary>
        private void IsSequenceRunningToggleCommandExecute(Object arg)
        {
            Boolean isSequenceRunning = GetBoolParameter(arg);
            _LEDs.IsSequenceRunning = isSequenceRunning;
        }

        /// <summary>
        /// Same parsing rule as the sequence-running handler, applied to the pressurizing-canister
        /// LED.
        /// </summary>
        private void IsPressurizingCanisterToggleCommandExecute(Object arg)
        {
            Boolean isPressurizingCanister = GetBoolParameter(arg);
            _LEDs.IsPressurizingCanister = isPressurizingCanister;
        }

        #endregion Command Handlers
    }
}
