/*
 * Calibrates the two-way rotary valve over repeated attempts, with Tick advancing one stage per
 * call. Each attempt pushes the current settings to the instrument. For each of three start
 * positions, the valve is driven to the start, the loop voltage is read after a 3 second settle,
 * and the valve is moved to each other position and read again after the same delay. Each end
 * reading is compared with the instrument's target voltage. Short-move and long-move averages then
 * adjust the offset or steps per rotation for the next attempt. Success saves the values; failure
 * restores the saved ones.
 */
using Belrador.Common.Utils;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.Logging;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using LoopValvePositions = Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D.LoopValvePositions;

namespace Ralsavel.Modules.TwoWayValveCalibration
{
    internal sealed class S01_CalibrateTwoWayRotaryValve : StepBase<TwoWayValveCalibrationParameters>
    {
        #region Member Variables

        /// <summary>
        /// The start comes from _StartPositionsQueue and the target from _TargetPositionsQueue;
        /// both are used to drive the valve and to label the log line.
        /// </summary>
        LoopValvePositions _CurrentStartPosition;
        LoopValvePositions _CurrentTargetPosition;
        /// <summary>
        /// The nullable voltages double as stage flags: null means not read yet. A null
        /// _TargetVoltage also makes SetTargetPosition issue the next move.
        /// </summary>
        double? _EndVoltage = null;
        bool _IsNewStartPosition = false;
        bool _StartPositionSet = false;
        double? _StartVoltage = null;
        double? _TargetVoltage = null;

        /// <summary>
        /// Signed differences for the current attempt. Short moves (start and target less than 0.4
        /// apart) drive the offset, long moves drive steps per rotation, and _VoltageDiffs holds
        /// every move for the success check; ResetForNewAttempt clears all three.
        /// </summary>
        readonly List<double> _LongMoveVoltageDiffs = new List<double>();
        readonly List<double> _ShortMoveVoltageDiffs = new List<double>();
        readonly List<double> _VoltageDiffs = new List<double>();

        /// <summary>
        /// Holds ERROR until the first call of TestingInitialMovement picks a real target.
        /// </summary>
        private LoopValvePositions _InitialTestTarget = LoopValvePositions.ERROR;
        private bool _InitialTestMoveSuccess = false;

        /// <summary>
        /// Counts attempts started; IsFinished ends the run once this exceeds 10.
        /// </summary>
        private int _Attempts = 0;

        /// <summary>
        /// Null until an attempt has scored all its moves, and IsFinished treats null as not
        /// finished.
        /// </summary>
        private double? _AverageVoltageDiff = null;

        private readonly BelradorStopwatch _EndReadDelayTimer = new BelradorStopwatch();

        /// <summary>
        /// Starts true so the first Tick after the test move begins attempt 1.
        /// </summary>
        private bool _IsNewAttempt = true;

        /// <summary>
        /// Refilled with POSITION_1, POSITION_2 and POSITION_3 by ResetForNewAttempt and drained
        /// one per start position.
        /// </summary>
        private readonly Queue<LoopValvePositions> _StartPositionsQueue = new Queue<LoopValvePositions>();

        private readonly BelradorStopwatch _StartReadDelayTimer = new BelradorStopwatch();

        /// <summary>
        /// Holds the two positions other than the current start, queued by
        /// ResetForNewStartPosition.
        /// </summary>
        private readonly Queue<LoopValvePositions> _TargetPositionsQueue = new Queue<LoopValvePositions>();

        private bool _InitialTestStart = true;

        #endregion Member Variables

        /// <summary>
        /// Writes defaults into the user parameters: steps per rotation of 0 or less becomes
        /// 725000, and an offset of 3000 is raised to 5000.
        /// </summary>
        public S01_CalibrateTwoWayRotaryValve(CoreBase core, TwoWayValveCalibrationParameters parameters)
            : base(core, parameters, "0")
        {
            if (_UserParameters.StepsPerFullRotation <= 0) _UserParameters.StepsPerFullRotation = 725000;
            if (_UserParameters.BackLashOffset < 5000) _UserParameters.BackLashOffset = 5000;
        }

        /// <summary>
        /// Read through Parameters on each access. Here that object is the
        /// TwoWayValveCalibrationProcess, so writes show up on its bound properties.
        /// </summary>
        private ITwoWayValveCalibrationUserParameters _UserParameters => Parameters.UserParameters;

