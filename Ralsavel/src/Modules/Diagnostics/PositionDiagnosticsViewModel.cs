/*
 * Runs manual position diagnostics for the stream-select and two-way loop rotary valves through
 * the instrument's Instrument7032D object. Commands move to a chosen stream or loop position,
 * retrying until the instrument reports success. Other commands run full rotations, jog the glass
 * base or two-way valve, set the run current and backlash, run a stoppable 50-rotation stream
 * test, and calibrate the two-way steps per full revolution from loop voltage readings. Rotary
 * valve change events keep the selected loop and stream positions in step with the instrument. The
 * long operations block with Task.Delay(...).Wait() instead of awaiting, and they report progress
 * through LoopValveMessage, StreamValveMessage and the status publisher.
 */
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Utils;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Events;
using Ralsavel.Infrastructure.ViewModels.Base;
using Ralsavel.Models.Instruments;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Instrument7032D = Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D;
using System.Diagnostics;

namespace Ralsavel.Modules.Diagnostics
{
    public class PositionDiagnosticsViewModel : BelradorViewModelBase
    {
        #region Construction

        /// <summary>
        /// At design time no instrument, publisher, commands or subscriptions are created, so the
        /// command properties stay null.
        /// </summary>
        public PositionDiagnosticsViewModel() 
        {
            if (IsDesignTime) return;
        }

        /// <summary>
        /// The rotation steps and backlash values go through their property setters, so the stored
        /// values are already clamped: negative steps become 0, and a backlash below 1 becomes 1.
        /// </summary>
        internal PositionDiagnosticsViewModel(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator) 
        {
            if (IsDesignTime) return;

            _Instrument = instrument;
            TwoWayStepsPerFullRotation = _Instrument.Instrument7032D.TwoWayValveStepsPerFullRotation;
            TwoWayBackLashOffset = _Instrument.Instrument7032D.TwoWayValveBackLashOffset;

            _StatusPublisher                            = new(eventAggregator);

            GoToStreamPositionCommand                   = new(GoToStreamPositionCommandExecute, false);
            GoToLoopPositionCommand                     = new(GoToLoopPositionCommandExecute, false);
            ManualTowerControlPositiveCommand           = new(ManualTowerControlPositiveCommandExecute, false);
            ManualTowerControlNegativeCommand           = new(ManualTowerControlNegativeCommandExecute, false);
            FullRotationStreamCommand                   = new(FullRotationStreamCommandExecute, false);
            FullRotationTwoWayCommand                   = new(FullRotationTwoWayCommandExecute, false);
            SetTwoWayRunCurrentCommand                  = new(SetTwoWayRunCurrentCommandExecute, false);
            SetTwoWayBackLashOffSetCommand              = new(SetTwoWayBackLashOffSetCommandExecute);
            CalibrateTwoWayRotaryValveCommand           = new(CalibrateTwoWayRotaryValveCommandExecute, false);
            TestStreamStepAccuracyCommand               = new(TestStreamStepAccuracyCommandExecute, false);
            // Enabled only while StopTestRotationCanExecute is true. That property's setter raises
            // CanExecuteChanged, so the button state follows the test.
            StopStreamSelectRotationTestCommand         = new(StopStreamSelectRotationTestCommandExecute, StopStreamSelectCanExecute);

            VoltageSensors                              = instrument.VoltageSensors;

            // Subscribed only in this constructor, so a design-time instance never tracks valve
            // changes.
            EventAggregator.GetEvent<RotaryLoopValveChangedEvent>().Subscribe(OnLoopValvePositionChangedCallback);
            EventAggregator.GetEvent<RotaryStreamValveChangedEvent>().Subscribe(OnStreamValvePositionChangedCallback);
        }

        /// <summary>
        /// Sends the current TwoWayBackLashOffset, which its setter keeps at 1 or more.
        /// </summary>
        private void SetTwoWayBackLashOffSetCommandExecute(object obj)
        {
            _Instrument.Instrument7032D.SetTwoWayBackLashOffset(TwoWayBackLashOffset);
        }

        #endregion

        #region Public Properties

        public E7032Positions E7032Position 
        {
            get { return _E7032Position; }
            set { SetProperty(ref _E7032Position, value); }
        }

        public BelradorCommand FullRotationStreamCommand { get; private set; }

