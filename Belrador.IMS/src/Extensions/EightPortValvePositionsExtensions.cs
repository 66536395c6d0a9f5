/*
 * Turns eight-port valve positions into text and exposes position data to the rest of the
 * assembly. AsString gives the bare number and GetDisplayName adds a "Position" prefix; both
 * return "Error" for a value they do not list. The internal members pass each query straight to
 * EightPortValvePositionsHelper. Voltage targets, voltage windows, off-position checks and
 * stepping therefore all come from that helper.
 */
using Belrador.IMS.Enums;
using Belrador.IMS.Valves.EightPortValve;

namespace Belrador.IMS.Extensions
{
    public static class EightPortValvePositionsExtensions
    {
        /// <summary>
        /// Maps whole and half positions to their numeric text, for example FourDotFive to "4.5".
        /// Unknown becomes the word "Unknown" rather than a number.
        /// </summary>
        public static string AsString(this EightPortValvePositions position)
        {
            switch (position)
            {
                case EightPortValvePositions.Unknown:
                    return "Unknown";
                case EightPortValvePositions.Zero:
                    return "0";
                case EightPortValvePositions.One:
                    return "1";
                case EightPortValvePositions.Two:
                    return "2";
                case EightPortValvePositions.Three:
                    return "3";
                case EightPortValvePositions.Four:
                    return "4";
                case EightPortValvePositions.Five:
                    return "5";
                case EightPortValvePositions.Six:
                    return "6";
                case EightPortValvePositions.Seven:
                    return "7";
                case EightPortValvePositions.Eight:
                    return "8";
                case EightPortValvePositions.OneDotFive:
                    return "1.5";
                case EightPortValvePositions.TwoDotFive:
                    return "2.5";
                case EightPortValvePositions.ThreeDotFive:
                    return "3.5";
                case EightPortValvePositions.FourDotFive:
                    return "4.5";
                case EightPortValvePositions.FiveDotFive:
                    return "5.5";
                case EightPortValvePositions.SixDotFive:
                    return "6.5";
                case EightPortValvePositions.SevenDotFive:
                    return "7.5";
            }

            // Reached for any value without a case, such as an integer cast to the enum that
            // matches no member.
            return "Error";
        }

        /// <summary>
        /// Same mapping as AsString with a "Position " prefix, so TwoDotFive gives "Position 2.5".
        /// Keep the two switches in step when a member is added.
        /// </summary>
        public static string GetDisplayName(this EightPortValvePositions position)
        {
            switch (position)
            {
                case EightPortValvePositions.Unknown:
                    return "Unknown";
                case EightPortValvePositions.Zero:
                    return "Position 0";
                case EightPortValvePositions.One:
                    return "Position 1";
                case EightPortValvePositions.Two:
                    return "Position 2";
                case EightPortValvePositions.Three:
                    return "Position 3";
                case EightPortValvePositions.Four:
                    return "Position 4";
                case EightPortValvePositions.Five:
                    return "Position 5";
                case EightPortValvePositions.Six:
                    return "Position 6";
                case EightPortValvePositions.Seven:
                    return "Position 7";
                case EightPortValvePositions.Eight:
                    return "Position 8";
                case EightPortValvePositions.OneDotFive:
                    return "Position 1.5";
                case EightPortValvePositions.TwoDotFive:
                    return "Position 2.5";
                case EightPortValvePositions.ThreeDotFive:
                    return "Position 3.5";
                case EightPortValvePositions.FourDotFive:
                    return "Position 4.5";
                case EightPortValvePositions.FiveDotFive:
                    return "Position 5.5";
                case EightPortValvePositions.SixDotFive:
                    return "Position 6.5";
                case EightPortValvePositions.SevenDotFive:
                    return "Position 7.5";
            }

            return "Error";
        }

        /// <summary>
        /// Returns the helper's answer for whether this position's voltage window overlaps.
        /// </summary>
        internal static bool GetDoesVoltageWindowOverlap(this EightPortValvePositions position)
        {
            return EightPortValvePositionsHelper.GetDoesVoltageWindowOverlap(position);
        }

        /// <summary>
        /// Off-position status also comes straight from the helper.
        /// </summary>
        internal static bool GetIsOffPosition(this EightPortValvePositions position)
        {
            return EightPortValvePositionsHelper.GetIsOffPosition(position);
        }

        /// <summary>
        /// The max and min window bounds and the target voltage below are read from the helper, the
        /// only source these extensions use.
        /// </summary>
        internal static double GetMaxVoltageWindow(this EightPortValvePositions position)
        {
            return EightPortValvePositionsHelper.GetMaxVoltageWindow(position);
        }

        internal static double GetMinVoltageWindow(this EightPortValvePositions position)
        {
            return EightPortValvePositionsHelper.GetMinVoltageWindow(position);
        }

        /// <summary>
        /// Named as the next position but returns the helper's half-position-forward result, so the
        /// step size is whatever that helper defines as a half step.
        /// </summary>
        internal static EightPortValvePositions GetNextPosition(this EightPortValvePositions position)
        {
            return EightPortValvePositionsHelper.GetHalfPositionForward(position);
        }

        /// <summary>
        /// Mirror of GetNextPosition, using the helper's half-position-back result.
        /// </summary>
        internal static EightPortValvePositions GetPreviousPosition(this EightPortValvePositions position)
        {
            return EightPortValvePositionsHelper.GetHalfPositionBack(position);
        }

        internal static double GetTargetVoltage(this EightPortValvePositions position)
        {
            return EightPortValvePositionsHelper.GetTargetVoltage(position);
        }
    }
}
