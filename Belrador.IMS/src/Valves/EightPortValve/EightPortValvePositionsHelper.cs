/*
 * Computes fixed geometry for an eight-port valve with sixteen stops: the eight ports and the half
 * positions between them, held in a ring-ordered list. Target voltages come from that list order.
 * Each position's acceptance window is its target ±0.07 V, wrapped into the 0–5 V range. The
 * half-step helpers move one entry along the ring and wrap at either end.
 */
using Belrador.IMS.Enums;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrador.IMS.Valves.EightPortValve
{
	public static class EightPortValvePositionsHelper
	{
		private const double FIRST_POSITION_VOLTAGE = 4.9375;
		private const double MAX_VOLTAGE = 5d;
		private const double MIN_VOLTAGE = 0d;
		private const double POSITION_OFFSET = 0.3125;
		private const double VOLTAGE_WINDOW = 0.07;
		private static IList<EightPortValvePositions> _OrderedPositions = GetOrderedPositionList();
		/// <summary>
		/// Must stay declared after _OrderedPositions, because static fields initialise in textual
		/// order and GetTargetVoltageByPosition iterates that list.
		/// </summary>
		private static ReadOnlyDictionary<EightPortValvePositions, double> _TargetVoltageByPosition = GetTargetVoltageByPosition();

		public static EightPortValvePositions GetHalfPositionBack(EightPortValvePositions currentPosition)
		{
			if (currentPosition == EightPortValvePositions.Unknown)
				return EightPortValvePositions.Unknown;

			// Stepping back from Zero wraps to Eight.
			if (currentPosition == _OrderedPositions.First())
				return _OrderedPositions.Last();

			int currentIndex = _OrderedPositions.IndexOf(currentPosition);
			return _OrderedPositions[currentIndex - 1];
		}

		/// <summary>
		/// Only the eight whole ports are on-positions; Zero, every half position and Unknown count
		/// as off.
		/// </summary>
		public static bool GetIsOffPosition(EightPortValvePositions position)
		{
			switch (position)
			{
				case EightPortValvePositions.One:
				case EightPortValvePositions.Two:
				case EightPortValvePositions.Three:
				case EightPortValvePositions.Four:
				case EightPortValvePositions.Five:
				case EightPortValvePositions.Six:
				case EightPortValvePositions.Seven:
				case EightPortValvePositions.Eight:
					return false;
				default:
					return true;
			}
		}

		public static EightPortValvePositions GetHalfPositionForward(EightPortValvePositions currentPosition)
		{
			if (currentPosition == EightPortValvePositions.Unknown)
				return EightPortValvePositions.Unknown;

			if (currentPosition == _OrderedPositions.Last())
				return _OrderedPositions.First();

			int currentIndex = _OrderedPositions.IndexOf(currentPosition);
			return _OrderedPositions[currentIndex + 1];
		}

		public static double GetTargetVoltage(EightPortValvePositions position)
		{
			if (position == EightPortValvePositions.Unknown)
				return -1d;

			if (_TargetVoltageByPosition.TryGetValue(position, out double voltage))
				return voltage;

			// Positions missing from the table get 0, while Unknown gets -1 above.
			return MIN_VOLTAGE;
		}

		internal static double GetMinVoltageWindow(EightPortValvePositions position)
		{
			if (position == EightPortValvePositions.Unknown)
				return -1d;

			double voltage = GetTargetVoltage(position);
			// Target minus 0.07 V, wrapped by adding 5 V if it falls below 0. For example, Eight
			// at 0.25 gives 0.18, which needs no wrap.
			double output = voltage - VOLTAGE_WINDOW;
			if (output < MIN_VOLTAGE)
				return output + MAX_VOLTAGE;
			else if (output > MAX_VOLTAGE)
				return output - MAX_VOLTAGE;
			return output;
		}

		internal static bool GetDoesVoltageWindowOverlap(EightPortValvePositions position)
		{
			if (position == EightPortValvePositions.Unknown)
				return false;
			double minVoltage = GetMinVoltageWindow(position);
			double maxVoltage = GetMaxVoltageWindow(position);
			// A minimum above the maximum means the window straddles the seam from 5 V back to 0
			// V. In this table that holds only for Zero.
			if (minVoltage > maxVoltage)
				return true;
			return false;
		}

		internal static double GetMaxVoltageWindow(EightPortValvePositions position)
		{
			if (position == EightPortValvePositions.Unknown)
				return -1;

			double voltage = GetTargetVoltage(position);
			// Zero's target of 4.9375 plus 0.07 is 5.0075, wrapped to 0.0075. No other entry's
			// window crosses 0 or 5 V.
			double output = voltage + VOLTAGE_WINDOW;
			if (output < MIN_VOLTAGE)
				return output + MAX_VOLTAGE;
			else if (output > MAX_VOLTAGE)
				return output - MAX_VOLTAGE;
			return output;
		}
		/// <summary>
		/// Each step down the list lowers the target by 0.3125 V. Index 1 (Zero) is 4.9375, index 2
		/// (One) is 4.625, and index 16 (Eight) is 4.9375 - 15 × 0.3125 = 0.25.
		/// </summary>
		private static double CalculateTargetVoltage(int position) => FIRST_POSITION_VOLTAGE - (POSITION_OFFSET * (position - 1));

		private static IList<EightPortValvePositions> GetOrderedPositionList()
		{
			var list = new List<EightPortValvePositions>();
			list.Add(EightPortValvePositions.Zero);
			list.Add(EightPortValvePositions.One);
			list.Add(EightPortValvePositions.OneDotFive);
			list.Add(EightPortValvePositions.Two);
			list.Add(EightPortValvePositions.TwoDotFive);
			list.Add(EightPortValvePositions.Three);
			list.Add(EightPortValvePositions.ThreeDotFive);
			list.Add(EightPortValvePositions.Four);
			list.Add(EightPortValvePositions.FourDotFive);
			list.Add(EightPortValvePositions.Five);
			list.Add(EightPortValvePositions.FiveDotFive);
			list.Add(EightPortValvePositions.Six);
			list.Add(EightPortValvePositions.SixDotFive);
			list.Add(EightPortValvePositions.Seven);
			list.Add(EightPortValvePositions.SevenDotFive);
			list.Add(EightPortValvePositions.Eight);

			return list.AsReadOnly();
		}

		private static ReadOnlyDictionary<EightPortValvePositions, double> GetTargetVoltageByPosition()
		{
			var output = new Dictionary<EightPortValvePositions, double>();

			int position = 0;
			foreach (var item in _OrderedPositions)
			{
				if (item.Equals(EightPortValvePositions.Unknown))
					continue;

				// The counter reaches 1 at the first entry, so Zero, not One, gets
				// FIRST_POSITION_VOLTAGE.
				position++;
				output.Add(item, CalculateTargetVoltage(position));
			}

			return new ReadOnlyDictionary<EightPortValvePositions, double>(output);
		}
	}
}