        public BelradorCommand FullRotationTwoWayCommand { get; }

        public BelradorCommand GoToLoopPositionCommand { get; private set; }

        public BelradorCommand GoToStreamPositionCommand { get; private set; }

        public string LoopValveMessage 
        {
            get { return _LoopValveMessage; }
            private set { SetProperty(ref _LoopValveMessage, value); }
        }

        public BelradorCommand ManualTowerControlNegativeCommand { get; private set; }

        public BelradorCommand ManualTowerControlPositiveCommand { get; private set; }

        public Instrument7032D.LoopValvePositions SelectedLoopValvePosition 
        {
            get { return _SelectedLoopValvePosition; }
            set { SetProperty(ref _SelectedLoopValvePosition, value); }
        }

        public BelradorCommand SetTwoWayRunCurrentCommand { get; }

        public BelradorCommand CalibrateTwoWayRotaryValveCommand { get; }

        public BelradorCommand StopStreamSelectRotationTestCommand { get; }

        public BelradorCommand SetTwoWayBackLashOffSetCommand { get; }

        public bool StopTestRotationCanExecute
        {
            get { return _CanStopTestRotationExecute; }
            // CanExecuteChanged is raised only when SetProperty reports a real change, so setting
            // the same value twice does not re-query the command.
            private set { if (SetProperty(ref _CanStopTestRotationExecute, value)) StopStreamSelectRotationTestCommand.RaiseCanExecuteChanged(); }
        }

        public string StreamValveMessage 
        {
            get { return _StreamValveMessage; }
            private set { SetProperty(ref _StreamValveMessage, value); }
        }

        public BelradorCommand TestStreamStepAccuracyCommand { get; }

        /// <summary>
        /// Clamped to 0..100 before storing; for example, 150 becomes 100 and -3 becomes 0. That
        /// range fits in a byte, so Convert.ToByte in SetTwoWayRunCurrentCommandExecute does not
        /// overflow.
        /// </summary>
        public int TwoWayRunCurrent
        {
            get { return _TwoWayRunCurrent; }
            set { 
                if (value < 0)
                    value = 0;
                if (value > 100) 
                    value = 100;
                SetProperty(ref _TwoWayRunCurrent, value); 
            }
        }

        public int TwoWayStepsPerFullRotation
        {
            get { return _TwoWayStepsPerFullRotation; }
            set
            {
                if (value < 0)
                    value = 0;
                SetProperty(ref _TwoWayStepsPerFullRotation, value);
            }
        }
        /// <summary>
        /// Floor is 1, not 0: assigning 0 or -5 stores 1.
        /// </summary>
        public int TwoWayBackLashOffset
        {
            get { return _TwoWayBackLashOffset; }
            set
            {
                if (value < 1)
                    value = 1;
                SetProperty(ref _TwoWayBackLashOffset, value);
            }
        }

        public I7032DVoltageSensors VoltageSensors { get; private set; }

        #endregion

        #region Private Methods

        private bool CanExecute(object arg)
        {
            if (!_Instrument.IsCommunicating) return false;
            return true;
        }

        /// <summary>
        /// Performs 50 full stream-select rotations. After each one it waits six seconds, polling
        /// every 500 ms and showing a countdown such as "Full Rotation Test: 3 of 50 Waiting 2 (6)
        /// secs". The abort flag is checked only at the start of each rotation, so a stop takes
        /// effect after the current wait ends.
        /// </summary>
        private void DoStreamSelectFullRotationDiagnostics()
        {
            // Enables the stop command and clears any abort left from an earlier run.
            StopTestRotationCanExecute = true;
            _AbortRotationTests = false;
            BelradorStopwatch sw = new BelradorStopwatch();

            for (int times = 1; times < 51; times++)
            {
                // On abort this returns at once. The stop handler has already set
                // StopTestRotationCanExecute to false.
                if (_AbortRotationTests)
                {
                    const string ABORTED = "Rotation test aborted";
                    _StatusPublisher.SetValue(ABORTED);
                    StreamValveMessage = ABORTED;
                    return;
                }
                string summaryMessage = string.Format("Full Rotation Test: {0} of 50", times);
                StreamValveMessage = summaryMessage;
                _StatusPublisher.SetValue(StreamValveMessage);
                _Instrument.Instrument7032D.MoveStreamSelectFullRotation();
                sw.Restart();
                while (sw.Elapsed.TotalSeconds < 6d)
                {
                    StreamValveMessage = summaryMessage + " Waiting " + sw.Elapsed.TotalSeconds.ToString("N0") + " (6) secs";
                    _StatusPublisher.SetValue(StreamValveMessage);
                    Task.Delay(500).Wait();
                }
            }

            // Reached only when all 50 rotations finish, which turns the stop command off again.
            StopTestRotationCanExecute = false;
        }

