using Belrador.IMS.RotaryValvePositions;
using Belrador.IMS.Valves.Exceptions;
using Belrador.IMS.Valves.ValveParametersBase;
using System.Text;

namespace Belrador.IMS.Valves.Base
{
	public abstract class OneWayValveControllerBase<TValveParameters> : OneWayValveControllerBase
		where TValveParameters : ValveParametersModelBase
	{
		public OneWayValveControllerBase(TValveParameters valveParameters) : base(valveParameters)
		{
		}

		protected new TValveParameters ValveParameters => base.ValveParameters as TValveParameters;
	}

	public abstract class OneWayValveControllerBase : ValveControllerBase
	{
		public OneWayValveControllerBase(ValveParametersModelBase valveParameters) : base(valveParameters)
		{
		}

		/// <summary>
		/// Succeeds only when the voltage lies inside the target's window; no step count or motion
		/// state is consulted.
		/// </summary>
		public bool GetIsAtPosition(IRotaryValvePosition targetPosition, double currentVoltage)
		{
			if (targetPosition.GetIsVoltageWithinWindow(currentVoltage))
				return true;

			return false;
		}

		private void LogAttempt(IRotaryValvePosition targetPosition, double currentVoltage, int attempt)
		{
			StringBuilder sb = new StringBuilder();
			// Prints the AttemptCount property rather than the attempt parameter; the caller
			// passes the same value.
			sb.AppendLine($"Attempt {AttemptCount} - Moving to position {targetPosition.DisplayName}, current voltage is {currentVoltage}");

			WriteToLog(sb.ToString());
		}

		private void LogFailure(string message, IRotaryValvePosition targetPosition, double currentVoltage, int attempt)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine($"FAILURE on Attempt {attempt} - Moving to position {targetPosition.DisplayName}, current voltage is {currentVoltage}");
			sb.AppendLine($"Message:");
			sb.Append(message);
			sb.AppendLine("Target position information:");
			sb.AppendLine(targetPosition.GetInfoString());
			WriteToLog(sb.ToString());
		}

		private void LogSuccess(IRotaryValvePosition targetPosition, double currentVoltage, int attempt)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine($"SUCCESS on Attempt {attempt} - Moving to position {targetPosition.DisplayName}, current voltage is {currentVoltage}");
			sb.AppendLine("Target position information:");
			sb.AppendLine(targetPosition.GetInfoString());

			WriteToLog(sb.ToString());
		}

		/// <summary>
		/// Meant to be called repeatedly from a polling loop. Each call either throws once the last
		/// allowed move has had its delay and missed the target, waits out the cycle delay, reports
		/// success, or issues one relative move and restarts the delay timer.
		/// </summary>
		public bool MoveThenPollForSuccess(IRotaryValvePosition targetPosition, double currentVoltage)
		{
			//each one of these conditions tells us this method is complete
			if (AttemptCount >= ValveParameters.MaxAttemptsCount && !IsCycling && !targetPosition.GetIsVoltageWithinWindow(currentVoltage))
			{
				//this is a failure state, need user intervention
				byte attempt = AttemptCount;
				string message = StatusMessage = $"Max Attempts Exceeded. RV:{currentVoltage}";
				LogFailure(StatusMessage, targetPosition, currentVoltage, attempt);
				// Resets before throwing so the next call starts again from attempt zero.
				Reset();
				throw new RotaryValveException(message, ValveParameters.Name, currentVoltage, targetPosition.TargetVoltage, targetPosition.PositionAsString, attempt);
			}

			//to prevent move spamming we check to see if valve has moved in last = AttemptDelay
			if (IsCycling)
			{
				StatusMessage = CyclingMessage;
				return false;
			}

			//done
			if (targetPosition.GetIsVoltageWithinWindow(currentVoltage))
			{
				LogSuccess(targetPosition, currentVoltage, AttemptCount);

				Reset();
				StatusMessage = "Success - Valve at target position";
				return true;
			}

			// The count is incremented before the move, so the move issued on attempt N is logged
			// as attempt N.
			IncrementAttempt();
			LogAttempt(targetPosition, currentVoltage, AttemptCount);

			//move to position
			MoveValveXSteps(GetStepsToMove(targetPosition.TargetVoltage, currentVoltage));
			StartCycleTimer();
			return false;
		}
	}
}
