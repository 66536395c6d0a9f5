/*
 * Drives a two-way valve toward one of three voltage bands (upper, off, lower) set in its
 * parameters. The constructor copies the band limits and targets into bindable properties, and
 * GetPosition classifies a reading into a band. MoveThenPollForSuccess is called repeatedly and
 * uses SetValvePosition to either confirm the band or send one stepper move toward that band's
 * target voltage. Backlash padding is added when a move reverses direction. Attempt counting,
 * cycle-delay timing and logging come from ValveControllerBase.
 */
using Belrador.IMS.Constants;
using Belrador.IMS.Enums;
using Belrador.IMS.Valves.Exceptions;
using Belrador.IMS.Valves.TwoWayValves;
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace Belrador.IMS.Valves.Base
{
	public abstract class TwoWayValveControllerBase : ValveControllerBase<TwoWayValveParametersModel>
	{
		private double _LowerFlowVoltage;
		private double _LowerOffVoltage;
		private double _LowerStallVoltage;
		private double _TargetLower;
		private double _TargetOff;
		private double _TargetUpper;
		private double _UpperFlowVoltage;
		private double _UpperOffVoltage;
		private double _UpperStallVoltage;

		public TwoWayValveControllerBase(TwoWayValveParametersModel valveParameters) : base(valveParameters)
		{
			SetBackLashOffset(valveParameters.BackLashOffset);
			LowerFlowVoltage = valveParameters.LowerFlowVoltage;
			LowerOffVoltage = valveParameters.LowerOffVoltage;
			LowerStallVoltage = valveParameters.LowerStallVoltage;
			TargetLower = valveParameters.TargetLower;
			TargetUpper = valveParameters.TargetUpper;
			TargetOff = valveParameters.TargetOff;
			UpperFlowVoltage = valveParameters.UpperFlowVoltage;
			UpperOffVoltage = valveParameters.UpperOffVoltage;
			UpperStallVoltage = valveParameters.UpperStallVoltage;

			// Runs after the copies above: SetBackLashOffset has already clamped a non-positive
			// configured offset to 1, and this call replaces that 1 with the library default.
			ValidateTwoWayValveParameters();
		}

		private void ValidateTwoWayValveParameters()
		{
			// Reads the configured value, since SetBackLashOffset has already clamped the
			// controller's own offset to at least 1.
			if (ValveParameters.BackLashOffset <= 0)
				SetBackLashOffset(IMSConstants.ROTARY_VALVE_DEFAULT_BACK_LASH_OFFSET);
		}

		public int BackLashOffset { get; private set; }

		/// <summary>
		/// Clamps to at least 1, so 0 or -5 become 1, and a one-step reversal is never padded.
		/// </summary>
		public void SetBackLashOffset(int offset)
		{
			if (offset < 1)
				offset = 1;

			BackLashOffset = offset;
		}

		public double LowerFlowVoltage
		{
			get => _LowerFlowVoltage;
			set => SetProperty(ref _LowerFlowVoltage, value);
		}

		public double LowerOffVoltage
		{
			get => _LowerOffVoltage;
			set => SetProperty(ref _LowerOffVoltage, value);
		}

		public double LowerStallVoltage
		{
			get => _LowerStallVoltage;
			set => SetProperty(ref _LowerStallVoltage, value);
		}

		public double TargetLower
		{
			get => _TargetLower;
			set => SetProperty(ref _TargetLower, value);
		}

		public double TargetOff
		{
			get => _TargetOff;
			set => SetProperty(ref _TargetOff, value);
		}

		public double TargetUpper
		{
			get => _TargetUpper;
			set => SetProperty(ref _TargetUpper, value);
		}

		public double UpperFlowVoltage
		{
			get => _UpperFlowVoltage;
			set => SetProperty(ref _UpperFlowVoltage, value);
		}

		public double UpperOffVoltage
		{
			get => _UpperOffVoltage;
			set => SetProperty(ref _UpperOffVoltage, value);
		}

		public double UpperStallVoltage
		{
			get => _UpperStallVoltage;
			set => SetProperty(ref _UpperStallVoltage, value);
		}

		/// <summary>
		/// Returns null for Unknown or any unlisted value. SetValvePosition treats null as nothing
		/// to do, and the failure path reports it as 0.
		/// </summary>
		public double? GetTargetVoltage(TwoWayValvePositions position)
		{
			switch (position)
			{
				case TwoWayValvePositions.UpperVoltage:
					return TargetUpper;

				case TwoWayValvePositions.Off:
					return TargetOff;

				case TwoWayValvePositions.LowerVoltage:
					return TargetLower;

				case TwoWayValvePositions.Unknown:
				default:
					return null;
			}
		}

		private void LogAttempt(TwoWayValvePositions position, double currentVoltage, int attempt)
		{
			var sb = new StringBuilder();
			sb.AppendLine($"Attempt {AttemptCount} - Moving to position {GetPositionName(position)}, current voltage is {currentVoltage}");

			WriteToLog(sb.ToString());
		}

		private void LogFailure(string message, TwoWayValvePositions position, double currentVoltage, int attempt)
		{
			var sb = new StringBuilder();
			sb.AppendLine(GetValveInfoString());
			sb.AppendLine($"FAILURE on Attempt {attempt} - Moving to position {GetPositionName(position)}, current voltage is {currentVoltage}");
			sb.AppendLine($"Message:");
			sb.Append(message);
			sb.AppendLine("Target position information:");
			sb.AppendLine(GetPositionInfoString(position));
			WriteToLog(sb.ToString());
		}

		private void LogSuccess(TwoWayValvePositions position, double currentVoltage, int attempt)
		{
			var sb = new StringBuilder();
			sb.AppendLine(GetValveInfoString());
			sb.AppendLine($"SUCCESS on Attempt {attempt} - Moving to position {GetPositionName(position)}, current voltage is {currentVoltage}");
			sb.AppendLine("Target position information:");
			sb.AppendLine(GetPositionInfoString(position));

			WriteToLog(sb.ToString());
		}

		/// <summary>
		/// Rounds to three decimals, then tests the upper, off and lower bands in that order, each
		/// inclusive; the first match wins if bands overlap. Readings beyond the stall limits still
		/// count as the nearest end band. Example with lower stall 0.5, lower flow 1.0, off
		/// 2.0–3.0, upper flow 4.0 and upper stall 4.5: 0.2 is LowerVoltage, 2.5 is Off, 4.8 is
		/// UpperVoltage, and 1.5 falls in a gap and is Unknown.
		/// </summary>
		public TwoWayValvePositions GetPosition(double voltage)
		{
			double value = Math.Round(voltage, 3);

			if (value <= UpperStallVoltage & value >= UpperFlowVoltage)
			{
				return TwoWayValvePositions.UpperVoltage;
			}
			else if (value <= UpperOffVoltage & value >= LowerOffVoltage)
			{
				return TwoWayValvePositions.Off;
			}
			else if (value <= LowerFlowVoltage & value >= LowerStallVoltage)
			{
				return TwoWayValvePositions.LowerVoltage;
			}
			//voltage is just under LowerStallVoltage
			else if (value <= LowerStallVoltage)
			{
				return TwoWayValvePositions.LowerVoltage;
			}
			//voltage is just above UpperStallVoltage
			else if (value >= UpperStallVoltage)
			{
				return TwoWayValvePositions.UpperVoltage;
			}
			else
			{
				return TwoWayValvePositions.Unknown;
			}
		}

		private string GetPositionInfoString(TwoWayValvePositions position)
		{
			return $"{GetPositionName(position)} - Target Volt.[{GetTargetVoltage(position)}] Lower Window[{GetLowerWindow(position)}] Upper Window[{GetUpperWindow(position)}]";
		}

		private string GetValveInfoString()
		{
			return $"Name[{Name}] StepsPerFullRotation[{StepsPerFullRotation}] BackLashOffset[{BackLashOffset}] Voltage Cap[{VoltageCap}] Max Attempts[{ValveParameters.MaxAttemptsCount}]";
		}

		public string GetPositionName(TwoWayValvePositions position)
		{
			switch (position)
			{
				case TwoWayValvePositions.UpperVoltage:
					return ValveParameters.UpperVoltageName;

				case TwoWayValvePositions.Off:
					return "Off";

				case TwoWayValvePositions.LowerVoltage:
					return ValveParameters.LowerVoltageName;

				case TwoWayValvePositions.Unknown:
				default:
					return "Unknown";
			}
		}

		/// <summary>
		/// Gives, as text for the logs, the low bound of the band GetPosition uses for each
		/// position.
		/// </summary>
		private string GetLowerWindow(TwoWayValvePositions position)
		{
			switch (position)
			{
				case TwoWayValvePositions.UpperVoltage:
					return UpperFlowVoltage.ToString();

				case TwoWayValvePositions.Off:
					return LowerOffVoltage.ToString();

				case TwoWayValvePositions.LowerVoltage:
					return LowerStallVoltage.ToString();

				case TwoWayValvePositions.Unknown:
				default:
					return "Unknown";
			}
		}

		/// <summary>
		/// Gives the high bound that pairs with GetLowerWindow.
		/// </summary>
		private string GetUpperWindow(TwoWayValvePositions position)
		{
			switch (position)
			{
				case TwoWayValvePositions.UpperVoltage:
					return UpperStallVoltage.ToString();

				case TwoWayValvePositions.Off:
					return UpperOffVoltage.ToString();

				case TwoWayValvePositions.LowerVoltage:
					return LowerFlowVoltage.ToString();

				default:
					return "Unknown";
			}
		}

		public string GetPositionName(double voltage)
		{
			return GetPositionName(GetPosition(voltage));
		}

		/// <summary>
		/// Compares classifications, not voltages, so any reading inside the target's band counts.
		/// Unknown matches only a reading that falls in a gap between bands.
		/// </summary>
		public bool GetIsAtPosition(TwoWayValvePositions position, double voltage)
		{
			return position == GetPosition(voltage);
		}

		/// <summary>
		/// Order matters: the failure test runs first, then the cycle wait, then SetValvePosition,
		/// which either confirms the band or sends one move. With MaxAttemptsCount 3, three moves
		/// are sent. The next poll after the third delay throws if the reading still misses the
		/// band.
		/// </summary>
		public bool MoveThenPollForSuccess(TwoWayValvePositions targetPosition, double currentVoltage)
		{
			//each one of these conditions tells us this method is complete
			if (AttemptCount >= ValveParameters.MaxAttemptsCount && !IsCycling && !GetIsAtPosition(targetPosition, currentVoltage))
			{
				//this is a failure state, need user intervention
				byte attempt = AttemptCount;
				// Kept in a local because Reset below blanks StatusMessage. The attempt number is
				// copied for the same reason, since Reset zeroes AttemptCount.
				string message = StatusMessage = $"Max Attempts Exceeded. RV:{currentVoltage}";
				LogFailure(StatusMessage, targetPosition, currentVoltage, attempt);
				Reset();
				throw new RotaryValveException(message, ValveParameters.Name, currentVoltage, GetTargetVoltage(targetPosition).GetValueOrDefault(), GetPositionName(targetPosition), attempt);
			}

			//to prevent move spamming we check to see if valve has moved in last = AttemptDelay
			if (IsCycling)
			{
				StatusMessage = CyclingMessage;
				return false;
			}

			//done
			if (SetValvePosition(targetPosition, currentVoltage))
			{
				LogSuccess(targetPosition, currentVoltage, AttemptCount);

				Reset();
				StatusMessage = "Success - Valve at target position";
				return true;
			}

			// SetValvePosition has already sent the move, so the timer starts here. IsCycling then
			// blocks further moves until AttemptDelay passes.
			StartCycleTimer();
			IncrementAttempt();
			LogAttempt(targetPosition, currentVoltage, AttemptCount);

			return false;
		}

		/// <summary>
		/// Padding is needed only when this move reverses the previous one and is longer than the
		/// offset. A zero move, no earlier move, the same direction or a short reversal all skip
		/// it.
		/// </summary>
		private bool RequiresBackLashOffset(long stepsToMove)
		{
			if (stepsToMove == 0)
				return false;
			if (LastMoveDirection == 0)
				return false;
			if (LastMoveDirection == GetMoveDirection(stepsToMove))
				return false;
			if (Math.Abs(stepsToMove) <= BackLashOffset)
				return false;

			return true;
		}

		/// <summary>
		/// Adds BackLashOffset to the magnitude and keeps the sign. Example: after a positive move,
		/// raw steps of -200 with offset 20 become -220, while raw -15 with the same offset stays
		/// -15.
		/// </summary>
		protected override long GetStepsToMove(double targetVoltage, double currentVoltage)
		{
			long stepsToMove = base.GetStepsToMove(targetVoltage, currentVoltage);

			if (RequiresBackLashOffset(stepsToMove))
			{
				long stepsBeforeBackLash = stepsToMove;
				int direction = GetMoveDirection(stepsToMove);
				stepsToMove = (Math.Abs(stepsToMove) + BackLashOffset) * direction;

				// Debug.WriteLine is compiled only into DEBUG builds.
				Debug.WriteLine($"{DateTime.Now.ToString()} - Name: {Name} Target: {targetVoltage} Current: {currentVoltage} BeforeBackLash: {stepsBeforeBackLash} AfterBackLash: {stepsToMove} BackLashOffset: {BackLashOffset}");
			}

			return stepsToMove;
		}

		/// <summary>
		/// Returns true when there is nothing to do: an Unknown target with no voltage, or a
		/// reading already in the target band. Otherwise it sends one move and returns false.
		/// </summary>
		private bool SetValvePosition(TwoWayValvePositions position, double voltage)
		{
			var readValue = Math.Round(voltage, 3);
			var target = GetTargetVoltage(position);
			if (target == null) return true;

			if (GetPosition(voltage).Equals(position))
				return true;

			long steps = GetStepsToMove(target.Value, readValue);
			// Recorded after GetStepsToMove, so the backlash check compares against the previous
			// move, not this one.
			SetLastMoveDirection(steps);
			MoveValveXSteps(steps);
			return false;
		}

		/// <summary>
		/// Returns the plain signed difference, with no wrap-around unlike the base. Current 1.2
		/// and target 3.0 give -1.8, so the valve steps the negative way. At 200 steps per volt
		/// that is -360 steps before backlash.
		/// </summary>
		protected override double GetVoltageDifference(double currentVoltage, double targetVoltage)
		{
			return currentVoltage - targetVoltage;
		}
	}
}