        /// <summary>
        /// Clearing _StartPositionSet makes the next target start from a fresh drive back to the
        /// same start position. Stopping both timers lets the next waits restart from zero.
        /// </summary>
        private void ResetForNewTargetPosition()
        {
            ResetValveCounters();

            _StartVoltage = null;
            _TargetVoltage = null;
            _EndVoltage = null;
            _StartPositionSet = false;
            _StartReadDelayTimer.Stop();
            _EndReadDelayTimer.Stop();
        }

        private System.Collections.ObjectModel.ObservableCollection<string> _ActivityLog { get { return _UserParameters.ActivityLog; } }
        /// <summary>
        /// Whitespace-only messages go only to the activity log, where they appear as blank
        /// separator lines; any other text also goes to the debug log file.
        /// </summary>
        private void WriteToLogs(string msg)
        {
            if (!string.IsNullOrWhiteSpace(msg))
            {
                DebugLog.WriteToLog(Paths.Current.Logs, msg, "RotaryValveCalibration", false);
            }

            _ActivityLog.Add(msg);
        }

        /// <summary>
        /// Returns true to hold Tick while the one-time test move has not succeeded. The first call
        /// picks a target away from the current position (POSITION_1 if at POSITION_3, otherwise
        /// POSITION_3). Later calls retry that same target each tick until the instrument reports
        /// success, after which this returns false for good. Manual-set runs skip the test.
        /// </summary>
        private bool TestingInitialMovement()
        {
            if (Parameters.SetUserParametersOnly) return false;

            if (_InitialTestMoveSuccess) return false;

            if (_InitialTestStart)
            {
                WriteToLogs("Performing test movement...");

                LoopValvePositions currentPosition = Instrument7032D.GetLoopValvePosition();

                _InitialTestTarget = LoopValvePositions.ERROR;
                if (currentPosition == LoopValvePositions.POSITION_3) { _InitialTestTarget = LoopValvePositions.POSITION_1; }
                else { _InitialTestTarget = LoopValvePositions.POSITION_3; }
                    
                _InitialTestStart = false;
            }

            _InitialTestMoveSuccess = Instrument7032D.SetTwoWayPositionAndGetSuccess(_InitialTestTarget);

            if (!_InitialTestMoveSuccess)
            {
                SetStatus(Instrument7032D.LoopValveStatusMessage);
                return true;
            }

            return false;

        }

        /// <summary>
        /// Used on failure: reloads the values held by RotaryValveCalibrationViewModel, which this
        /// step changes only on success, and pushes them to the instrument.
        /// </summary>
        private void SetRotaryValveParametersToSavedValues()
        {
            _UserParameters.BackLashOffset = Parameters.RotaryValveCalibrationViewModel.MovementOffset;
            _UserParameters.StepsPerFullRotation = Parameters.RotaryValveCalibrationViewModel.StepsPerRotation;
            SetRotaryValveParametersToUserParameters();
        }

