/*
 * Diagnostics view model that starts and stops the GC through the instrument's GC controller,
 * using two commands that are enabled only while the instrument is communicating. The internal
 * constructor first captures the controller and then builds the commands. At design time, or
 * through the parameterless constructor, neither step runs, so both commands stay null.
 */
using System;

using Belrador.MVVM.Commands;
using Ralsavel.Models.Instruments;

using Prism.Events;

namespace Ralsavel.Modules.Diagnostics
{
    public class DiagnosticsGCController : DiagnosticsComponentViewModelBase
    {
        #region Construction

        public DiagnosticsGCController()
        {
            if (IsDesignTime) return;
        }

        internal DiagnosticsGCController(IEventAggregator eventAggregator, Instrument instrument)
            : base(eventAggregator, instrument)
        {
            if (IsDesignTime) return;

            _GCController = instrument.GCController;

            Initialize();
        }

        #endregion Construction

        #region Properties

        internal Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DGCController _GCController { get; }

        public BelradorCommand StartGCCommand { get; private set; }

        public BelradorCommand ClearGCCommand { get; private set; }

        #endregion Properties

        #region Initialization

        private void Initialize()
        {
            StartGCCommand = new BelradorCommand(StartGCCommandExecute, CanExecute);
            ClearGCCommand = new BelradorCommand(ClearGCCommandExecute, CanExecute);
        }

        #endregion Initialization

        #region Command Handlers

        /// <summary>
        /// The command parameter is ignored; each execution calls StartGC.
        /// </summary>
        private void StartGCCommandExecute(Object arg)
        {
            _GCController.StartGC();
        }

        /// <summary>
        /// The Clear command is wired to StopGC on the controller.
        /// </summary>
        private void ClearGCCommandExecute(Object arg)
        {
            _GCController.StopGC();
        }

        #endregion Command Handlers
    }
}
