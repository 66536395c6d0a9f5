/*
 * Holds what every valve controller shares: the parameter object, a stopwatch that throttles
 * moves, the attempt counter, the last move direction and a bindable status message. Voltage
 * errors become stepper steps through StepsPerVolt. Commands go through the parameters' IMS
 * controller, and each is followed by a 50 ms pause. When that controller reports a change in
 * IsCommunicating, the status message is set or cleared and the change is raised again on this
 * object.
 */
using Belrador.Common.Utils;
using Belrador.IMS.Constants;
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.IMS.Valves.ValveParametersBase;
using Belrador.Logging;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Threading;

namespace Belrador.IMS.Valves.Base
{
	public abstract class ValveControllerBase<T> : ValveControllerBase
		where T : ValveParametersModelBase
	{
		public ValveControllerBase(T valveParameters) : base(valveParameters)
		{
		}

		/// <summary>
		/// A hard cast, so a parameter object of the wrong type throws InvalidCastException instead
		/// of yielding null.
		/// </summary>
		protected new T ValveParameters => (T)base.ValveParameters;
	}

	public abstract class ValveControllerBase : BindableBase, IValveController
	{
		protected const string NOT_COMMUNICATING_ERROR_MESSAGE = "Error - Not Communicating";
		private readonly BelradorStopwatch _CycleTimer = new BelradorStopwatch();
		private string _StatusMessage;
		private readonly string _LogDirectory;
		private readonly string _LogFileName;

		public ValveControllerBase(ValveParametersModelBase valveParameters)
		{
			// Defaults are filled in first because SetStepsPerFullRevolution below divides by
			// VoltageCap, which must be positive.
			ValidateValveParameters(valveParameters);
			_LogDirectory = valveParameters?.LogDirectory;
			// The log file name is the valve name followed by RotaryValve, or NoRotaryValve when
			// there is no name.
			_LogFileName = (valveParameters?.Name ?? "No") + "RotaryValve";
			ValveParameters = valveParameters;
			SetStepsPerFullRevolution(valveParameters.StepsPerFullRotation);

			if (_IMSController != null)
			{
				SetMessageIfNotCommunicating();
				_IMSController.PropertyChanged += IMSController_PropertyChanged;
			}
		}

		public void SetStepsPerFullRevolution(int steps)
		{
			StepsPerFullRotation = steps;
			// Convert.ToInt32 rounds to the nearest integer, ties to even. 1000 steps over a 3.3 V
			// cap gives 303.03, stored as 303.
			StepsPerVolt = Convert.ToInt32(steps / ValveParameters.VoltageCap);
		}

		public byte Comport => _IMSController.Comport;

		protected void WriteToLog(string message)
		{
			DebugLog.WriteToLog(_LogDirectory, message, _LogFileName, false);
		}

		protected void WriteToLog(Exception ex)
		{
			DebugLog.WriteToLog(_LogDirectory, ex, _LogFileName);
		}

		public string CyclingMessage
		{
			get
			{
				return $"Waiting on {Name} Valve. Elapsed: {_CycleTimer.Elapsed.TotalSeconds.ToString("N0")} sec Attempt: {AttemptCount}";
			}
		}

		/// <summary>
		/// Reset will clear the attempt counter, stops the cycle timer and the <seealso cref="StatusMessage"/> will be set to an empty string.
		/// </summary>
		public void Reset()
		{
			AttemptCount = default(byte);
			StopCycleTimer();
			StatusMessage = string.Empty;
		}

		public string Name => ValveParameters.Name;

		public virtual bool IsCommunicating => _IMSController.IsCommunicating;

		public double VoltageWindow => ValveParameters.VoltageWindow;

		protected virtual long GetStepsToMove(double targetVoltage, double currentVoltage)
		{
			// Positive differences give positive steps. Convert.ToInt64 rounds, so 200 steps per
			// volt times 0.0024 V is 0.48, which becomes 0 and means no move.
			return Convert.ToInt64(StepsPerVolt * GetVoltageDifference(currentVoltage, targetVoltage));
		}

		protected void StartCycleTimer() => _CycleTimer.Restart();

		protected void StopCycleTimer() => _CycleTimer.Reset();

		public TimeSpan AttemptDelay => ValveParameters.AttemptDelay;

		/// <summary>
		/// False once Reset stops the timer or AttemptDelay has elapsed, which lets the next poll
		/// act.
		/// </summary>
		public bool IsCycling => _CycleTimer.IsRunning && _CycleTimer.Elapsed < AttemptDelay;