        private void FullRotationStreamCommandExecute(object arg)
        {
            _Instrument.Instrument7032D.MoveStreamSelectFullRotation();
        }

        private void FullRotationTwoWayCommandExecute(object arg)
        {
            _Instrument.Instrument7032D.MoveTwoWayFullRotation();
        }

        /// <summary>
        /// Resets the rotary valve counters once, then repeats SetTwoWayPositionAndGetSuccess until
        /// it returns true, showing the instrument's status after each try. The loop ends only on
        /// success or an exception, and an exception's message replaces the status text. The
        /// calibration routine also calls this to place the valve.
        /// </summary>
        private void GoToLoopPositionCommandExecute(object arg)
        {
            try
            {
                bool success = false;
                // Copied once, so a valve-change event that updates SelectedLoopValvePosition
                // during the loop does not change the target.
                Instrument7032D.LoopValvePositions toPos = SelectedLoopValvePosition;

                _Instrument.Instrument7032D.ResetRotaryValveCounters();
                while (!success)
                {
                    success = _Instrument.Instrument7032D.SetTwoWayPositionAndGetSuccess(toPos);
                    LoopValveMessage = _Instrument.Instrument7032D.LoopValveStatusMessage;
                }
                LoopValveMessage = _Instrument.Instrument7032D.LoopValveStatusMessage;
                if (success) LoopValveMessage = "Success";

            }
            catch (Exception ex)
            {
                LoopValveMessage = ex.Message;
            }
        }

        /// <summary>
        /// Follows the same pattern as the loop move: one counter reset, then retries until the
        /// instrument reports success, with each status shown and any exception message displayed
        /// instead.
        /// </summary>
        private void GoToStreamPosition(E7032Positions position)
        {
            try
            {
                bool success = false;
                _Instrument.Instrument7032D.ResetRotaryValveCounters();
                while (!success)
                {
                    success = _Instrument.Instrument7032D.SetStreamPositionAndGetSuccess(position, false);
                    StreamValveMessage = _Instrument.Instrument7032D.StreamSelectStatusMessage;
                }

                if (success) StreamValveMessage = "Success";
            }
            catch (Exception ex)
            {
                StreamValveMessage = ex.Message;
            }
        }

        private void GoToStreamPositionCommandExecute(object arg)
        {
            GoToStreamPosition(E7032Position);
        }

        /// <summary>
        /// The parameter is parsed from its string form as an integer and cast to
        /// ControlDiagnosticsTowerControl. A glass-base value moves 10000 steps through
        /// GoSteps7016, and a two-way valve value moves 10000 steps through MoveTwoWayValveXSteps.
        /// A null argument, a non-numeric argument or any other value does nothing.
        /// </summary>
        private void ManualTowerControlNegativeCommandExecute(object arg)
        {
            if (arg == null) return;
            if (int.TryParse(arg!.ToString(), out int ctrl))
            {
                if ((ControlDiagnosticsTowerControl)ctrl == ControlDiagnosticsTowerControl.GlassBasePosition) _Instrument.Instrument7032D.GoSteps7016(10000);
                else if ((ControlDiagnosticsTowerControl)ctrl == ControlDiagnosticsTowerControl.TwoWayValve) _Instrument.Instrument7032D.MoveTwoWayValveXSteps(10000);
            }
        }

        /// <summary>
        /// Same dispatch as the negative handler, but with -10000 steps.
        /// </summary>
        private void ManualTowerControlPositiveCommandExecute(object arg)
        {
            if (arg == null) return;
            if (int.TryParse(arg!.ToString(), out int ctrl))
            {
                if ((ControlDiagnosticsTowerControl)ctrl == ControlDiagnosticsTowerControl.GlassBasePosition) _Instrument.Instrument7032D.GoSteps7016(-10000);
                else if ((ControlDiagnosticsTowerControl)ctrl == ControlDiagnosticsTowerControl.TwoWayValve) _Instrument.Instrument7032D.MoveTwoWayValveXSteps(-10000);
            }
        }

