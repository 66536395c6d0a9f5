/*
 * Translates between EightPortValvePositions and two outside forms, an integer code and a display
 * string, in both directions. Whole positions map to their plain digit, while half positions use a
 * code built from their digits. The int pair and the string pair each round-trip for every named
 * position: what ConvertToInt32 or ConvertToString writes, GetPositionFromInt32 or
 * GetPositionFromString reads back to the same position. On the reading side, every unmatched
 * input becomes Unknown. On the writing side, ConvertToString throws for an enum value it has no
 * case for, while ConvertToInt32 returns -1.
 */
using Belrador.IMS.Enums;
using System;

namespace Belrador.IMS.Valves.EightPortValve
{
    public static class EightPortValvePositionsConverter
    {
        #region Methods

        /// <summary>
        /// Integer codes are not ordinal. OneDotFive is 15, which is larger than Eight at 8, so
        /// codes cannot be compared or subtracted to find a neighbour or a distance.
        /// </summary>
        public static int ConvertToInt32(EightPortValvePositions position)
        {
            switch (position)
            {
                case EightPortValvePositions.Zero:
                    return 0;

                case EightPortValvePositions.One:
                    return 1;

                case EightPortValvePositions.Two:
                    return 2;

                case EightPortValvePositions.Three:
                    return 3;

                case EightPortValvePositions.Four:
                    return 4;

                case EightPortValvePositions.Five:
                    return 5;

                case EightPortValvePositions.Six:
                    return 6;

                case EightPortValvePositions.Seven:
                    return 7;

                case EightPortValvePositions.Eight:
                    return 8;

                // A half position takes the two-digit code made of its digits, so 1.5 becomes 15
                // and 7.5 becomes 75. None of these clash with the whole positions 0 to 8.
                case EightPortValvePositions.OneDotFive:
                    return 15;

                case EightPortValvePositions.TwoDotFive:
                    return 25;

                case EightPortValvePositions.ThreeDotFive:
                    return 35;

                case EightPortValvePositions.FourDotFive:
                    return 45;

                case EightPortValvePositions.FiveDotFive:
                    return 55;

                case EightPortValvePositions.SixDotFive:
                    return 65;

                case EightPortValvePositions.SevenDotFive:
                    return 75;

                // Unknown and any value without a case both give -1, and GetPositionFromInt32
                // reads -1 back as Unknown.
                case EightPortValvePositions.Unknown:
                    return -1;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// The decimal separator is always a dot whatever the current culture, because these
        /// strings are literals. These exact strings are the only ones GetPositionFromString
        /// accepts.
        /// </summary>
        public static string ConvertToString(EightPortValvePositions position)
        {
            switch (position)
            {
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

                case EightPortValvePositions.Unknown:
                    return "Unknown";

                // This differs from ConvertToInt32, which returns -1 in the same case. An enum
                // value with no case here raises ArgumentOutOfRangeException instead.
                default:
                    throw new ArgumentOutOfRangeException("GetPositionName: Invalid position");
            }
        }

        /// <summary>
        /// This is the inverse of ConvertToInt32: 35 gives ThreeDotFive and 3 gives Three. Any
        /// other number, including -1, 9 or 10, gives Unknown rather than throwing. The same
        /// integer means something else in SixteenPortValvePositionsConverter, where 15 is Fifteen,
        /// so a code must be decoded with the converter of the valve that produced it.
        /// </summary>
        public static EightPortValvePositions GetPositionFromInt32(int value)
        {
            switch (value)
            {
                case 0:
                    return EightPortValvePositions.Zero;

                case 1:
                    return EightPortValvePositions.One;

                case 15:
                    return EightPortValvePositions.OneDotFive;

                case 2:
                    return EightPortValvePositions.Two;

                case 25:
                    return EightPortValvePositions.TwoDotFive;

                case 3:
                    return EightPortValvePositions.Three;

                case 35:
                    return EightPortValvePositions.ThreeDotFive;

                case 4:
                    return EightPortValvePositions.Four;

                case 45:
                    return EightPortValvePositions.FourDotFive;

                case 5:
                    return EightPortValvePositions.Five;

                case 55:
                    return EightPortValvePositions.FiveDotFive;

                case 6:
                    return EightPortValvePositions.Six;

                case 65:
                    return EightPortValvePositions.SixDotFive;

                case 7:
                    return EightPortValvePositions.Seven;

                case 75:
                    return EightPortValvePositions.SevenDotFive;

                case 8:
                    return EightPortValvePositions.Eight;

                default:
                    return EightPortValvePositions.Unknown;
            }

        }

        /// <summary>
        /// Matching is exact, ordinal and case-sensitive, so "3.5" works but "3,5", " 3" or "03"
        /// give Unknown. The text "Unknown" also falls to the default and gives Unknown.
        /// </summary>
        public static EightPortValvePositions GetPositionFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return EightPortValvePositions.Unknown;
            }

            switch (value)
            {
                case "0":
                    return EightPortValvePositions.Zero;

                case "1":
                    return EightPortValvePositions.One;

                case "1.5":
                    return EightPortValvePositions.OneDotFive;

                case "2":
                    return EightPortValvePositions.Two;

                case "2.5":
                    return EightPortValvePositions.TwoDotFive;

                case "3":
                    return EightPortValvePositions.Three;

                case "3.5":
                    return EightPortValvePositions.ThreeDotFive;

                case "4":
                    return EightPortValvePositions.Four;

                case "4.5":
                    return EightPortValvePositions.FourDotFive;

                case "5":
                    return EightPortValvePositions.Five;

                case "5.5":
                    return EightPortValvePositions.FiveDotFive;

                case "6":
                    return EightPortValvePositions.Six;

                case "6.5":
                    return EightPortValvePositions.SixDotFive;

                case "7":
                    return EightPortValvePositions.Seven;

                case "7.5":
                    return EightPortValvePositions.SevenDotFive;

                case "8":
                    return EightPortValvePositions.Eight;

                default:
                    return EightPortValvePositions.Unknown;
            }
        }

        #endregion
    }

}
