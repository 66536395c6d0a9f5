/*
 * Translates between SixteenPortValvePositions and the plain numbers 0 to 16, either as integers
 * or as their decimal strings. ConvertToString holds the only position-to-number table, and
 * ConvertToInt32 parses its result. Adding a position therefore means updating ConvertToString,
 * GetPositionFromInt32 and GetPositionFromString together. No method throws: unmatched input reads
 * as Unknown, and Unknown writes as "Unknown" or 0.
 */
using Belrador.IMS.Enums;

namespace Belrador.IMS.Valves.SixteenPortValve
{
    public static class SixteenPortValvePositionsConverter
    {
        #region Methods

        /// <summary>
        /// The number comes from parsing the ConvertToString result; Twelve gives "12" and then 12.
        /// SixteenPortValvePositionsHelper uses this number to work out each position's target
        /// voltage.
        /// </summary>
        public static int ConvertToInt32(SixteenPortValvePositions position)
        {
            if (int.TryParse(ConvertToString(position), out int value))
            {
                return value;
            }

            // This is reached when the string is "Unknown", for Unknown or any value without a
            // case. Unknown therefore yields 0, the same as Zero, so callers that must tell them
            // apart have to test the enum first, as the helper does.
            return 0;
        }

        /// <summary>
        /// Returns the position number as unpadded text, such as "7" or "10". Unlike the eight-port
        /// converter, an enum value without a case gives "Unknown" instead of throwing.
        /// </summary>
        public static string ConvertToString(SixteenPortValvePositions position)
        {
            switch (position)
            {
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

                case SixteenPortValvePositions.Unknown:
                    return "Unknown";

                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// This is the exact inverse of ConvertToInt32 for 0 to 16; anything else, including
        /// negatives and 17, gives Unknown. Because 0 gives Zero, passing ConvertToInt32(Unknown)
        /// back through here returns Zero, not Unknown.
        /// </summary>
        public static SixteenPortValvePositions GetPositionFromInt32(int value)
        {
            switch (value)
            {
                case 0:
                    return SixteenPortValvePositions.Zero;

                case 1:
                    return SixteenPortValvePositions.One;

                case 2:
                    return SixteenPortValvePositions.Two;

                case 3:
                    return SixteenPortValvePositions.Three;

                case 4:
                    return SixteenPortValvePositions.Four;

                case 5:
                    return SixteenPortValvePositions.Five;

                case 6:
                    return SixteenPortValvePositions.Six;

                case 7:
                    return SixteenPortValvePositions.Seven;

                case 8:
                    return SixteenPortValvePositions.Eight;

                case 9:
                    return SixteenPortValvePositions.Nine;

                case 10:
                    return SixteenPortValvePositions.Ten;

                case 11:
                    return SixteenPortValvePositions.Eleven;

                case 12:
                    return SixteenPortValvePositions.Twelve;

                case 13:
                    return SixteenPortValvePositions.Thirteen;

                case 14:
                    return SixteenPortValvePositions.Fourteen;

                case 15:
                    return SixteenPortValvePositions.Fifteen;

                case 16:
                    return SixteenPortValvePositions.Sixteen;

                default:
                    return SixteenPortValvePositions.Unknown;
            }
        }

        /// <summary>
        /// Only the exact strings ConvertToString produces are accepted, compared ordinally. "07",
        /// " 7" and "7.0" give Unknown, as do null, empty text and "Unknown".
        /// </summary>
        public static SixteenPortValvePositions GetPositionFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return SixteenPortValvePositions.Unknown;
            }

            switch (value)
            {
                case "0":
                    return SixteenPortValvePositions.Zero;

                case "1":
                    return SixteenPortValvePositions.One;

                case "2":
                    return SixteenPortValvePositions.Two;

                case "3":
                    return SixteenPortValvePositions.Three;

                case "4":
                    return SixteenPortValvePositions.Four;

                case "5":
                    return SixteenPortValvePositions.Five;

                case "6":
                    return SixteenPortValvePositions.Six;

                case "7":
                    return SixteenPortValvePositions.Seven;

                case "8":
                    return SixteenPortValvePositions.Eight;

                case "9":
                    return SixteenPortValvePositions.Nine;

                case "10":
                    return SixteenPortValvePositions.Ten;

                case "11":
                    return SixteenPortValvePositions.Eleven;

                case "12":
                    return SixteenPortValvePositions.Twelve;

                case "13":
                    return SixteenPortValvePositions.Thirteen;

                case "14":
                    return SixteenPortValvePositions.Fourteen;

                case "15":
                    return SixteenPortValvePositions.Fifteen;

                case "16":
                    return SixteenPortValvePositions.Sixteen;

                default:
                    return SixteenPortValvePositions.Unknown;
            }
        }

        #endregion
    }
}