        /// <summary>
        /// Each call advances at most one stage and returns. The order is: test move, finish check,
        /// new attempt, start position, start voltage, target move, end voltage, then scoring.
        /// </summary>
        protected override void Tick()
        {
            if (TestingInitialMovement()) return;

            if (IsFinished())
            {
                if (Parameters.Success)
                {
                    WriteToLogs("");
                    WriteToLogs("********* Calibration SUCCESS **********");
                    WriteToLogs(string.Format("Calibrated Values: Steps Per Rotation[{0}] Movement Offset[{1}]", _UserParameters.StepsPerFullRotation, _UserParameters.BackLashOffset));
                    WriteToLogs("Total Time to Calibrate: " + Elapsed.TotalMinutes.ToString("N1") + " minutes");
                    WriteToLogs("Saving calibration values...");

                    // Only the success path copies the calibrated values back and saves them to
                    // the default file.
                    Parameters.RotaryValveCalibrationViewModel.MovementOffset = _UserParameters.BackLashOffset;
                    Parameters.RotaryValveCalibrationViewModel.StepsPerRotation = _UserParameters.StepsPerFullRotation;
                    Parameters.RotaryValveCalibrationViewModel.SaveToDefaultFile();

                    WriteToLogs("Values Saved.");
                }
                else
                {
                    WriteToLogs("Resetting parameters to saved values");
                    WriteToLogs("Stopping Calibration.  Please retry");
                    SetRotaryValveParametersToSavedValues();
                }

                StopTimer();

                return;
            }

            // After attempt 10 is scored without success, the next Tick raises _Attempts to 11 and
            // only applies the settings, and the Tick after that finishes, so at most ten attempts
            // are measured. In a manual-set run, attempt 1 only applies the user values and stops.
            if (_IsNewAttempt)
            {
                _Attempts++;
                ResetForNewAttempt();
                if (Parameters.SetUserParametersOnly)
                {
                    WriteToLogs("Rotary Valve Values Set Manually");
                    StopTimer();
                }
                
                return;
            }

            // The 3 second start wait begins in the same tick that the valve first reports
            // reaching the start.
            if (SettingStartPosition()) return;

            if (RecordingStartVoltage())
            {
                SetStatus("Waiting to record starting voltage " + _StartReadDelayTimer.Elapsed.TotalSeconds.ToString("N0") + " sec...");
                return;
            }

            // Acts only while _TargetVoltage is null, so each target's move is issued once; the
            // end-voltage wait starts in that same tick.
            SetTargetPosition();

            if (RecordingEndVoltage())
            {
                SetStatus("Waiting to record ending voltage " + _EndReadDelayTimer.Elapsed.TotalSeconds.ToString("N0") + " sec...");
                return;
            }

            double voltDiff = GetAndStoreVoltageDifferentials(_StartVoltage.Value, _TargetVoltage.Value, _EndVoltage.Value);

            string msg = "From [" + _CurrentStartPosition.ToString() + "][" + _StartVoltage.Value.ToString("N3") + "] To [" + _CurrentTargetPosition.ToString() + "][" + _TargetVoltage.GetValueOrDefault().ToString("N3") + "] End[" + _EndVoltage.Value.ToString("N3") + "] Volt Diff[" + voltDiff.ToString("N3") + "]";
            WriteToLogs(msg);

            // If targets remain, the next Tick drives back to the same start position before
            // measuring the next target.
            ResetForNewTargetPosition();

            if (_TargetPositionsQueue.Count > 0) return;

            if (_StartPositionsQueue.Count > 0)
            {
                _IsNewStartPosition = true;
            }
            else
            {
                // All three start positions are done, which gives six moves per attempt; the
                // average size of every difference decides success in IsFinished, so an
                // undershoot and an overshoot do not cancel.
                _AverageVoltageDiff = _VoltageDiffs.Average(q => Math.Abs(q));

                WriteToLogs("");
                WriteToLogs("----------- Test#" + _Attempts + " Results -----------");
                string res = string.Format("Steps Per Rotation[{0}] Movement Offset[{1}] Avg. Diff[{2}]",
                                                                                _UserParameters.StepsPerFullRotation,
                                                                                _UserParameters.BackLashOffset,
                                                                                _AverageVoltageDiff.Value.ToString("N3"));

                WriteToLogs(res);
                WriteToLogs("");

                // Enumerable.Average throws on an empty list, so these lines rely on each attempt
                // holding at least one short and one long move under the 0.4 split.
                System.Diagnostics.Debug.WriteLine("Short movement voltage differences: (Avg [" + _ShortMoveVoltageDiffs.Average().ToString("N3") + "])");
                _ShortMoveVoltageDiffs.ForEach((double q) => System.Diagnostics.Debug.WriteLine(q.ToString("N3")));

                System.Diagnostics.Debug.WriteLine("Long movement voltage differences: (Avg [" + _LongMoveVoltageDiffs.Average().ToString("N3") + "])");
                _LongMoveVoltageDiffs.ForEach(q => System.Diagnostics.Debug.WriteLine(q.ToString("N3")));

                // The adjusted values reach the instrument when ResetForNewAttempt runs on the
                // next Tick.
                AdjustRotaryValveParameters();
                _IsNewAttempt = true;
            }
        }

