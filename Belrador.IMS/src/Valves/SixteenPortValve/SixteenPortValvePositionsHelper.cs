/*
 * Describes the sixteen-port valve's feedback voltage scale. Each numbered position has a target
 * voltage, with One highest and each later position a fixed step lower, plus a band around the
 * target that counts as being at that position. The voltages are computed once, when the type is
 * first used, into a read-only dictionary that GetTargetVoltage and the window methods read from.
 * The positions also form a ring from One to Sixteen, walked by GetNextPosition and
 * GetPreviousPosition. Zero and Unknown are treated as off throughout: they have no voltage (-1)
 * and no neighbours.
 */
using Belrador.IMS.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace Belrador.IMS.Valves.SixteenPortValve
{
    public static class SixteenPortValvePositionsHelper
    {
        #region Fields

        /// <summary>
        /// The target for position N is 4.84 - 0.312 × (N - 1). One is 4.84, Two is 4.528 and
        /// Sixteen is about 0.16, all inside the 0 to 5 V range.
        /// </summary>
        private const double FIRST_POSITION_VOLTAGE = 4.84;
        private const double POSITION_OFFSET = 0.312;
        private const double MAX_VOLTAGE = 5.0;
        private const double MIN_VOLTAGE = 0.0;
        /// <summary>
        /// Half-width of the acceptance band. At 0.07, the bands of adjacent positions, whose
        /// targets are 0.312 apart, do not touch.
        /// </summary>
        private const double VOLTAGE_WINDOW = 0.07;
        /// <summary>
        /// Static fields initialise in text order. If the dictionary builder ever reads this list,
        /// this field must stay above it.
        /// </summary>
        private static IList<SixteenPortValvePositions> _OrderedPositions = GetOrderedPositions();
        private static ReadOnlyDictionary<SixteenPortValvePositions, double> _TargetVoltageByPosition = GetTargetVoltageByPosition();

        #endregion

        #region Methods

        /// <summary>
        /// True when a band wraps past the 0 or 5 V edge, which shows up as a folded lower bound
        /// above the folded upper bound. A target of 0.03 would give a min of 4.96 and a max of
        /// 0.10, so the result would be true. With the present constants every band stays between
        /// about 0.09 and 4.91, so each position returns false.
        /// </summary>
        internal static bool GetDoesVoltageWindowOverlap(SixteenPortValvePositions position)
        {
            if (position == SixteenPortValvePositions.Unknown ||
                position == SixteenPortValvePositions.Zero)
                return false;

            var minVoltage = GetMinVoltageWindow(position);

            var maxVoltage = GetMaxVoltageWindow(position);

            if (minVoltage > maxVoltage)
                return true;

            return false;
        }

        /// <summary>
        /// Zero and Unknown both count as off, so a position that could not be read is treated the
        /// same as a deliberate off state.
        /// </summary>
        public static bool GetIsOffPosition(SixteenPortValvePositions position)
        {
            if (position == SixteenPortValvePositions.Zero ||
                position == SixteenPortValvePositions.Unknown)
                return true;

            return false;
        }

        /// <summary>
        /// Lower edge of the band, folded back into 0 to 5 by adding or subtracting 5 V when it
        /// falls outside. For One it is 4.84 - 0.07 = 4.77, and for Sixteen about 0.09. Zero and
        /// Unknown get -1, which lies outside every real band.
        /// </summary>
        internal static double GetMinVoltageWindow(SixteenPortValvePositions position)
        {
            if (position == SixteenPortValvePositions.Unknown ||
                position == SixteenPortValvePositions.Zero)
                return -1;

            var targetVoltage = GetTargetVoltage(position);

            var val = targetVoltage - VOLTAGE_WINDOW;

            if (val < MIN_VOLTAGE)
                return val + MAX_VOLTAGE;

            else if (val > MAX_VOLTAGE)
                return val - MAX_VOLTAGE;

            return val;
        }

        /// <summary>
        /// Upper edge of the band, folded the same way as the lower edge. One gives 4.91 and
        /// Sixteen about 0.23.
        /// </summary>
        internal static double GetMaxVoltageWindow(SixteenPortValvePositions position)
        {
            if (position == SixteenPortValvePositions.Unknown ||
                           position == SixteenPortValvePositions.Zero)
                return -1;

            var targetVoltage = GetTargetVoltage(position);

            var val = targetVoltage + VOLTAGE_WINDOW;

            if (val < MIN_VOLTAGE)
                return val + MAX_VOLTAGE;

            else if (val > MAX_VOLTAGE)
                return val - MAX_VOLTAGE;

            return val;
        }

        /// <summary>
        /// Moves to the following position in the ring, which lowers the target voltage by one
        /// step; Sixteen wraps to One. Any exception from the lookup is written to the debug output
        /// and turned into Unknown.
        /// </summary>
        public static SixteenPortValvePositions GetNextPosition(SixteenPortValvePositions currentPosition)
        {
            if (currentPosition == SixteenPortValvePositions.Unknown ||
                currentPosition == SixteenPortValvePositions.Zero)
                return SixteenPortValvePositions.Unknown;

            try
            {
                if (currentPosition.Equals(_OrderedPositions.Last()))
                    return _OrderedPositions.First();

                var index = _OrderedPositions.IndexOf(currentPosition);

                return _OrderedPositions[index + 1];
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);

                return SixteenPortValvePositions.Unknown;
            }
        }

        /// <summary>
        /// Moves back one position, which raises the target voltage; One wraps to Sixteen. A value
        /// absent from the ring makes the index lookup fail, and the catch turns that into Unknown.
        /// </summary>
        public static SixteenPortValvePositions GetPreviousPosition(SixteenPortValvePositions currentPosition)
        {
            if (currentPosition == SixteenPortValvePositions.Unknown ||
                          currentPosition == SixteenPortValvePositions.Zero)
                return SixteenPortValvePositions.Unknown;


            try
            {
                if (currentPosition == _OrderedPositions.First())
                    return _OrderedPositions.Last();

                var index = _OrderedPositions.IndexOf(currentPosition);

                return _OrderedPositions[index - 1];
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);

                return SixteenPortValvePositions.Unknown;
            }
        }

        /// <summary>
        /// Reads the precomputed table. Zero and Unknown give -1, an enum value missing from the
        /// table gives 0, and all others give their stored voltage.
        /// </summary>
        public static double GetTargetVoltage(SixteenPortValvePositions position)
        {
            if (position == SixteenPortValvePositions.Unknown ||
                position == SixteenPortValvePositions.Zero)
                return -1;

            if (_TargetVoltageByPosition.TryGetValue(position, out double result))
                return result;

            return 0;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Uses the position number from SixteenPortValvePositionsConverter. For Five that gives
        /// 4.84 - 0.312 × 4 = 3.592.
        /// </summary>
        private static double CalculateTargetVoltage(SixteenPortValvePositions position)
        {
            var intPos = SixteenPortValvePositionsConverter.ConvertToInt32(position);

            return FIRST_POSITION_VOLTAGE - (POSITION_OFFSET * (intPos - 1));
        }

        private static IList<SixteenPortValvePositions> GetOrderedPositions()
        {
            return new List<SixteenPortValvePositions>()
            {
                SixteenPortValvePositions.One,
                SixteenPortValvePositions.Two,
                SixteenPortValvePositions.Three,
                SixteenPortValvePositions.Four,
                SixteenPortValvePositions.Five,
                SixteenPortValvePositions.Six,
                SixteenPortValvePositions.Seven,
                SixteenPortValvePositions.Eight,
                SixteenPortValvePositions.Nine,
                SixteenPortValvePositions.Ten,
                SixteenPortValvePositions.Eleven,
                SixteenPortValvePositions.Twelve,
                SixteenPortValvePositions.Thirteen,
                SixteenPortValvePositions.Fourteen,
                SixteenPortValvePositions.Fifteen,
                SixteenPortValvePositions.Sixteen,
            }.AsReadOnly();
        }

        /// <summary>
        /// Builds one entry for each enum value except Unknown and Zero, so no voltage is computed
        /// at call time.
        /// </summary>
        private static ReadOnlyDictionary<SixteenPortValvePositions, double> GetTargetVoltageByPosition()
        {
            var dictionary = new Dictionary<SixteenPortValvePositions, double>();

            foreach (SixteenPortValvePositions position in Enum.GetValues(typeof(SixteenPortValvePositions)))
            {
                if (position.Equals(SixteenPortValvePositions.Unknown) ||  // UNKNOWN Position must not be added to dictionary
                    position.Equals(SixteenPortValvePositions.Zero)) // OFF Position must not be added to dictionary
                    continue;

                dictionary.Add(position, CalculateTargetVoltage(position));
            }

            return new ReadOnlyDictionary<SixteenPortValvePositions, double>(dictionary);
        }

        #endregion
    }
}