        private void OnLoopValvePositionChangedCallback(RotaryLoopValveChangedEventArgs e)
        {
            SelectedLoopValvePosition = e.Value;
        }

        /// <summary>
        /// The event carries the position as text. It is converted to an E7016 position and then
        /// combined with the current three-way valve state to get the E7032 position shown.
        /// </summary>
        private void OnStreamValvePositionChangedCallback(RotaryStreamValveChangedEventArgs e)
        {
            E7016Positions pos = E7016PositionsConverter.GetE7016PositionFromString(e.Value);
            E7032Position = E7032PositionsConverter.GetE7032PositionFromE7016PositionAndThreeWayValveState(pos, _Instrument.Valves.ThreeWayValve);
        }

        private void SetDefaultValues()
        {
            E7032Position = E7032Positions.BP1;
        }

        private void SetTwoWayRunCurrentCommandExecute(object arg)
        {
            _Instrument.Instrument7032D.SetTwoWayRunCurrent(Convert.ToByte(TwoWayRunCurrent));
        }

        private void CalibrateTwoWayRotaryValveCommandExecute(object arg)
        {
            CalibrateStepsPerFullRevolution();
        }

        /// <summary>
        /// Makes up to five calibration passes. Each pass sends the current steps and backlash to
        /// the instrument, then moves between every ordered pair of the three loop positions (six
        /// moves) and records how far the loop voltage lands from the target. If the average error
        /// is under 0.01 V, it stops. Otherwise it changes the steps by the absolute average times
        /// 1,000,000. For example, an average of +0.02 V removes 20000 steps, so 725000 becomes
        /// 705000.
        /// </summary>
        private void CalibrateStepsPerFullRevolution()
        {
            double? voltageDelta;
            // A non-positive step count is treated as unset, and 725000 is used as the starting
            // value.
            if (TwoWayStepsPerFullRotation <= 0) TwoWayStepsPerFullRotation  = 725000;
            if (TwoWayBackLashOffset < 1)       TwoWayBackLashOffset        = 1;

            List<Instrument7032D.LoopValvePositions> validVoltPositions = new() { Instrument7032D.LoopValvePositions.LIQUID_LOOP, Instrument7032D.LoopValvePositions.OPEN, Instrument7032D.LoopValvePositions.GAS_PURGE };

            for (int times = 0; times < 5; times++)
            {
                _Instrument.Instrument7032D.SetTwoWayStepsPerFullRevolution(TwoWayStepsPerFullRotation);
                _Instrument.Instrument7032D.SetTwoWayBackLashOffset(TwoWayBackLashOffset);

                List<double> diffs      = new();
                List<double> shortDiffs = new();
                List<double> longDiffs  = new();

                foreach (var startPosition in validVoltPositions)
                {
                    var toPositions = validVoltPositions.Where(q => q != startPosition).ToList();
                    foreach (var toPosition in toPositions)
                    {
                        // Goes to the start position with the retrying loop move, then waits one
                        // second before reading the start voltage.
                        SelectedLoopValvePosition = startPosition;
                        GoToLoopPositionCommandExecute(null);
                        Task.Delay(1000).Wait();
                        double startVoltage = _Instrument.VoltageSensors.Loop.Value;

                        // The target may be null. Every use below goes through GetValueOrDefault,
                        // so a null target counts as 0.
                        double? targetVoltage = _Instrument.Instrument7032D.GetTwoWayTargetVoltage(toPosition);


                        // Makes a single attempt with no retry, so the reading reflects one move
                        // under the current settings; the reading is taken after a two-second
                        // wait.
                        _Instrument.Instrument7032D.ResetRotaryValveCounters();
                        _Instrument.Instrument7032D.SetTwoWayPositionAndGetSuccess(toPosition);
                        Task.Delay(2000).Wait();

                        double actualVoltage = _Instrument.VoltageSensors.Loop.Value;


                        double diff = 0;
                        // The sign is normalized by travel direction: a positive diff always means
                        // the valve went past the target, and a negative diff means it fell short.
                        // For example, with a start of 1.0, a target of 2.0 and an actual of 2.05,
                        // diff is +0.05. With a start of 2.0, a target of 1.0 and an actual of
                        // 0.95, diff is also +0.05.
                        if(startVoltage < targetVoltage.GetValueOrDefault())
                        {
                            diff = actualVoltage - targetVoltage.GetValueOrDefault();
                        }
                        else
                        {
                            diff = targetVoltage.GetValueOrDefault() - actualVoltage;
                        }

                        Debug.WriteLine("Start[" + startPosition + "][" + startVoltage.ToString("N3") + "] Target[" + toPosition + "][" + targetVoltage.GetValueOrDefault().ToString("N3") + "] Actual[" + actualVoltage.ToString("N3") + "] Diff[" + diff.ToString("N3") + "]");
                        // Moves whose start and target are less than 0.4 V apart are logged
                        // separately as short moves. Only the combined list drives the adjustment.
                        if ((Math.Abs(startVoltage - targetVoltage.GetValueOrDefault()) < .4))
                        {
                            shortDiffs.Add(diff);
                        }
                        else
                        {
                            longDiffs.Add(diff);
                        }
                        diffs.Add(diff);
                    }
                }
                // diffs always holds six entries here, so Average has values to work on.
                voltageDelta = diffs.Average();

                Debug.WriteLine(string.Format("Steps Per Full Rev[{0}] - Back Lash Offset[{1}] Average Voltage Diff[{2}]", TwoWayStepsPerFullRotation, TwoWayBackLashOffset, voltageDelta.Value.ToString("N3")));
                Debug.WriteLine("Short movement voltage differences:");
                shortDiffs.ForEach(q => Debug.WriteLine(q.ToString("N3")));
                Debug.WriteLine("Long movement voltage differences:");
                longDiffs.ForEach(q => Debug.WriteLine(q.ToString("N3")));

                // Returning here needs no final send: the instrument already holds the step count
                // sent at the start of this pass.
                if (Math.Abs((double)voltageDelta) < 0.01)
                {
                    return;
                }

                double absVoltageDelta = Math.Abs((double)voltageDelta);
                int adjust = Convert.ToInt32(absVoltageDelta * 1000000.0);
                // Overshoot (positive) lowers the steps per revolution, and undershoot (negative)
                // raises them. A delta of exactly zero would already have returned above.
                if (voltageDelta < 0)
                {
                    TwoWayStepsPerFullRotation += adjust;
                }
                else if (voltageDelta > 0)
                {
                    TwoWayStepsPerFullRotation -= adjust;
                }
            }

            // The fifth pass's adjustment has no next pass to send it.
            _Instrument.Instrument7032D.SetTwoWayStepsPerFullRevolution(TwoWayStepsPerFullRotation);
        }