        /// <summary>
        /// Scales the short-move average by 100000 steps per unit of difference. A negative average
        /// (stopped short) raises the offset and a positive one lowers it, so -0.02 turns 5000 into
        /// 7000.
        /// </summary>
        private void AdjustOffset(double shortMoveAvgDiff)
        {
            int steps_to_change = Convert.ToInt32(Math.Abs(shortMoveAvgDiff) * 100000);

            int starting_val = _UserParameters.BackLashOffset;

            if (shortMoveAvgDiff < 0)
            {
                _UserParameters.BackLashOffset = _UserParameters.BackLashOffset + steps_to_change;
            }
            else
            {
                _UserParameters.BackLashOffset = _UserParameters.BackLashOffset - steps_to_change;
            }

            WriteToLogs($"Movement Offset changed from [{starting_val}] to [{_UserParameters.BackLashOffset}]");
        }

        /// <summary>
        /// Same rule for long moves at 500000 steps per unit: an average of 0.01 takes 725000 down
        /// to 720000.
        /// </summary>
        private void AdjustStepsPerRotation(double longMoveAvgDiff)
        {
            int steps_to_change = Convert.ToInt32(Math.Abs(longMoveAvgDiff) * 500000);

            int starting_val = _UserParameters.StepsPerFullRotation;

            if (longMoveAvgDiff < 0)
            {
                _UserParameters.StepsPerFullRotation = _UserParameters.StepsPerFullRotation + steps_to_change;
            }
            else
            {
                _UserParameters.StepsPerFullRotation = _UserParameters.StepsPerFullRotation - steps_to_change;
            }

            WriteToLogs($"Steps Per Rotation changed from [{starting_val}] to [{_UserParameters.StepsPerFullRotation}]");
        }

        /// <summary>
        /// Changes one parameter per attempt. The offset is tuned while the short-move average lies
        /// outside ±0.01, and only after that does the long-move average adjust steps per rotation.
        /// If the IsFinished check passes here, it also sets Success and nothing is changed.
        /// </summary>
        private void AdjustRotaryValveParameters()
        {
            if (IsFinished()) return;

            double shortMoveAvgDiff = _ShortMoveVoltageDiffs.Average();

            if (Math.Abs(shortMoveAvgDiff) > 0.01)
            {
                AdjustOffset(shortMoveAvgDiff);

                return;
            }


            double longMoveAvgDiff = _LongMoveVoltageDiffs.Average();

            AdjustStepsPerRotation(longMoveAvgDiff);
        }

        /// <summary>
        /// Signs the error by direction of travel. Start 1.0, target 2.0, end 2.05 gives 0.05, and
        /// start 3.0, target 2.0, end 1.95 also gives 0.05. Positive means the reading went past
        /// the target, negative means it stopped short.
        /// </summary>
        private double GetAndStoreVoltageDifferentials(double startVoltage, double targetVoltage, double endVoltage)
        {
            double diff = 0.0;

            if (startVoltage < targetVoltage)
            {
                diff = endVoltage - targetVoltage;
            }
            else
            {
                diff = targetVoltage - endVoltage;
            }

            if (Math.Abs(startVoltage - targetVoltage) < 0.4)
            {
                _ShortMoveVoltageDiffs.Add(diff);
            }
            else
            {
                _LongMoveVoltageDiffs.Add(diff);
            }

            _VoltageDiffs.Add(diff);

            return diff;
        }
        
