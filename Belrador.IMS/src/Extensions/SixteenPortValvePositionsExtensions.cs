/*
 * Turns sixteen-port valve positions into text and passes voltage and stepping queries through to
 * SixteenPortValvePositionsHelper. GetDisplayName and AsString each switch over Unknown and the
 * positions Zero to Sixteen. Unlike the eight-port extensions they have no half positions, and
 * both return "Error" for an unlisted value. Next and previous positions come from the helper's
 * own GetNextPosition and GetPreviousPosition rather than from half-step methods.
 */
using Belrador.IMS.Enums;
using Belrador.IMS.Valves.SixteenPortValve;

namespace Belrador.IMS.Extensions
{
    public static class SixteenPortValvePositionsExtensions
    {
        /// <summary>
        /// Gives "Position n" for each numbered member, for example Twelve to "Position 12" and
        /// Zero to "Position 0", so there are seventeen numbered labels. Unknown gets the plain
        /// word instead.
        /// </summary>
        public static string GetDisplayName(this SixteenPortValvePositions position)
        {
            switch (position)
            {
                case SixteenPortValvePositions.Unknown:
                    return "Unknown";
                case SixteenPortValvePositions.Zero:
                    return "Position 0";
                case SixteenPortValvePositions.One:
                    return "Position 1";
                case SixteenPortValvePositions.Two:
                    return "Position 2";
                case SixteenPortValvePositions.Three:
                    return "Position 3";
                case SixteenPortValvePositions.Four:
                    return "Position 4";
                case SixteenPortValvePositions.Five:
                    return "Position 5";
                case SixteenPortValvePositions.Six:
                    return "Position 6";
                case SixteenPortValvePositions.Seven:
                    return "Position 7";
                case SixteenPortValvePositions.Eight:
                    return "Position 8";
                case SixteenPortValvePositions.Nine:
                    return "Position 9";
                case SixteenPortValvePositions.Ten:
                    return "Position 10";
                case SixteenPortValvePositions.Eleven:
                    return "Position 11";
                case SixteenPortValvePositions.Twelve:
                    return "Position 12";
                case SixteenPortValvePositions.Thirteen:
                    return "Position 13";
                case SixteenPortValvePositions.Fourteen:
                    return "Position 14";
                case SixteenPortValvePositions.Fifteen:
                    return "Position 15";
                case SixteenPortValvePositions.Sixteen:
                    return "Position 16";
            }

            // Only reached for a value outside the listed members, such as an out-of-range integer
            // cast to the enum.
            return "Error";
        }

        /// <summary>
        /// Target voltage, off-position status and both voltage window bounds are all delegated
        /// unchanged to the helper.
        /// </summary>
        internal static double GetTargetVoltage(this SixteenPortValvePositions position)
        {
            return SixteenPortValvePositionsHelper.GetTargetVoltage(position);
        }

        internal static bool GetIsOffPosition(this SixteenPortValvePositions position)
        {
            return SixteenPortValvePositionsHelper.GetIsOffPosition(position);
        }

        /// <summary>
        /// Stepping delegates to the helper's GetNextPosition, whereas the eight-port extensions
        /// call that helper's half-step methods.
        /// </summary>
        internal static SixteenPortValvePositions GetNextPosition(this SixteenPortValvePositions position)
        {
            return SixteenPortValvePositionsHelper.GetNextPosition(position);
        }

        /// <summary>
        /// The previous position likewise comes from the helper's GetPreviousPosition.
        /// </summary>
        internal static SixteenPortValvePositions GetPreviousPosition(this SixteenPortValvePositions position)
        {
            return SixteenPortValvePositionsHelper.GetPreviousPosition(position);
        }

        internal static double GetMinVoltageWindow(this SixteenPortValvePositions position)
        {
            return SixteenPortValvePositionsHelper.GetMinVoltageWindow(position);
        }

        internal static double GetMaxVoltageWindow(this SixteenPortValvePositions position)
        {
            return SixteenPortValvePositionsHelper.GetMaxVoltageWindow(position);
        }

        /// <summary>
        /// Whether the voltage window overlaps is likewise the helper's answer.
        /// </summary>
        internal static bool GetDoesVoltageWindowOverlap(this SixteenPortValvePositions position)
        {
            return SixteenPortValvePositionsHelper.GetDoesVoltageWindowOverlap(position);
        }

        /// <summary>
        /// Gives the bare numeric text of the same members, for example Sixteen to "16". Keep it in
        /// step with GetDisplayName when members change.
        /// </summary>
        public static string AsString(this SixteenPortValvePositions position)
        {
            switch (position)
            {
                case SixteenPortValvePositions.Unknown:
                    return "Unknown";
                case SixteenPortValvePositions.Zero:
                    return "0";
                case SixteenPortValvePositions.One:
                    return "1";
                case SixteenPortValvePositions.Two:
                    return "2";
                case SixteenPortValvePositions.Three:
                    return "3";
                case SixteenPortValvePositions.Four:
                    return "4";
                case SixteenPortValvePositions.Five:
                    return "5";
                case SixteenPortValvePositions.Six:
                    return "6";
                case SixteenPortValvePositions.Seven:
                    return "7";
                case SixteenPortValvePositions.Eight:
                    return "8";
                case SixteenPortValvePositions.Nine:
                    return "9";
                case SixteenPortValvePositions.Ten:
                    return "10";
                case SixteenPortValvePositions.Eleven:
                    return "11";
                case SixteenPortValvePositions.Twelve:
                    return "12";
                case SixteenPortValvePositions.Thirteen:
                    return "13";
                case SixteenPortValvePositions.Fourteen:
                    return "14";
                case SixteenPortValvePositions.Fifteen:
                    return "15";
                case SixteenPortValvePositions.Sixteen:
                    return "16";
            }

            // Same fallback as GetDisplayName for values that have no case.
            return "Error";
        }
    }
}
