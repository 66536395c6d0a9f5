/*
 * Backs the two-way valve calibration view. It owns a TwoWayValveCalibrationProcess and exposes it
 * both as ProcessCommands and as UserParameters. It also adds a manual-set command that is enabled
 * exactly when the process start command can run, with CanExecuteChanged forwarded. Executing it
 * saves the user values to the calibration view model and its default file, then starts the
 * process with "MANUAL SET", which applies those values to the instrument without calibrating.
 */
using Belrador.Common.Modules.Process.Commands;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Models;
using Prism.Events;
using System;
using System.Threading.Tasks;

namespace Ralsavel.Modules.TwoWayValveCalibration
{
    public sealed class TwoWayValveCalibrationViewModel : BelradorViewModelBase
    {

        private readonly TwoWayValveCalibrationProcess _TwoWayValveCalibrationProcess;

        public BelradorCommand ManualSetCommand { get; }

        internal TwoWayValveCalibrationViewModel(IEventAggregator eventAggregator, Core core)
        {
            RotaryValveCalibrationViewModel = core.RotaryValveCalibrationViewModel;
            _TwoWayValveCalibrationProcess = new TwoWayValveCalibrationProcess(eventAggregator, core);
            // The forwarding handler is attached only if StartCommand exists at construction.
            if (_TwoWayValveCalibrationProcess.StartCommand != null) _TwoWayValveCalibrationProcess.StartCommand.CanExecuteChanged += StartCommand_CanExecuteChanged;
            ManualSetCommand = new BelradorCommand(ManualSetCommandExecute, ManualSetCommandCanExecute);
        }

        private void StartCommand_CanExecuteChanged(object sender, EventArgs e)
        {
            ManualSetCommand.RaiseCanExecuteChanged();
        }

        private bool ManualSetCommandCanExecute(object arg)
        {
            return _TwoWayValveCalibrationProcess.StartCommand.CanExecute(null);
        }


        public RotaryValveCalibrationViewModel RotaryValveCalibrationViewModel { get; }

        /// <summary>
        /// Saving comes before the start, so the file holds the manual values even if the process
        /// then declines to run for lack of a configured valve or communication.
        /// </summary>
        private void ManualSetCommandExecute(object obj)
        {
            RotaryValveCalibrationViewModel.MovementOffset = UserParameters.BackLashOffset;
            RotaryValveCalibrationViewModel.StepsPerRotation = UserParameters.StepsPerFullRotation;
            RotaryValveCalibrationViewModel.SaveToDefaultFile();
            _TwoWayValveCalibrationProcess.StartCommand.Execute("MANUAL SET");

            // Wait a second before preforming any more commands
            Task.Delay(1000).Wait();
        }

        /// <summary>
        /// Both properties return the same process instance under different interfaces.
        /// </summary>
        public ITwoWayValveCalibrationUserParameters UserParameters => _TwoWayValveCalibrationProcess;

        public IProcessCommands ProcessCommands => _TwoWayValveCalibrationProcess;
    }
}