        /// <summary>
        /// Success is set to true only here, when an attempt's mean absolute difference is under
        /// 0.01.
        /// </summary>
        private bool IsFinished()
        {
            if (_Attempts > 10) return true;

            if (_AverageVoltageDiff == null) return false;

            if (Math.Abs(_AverageVoltageDiff.Value) < 0.01)
            {
                Parameters.Success = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// The first call starts the timer, and calls within 3 seconds return true. The first call
        /// after that reads the loop voltage, and the null check keeps that first reading on later
        /// ticks.
        /// </summary>
        private bool RecordingEndVoltage()
        {
            if (_EndReadDelayTimer.IsRunning == false)
            {
                _EndReadDelayTimer.Restart();
            }

            if (_EndReadDelayTimer.Elapsed.TotalSeconds < 3) return true;

            if (_EndVoltage == null) _EndVoltage = Instrument7032D.VoltageSensors.Loop.Value;

            return false;
        }

        /// <summary>
        /// Same 3 second settle as RecordingEndVoltage, timed from the first call after the start
        /// position is reached.
        /// </summary>
        private bool RecordingStartVoltage()
        {
            if (_StartReadDelayTimer.IsRunning == false)
            {
                _StartReadDelayTimer.Restart();
            }

            if (_StartReadDelayTimer.Elapsed.TotalSeconds < 3) return true;

            if (_StartVoltage == null) _StartVoltage = Instrument7032D.VoltageSensors.Loop.Value;

            return false;
        }

        /// <summary>
        /// Sends steps per rotation, then the offset, then resets the rotary valve counters, all
        /// after logging the values being set.
        /// </summary>
        private void SetRotaryValveParametersToUserParameters()
        {
            WriteToLogs(string.Format("Setting Rotary Valve Steps Per Rotation to {0}", _UserParameters.StepsPerFullRotation));
            WriteToLogs(string.Format("Setting Rotary Valve Offset to {0}", _UserParameters.BackLashOffset));
            WriteToLogs("");

            Instrument7032D.SetTwoWayStepsPerFullRevolution(_UserParameters.StepsPerFullRotation);
            Instrument7032D.SetTwoWayBackLashOffset(_UserParameters.BackLashOffset);
            Instrument7032D.ResetRotaryValveCounters();
        }

        /// <summary>
        /// Runs on every attempt, including manual-set runs, so the instrument always holds the
        /// current user values before measuring starts.
        /// </summary>
        private void ResetForNewAttempt()
        {
            if (!Parameters.SetUserParametersOnly) WriteToLogs("--------- Starting Test#" + _Attempts + " ---------");
            SetRotaryValveParametersToUserParameters();

            _VoltageDiffs.Clear();
            _ShortMoveVoltageDiffs.Clear();
            _LongMoveVoltageDiffs.Clear();

            _StartPositionsQueue.Enqueue(LoopValvePositions.POSITION_1);
            _StartPositionsQueue.Enqueue(LoopValvePositions.POSITION_2);
            _StartPositionsQueue.Enqueue(LoopValvePositions.POSITION_3);

            _IsNewStartPosition = true;
            _IsNewAttempt = false;
            _AverageVoltageDiff = null;
        }

        /// <summary>
        /// Targets are queued in position order, skipping the start, so from POSITION_2 the targets
        /// are POSITION_1 then POSITION_3.
        /// </summary>
        private void ResetForNewStartPosition()
        {
            Instrument7032D.ResetRotaryValveCounters();

            if (_CurrentStartPosition != LoopValvePositions.POSITION_1) _TargetPositionsQueue.Enqueue(LoopValvePositions.POSITION_1);
            if (_CurrentStartPosition != LoopValvePositions.POSITION_2) _TargetPositionsQueue.Enqueue(LoopValvePositions.POSITION_2);
            if (_CurrentStartPosition != LoopValvePositions.POSITION_3) _TargetPositionsQueue.Enqueue(LoopValvePositions.POSITION_3);
        }

        /// <summary>
        /// Dequeue needs a queued target; Tick reaches here only after SettingStartPosition has
        /// queued two per start and while the previous target left some behind.
        /// </summary>
        private void SetTargetPosition()
        {
            if (_TargetVoltage == null)
            {
                _CurrentTargetPosition = _TargetPositionsQueue.Dequeue();
                _TargetVoltage = Instrument7032D.GetTwoWayTargetVoltage(_CurrentTargetPosition);

                ResetValveCounters();
                Instrument7032D.SetTwoWayPositionAndGetSuccess(_CurrentTargetPosition);
            }
        }

        /// <summary>
        /// Returns true until the valve reaches the start. The dequeue and target queueing happen
        /// once per start position, on the flagged tick; the move command is reissued each tick
        /// until the instrument reports success.
        /// </summary>
        private bool SettingStartPosition()
        {
            if (_IsNewStartPosition)
            {
                _CurrentStartPosition = _StartPositionsQueue.Dequeue();
                ResetForNewStartPosition();

                _IsNewStartPosition = false;
                WriteToLogs("");
                WriteToLogs("Testing travel from " + _CurrentStartPosition.ToString() + " position...");
            }

            if (_StartPositionSet == false)
            {
                _StartPositionSet = Instrument7032D.SetTwoWayPositionAndGetSuccess(_CurrentStartPosition);
                SetStatus(Instrument7032D.LoopValveStatusMessage);
            }

            if (_StartPositionSet) return false;

            return true;
        }

    }
}