        private bool StopStreamSelectCanExecute(object arg)
        {
            return StopTestRotationCanExecute;
        }

        /// <summary>
        /// Sets the flag read by the rotation test loop and disables the stop command at once. The
        /// test sees the flag when its next rotation starts.
        /// </summary>
        private void StopStreamSelectRotationTestCommandExecute(object obj)
        {
            _AbortRotationTests = true;
            StopTestRotationCanExecute = false;
        }

        private void TestStreamStepAccuracyCommandExecute(object obj)
        {
            DoStreamSelectFullRotationDiagnostics();
        }

        #endregion

        #region Private Fields

        private readonly Instrument _Instrument;
        private readonly StatusPublisher _StatusPublisher;
        /// <summary>
        /// Written by the stop command and read by the rotation test between rotations.
        /// </summary>
        private bool _AbortRotationTests;
        private bool _CanStopTestRotationExecute;
        private E7032Positions _E7032Position;
        private string _LoopValveMessage;
        private Instrument7032D.LoopValvePositions _SelectedLoopValvePosition;
        private string _StreamValveMessage;
        /// <summary>
        /// Stays 0 until the runtime constructor loads the instrument's value. Calibration treats 0
        /// or less as unset.
        /// </summary>
        private int _TwoWayStepsPerFullRotation = 0;
        private int _TwoWayBackLashOffset = 0;
        private int _TwoWayRunCurrent = AppConstants.RUN_CURRENT;

        #endregion
    }
}