		private IMSController _IMSController => ValveParameters.IMSController;

		public int StepsPerFullRotation { get; private set; }

		public string StatusMessage
		{
			get => _StatusMessage;
			protected set => SetProperty(ref _StatusMessage, value);
		}

		public double VoltageCap => ValveParameters.VoltageCap;

		protected byte AttemptCount { get; private set; }

		protected void IncrementAttempt() => AttemptCount++;

		protected int LastMoveDirection { get; private set; }

		protected double StepsPerVolt { get; private set; }

		protected ValveParametersModelBase ValveParameters { get; }

		public void Communicate()
		{
			_IMSController?.Communicate();
		}

		public void MoveValveXSteps(long steps)
		{
			WriteCommand(IMSCommands.MR, steps.ToString());
		}

		public void PrintAllParameters()
		{
			WriteCommand(IMSCommands.PR, "AL");
		}

		public void Refresh()
		{
			_IMSController?.Refresh();
		}

		/// <summary>
		/// Never negative for readings within 0..VoltageCap, so a valve using this version always
		/// turns the same way. Example with a 5 V cap: current 1.0 and target 4.0 give 5 - 4 + 1 =
		/// 2.0, going the long way round instead of -3.0.
		/// </summary>
		protected virtual double GetVoltageDifference(double currentVoltage, double targetVoltage)
		{
			// if the movement is from 0 to Max_voltage
			if (targetVoltage > currentVoltage)
				return VoltageCap - targetVoltage + currentVoltage;

			return currentVoltage - targetVoltage;
		}

		protected void SetLastMoveDirection(long steps)
		{
			LastMoveDirection = GetMoveDirection(steps);
		}

		protected int GetMoveDirection(long steps)
		{
			if (steps < 0)
				return -1;
			if (steps > 0)
				return 1;

			return 0;
		}

		/// <summary>
		/// The pause happens even when there is no controller, and it blocks the calling thread.
		/// </summary>
		protected void WriteCommand(IMSCommands command, string value)
		{
			_IMSController?.WriteCommand(command, value);
			Thread.Sleep(50); // wait to make sure the command was accepted by the valve
		}

		private void IMSController_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(IsCommunicating))
			{
				SetMessageIfNotCommunicating();
				RaisePropertyChanged(e.PropertyName);
			}
		}

		/// <summary>
		/// Clears the status only when it still holds the not-communicating text, so other messages
		/// survive a reconnect.
		/// </summary>
		private void SetMessageIfNotCommunicating()
		{
			if (!IsCommunicating)
			{
				StatusMessage = NOT_COMMUNICATING_ERROR_MESSAGE;
			}
			else if (!string.IsNullOrEmpty(StatusMessage) && StatusMessage.Equals(NOT_COMMUNICATING_ERROR_MESSAGE))
			{
				StatusMessage = string.Empty;
			}
		}

		/// <summary>
		/// Sets default values if parameters are null
		/// </summary>
		/// <param name="valveParameters"></param>
		private void ValidateValveParameters(ValveParametersModelBase valveParameters)
		{
			if (valveParameters == null)
				return;

			// Each non-positive setting is overwritten with its default constant on the caller's
			// own parameter object; positive values are kept.
			if (valveParameters.VoltageWindow <= 0)
				valveParameters.VoltageWindow = IMSConstants.ROTARY_VALVE_DEFAULT_VOLTAGE_WINDOW;

			if (valveParameters.MaxAttemptsCount <= 0)
				valveParameters.MaxAttemptsCount = IMSConstants.ROTARY_VALVE_DEFAULT_MAX_ATTEMPTS;

			if (valveParameters.AttemptDelay.TotalSeconds <= 0)
				valveParameters.AttemptDelay = TimeSpan.FromSeconds(IMSConstants.ROTARY_VALVE_DEFAULT_ATTEMPT_DELAY_SECS);

			if (valveParameters.StepsPerFullRotation <= 0)
				valveParameters.StepsPerFullRotation = IMSConstants.ROTARY_VALVE_DEFAULT_STEPS_PER_FULL_ROTATION;

			if (valveParameters.VoltageCap <= 0)
				valveParameters.VoltageCap = IMSConstants.ROTARY_VALVE_DEFAULT_VOLTAGE_CAP;
		}

		public void SetRunCurrent(byte value)
		{
			// Writes straight to the controller, without the null check or the 50 ms pause of
			// WriteCommand.
			_IMSController.WriteCommand(IMSCommands.RC, value.ToString());
		}
	}
}
