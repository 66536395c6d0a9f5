/*
 * Converts valve positions between four forms: the eight-port enum, the sixteen-port enum, the
 * shared CommonValvePosition enum and short text. Both port-specific enums reach the common form
 * by member name through MatchValvePositionName. The common form goes back to each port enum
 * through explicit switches. Text parsing and GetDisplayName are switch tables that must be kept
 * in step with each other. IsOffPosition classifies common positions. Unknown is both the result
 * of every failed conversion and a position that counts as off, so a failed conversion upstream
 * reads as "off".
 */
using System;

namespace Belrador.IMS.Enums
{
    /// <summary>
    /// Converts between the eight-port, sixteen-port, common and text forms of a valve position;
    /// anything with no match becomes Unknown in the target type.
    /// </summary>
    public static class CommonValvePositionExtensions
    {
        /// <summary>
        /// Matching is by enum member name, not numeric value, because EightPortValvePositions
        /// numbers its half positions 9 to 15 while CommonValvePosition interleaves them; for
        /// example OneDotFive is 9 here but 3 in the common enum.
        /// </summary>
        public static CommonValvePosition ConvertToCommonValvePosition(this EightPortValvePositions position)
        {
            // Goes through the enum's ToString, so a value with no named member becomes a digit
            // string such as "42", matches no common name and returns Unknown rather than
            // throwing.
            return MatchValvePositionName(position.ToString());
        }

        /// <summary>
        /// Also matched by name, so SixteenPortValvePositions.Unknown maps to
        /// CommonValvePosition.Unknown and Zero to Zero, even though both enums number from Unknown
        /// = 0.
        /// </summary>
        public static CommonValvePosition ConvertToCommonValvePosition(this SixteenPortValvePositions position)
        {
            // Shares the name scan with the eight-port overload, so a member added to either port
            // enum converts only if CommonValvePosition has a member spelled the same way.
            return MatchValvePositionName(position.ToString());
        }

        /// <summary>
        /// Unknown, Zero and every half position count as off; whole positions One to Sixteen do
        /// not.
        /// </summary>
        public static bool IsOffPosition(this CommonValvePosition position)
        {
            // The listed cases are the only ones that return true; Eight through Sixteen fall to
            // the default with One to Seven, so every whole position including Nine and above
            // counts as on.
            switch (position)
            {
                case CommonValvePosition.Unknown:
                case CommonValvePosition.Zero:
                case CommonValvePosition.OneDotFive:
                case CommonValvePosition.TwoDotFive:
                case CommonValvePosition.ThreeDotFive:
                case CommonValvePosition.FourDotFive:
                case CommonValvePosition.FiveDotFive:
                case CommonValvePosition.SixDotFive:
                case CommonValvePosition.SevenDotFive:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Accepts plain or zero-padded digits ("3" or "03"), and half positions written as "3.5"
        /// or without the dot as "35"; surrounding whitespace is trimmed first. Any other text
        /// gives Unknown, and a null string throws on Trim.
        /// </summary>
        public static CommonValvePosition ConvertToCommonValvePosition(this string positionName)
        {
            // The switch compares the trimmed text exactly and ordinally, so "3,5", "3.50" or
            // "three" all reach the default and give Unknown.
            switch (positionName.Trim())
            {
                case "0":
                case "00":
                    return CommonValvePosition.Zero;
                case "1":
                case "01":
                    return CommonValvePosition.One;
                // Unlike the later half positions, 1.5 has no undotted alias, because "15" is
                // taken by Fifteen below; "15" therefore always parses as Fifteen.
                case "1.5":
                    return CommonValvePosition.OneDotFive;
                case "2":
                case "02":
                    return CommonValvePosition.Two;
                case "2.5":
                // "25" is always read as 2.5 here, never as twenty-five, so no position above
                // Sixteen can be parsed.
                case "25":
                    return CommonValvePosition.TwoDotFive;
                case "3":
                case "03":
                    return CommonValvePosition.Three;
                case "3.5":
                case "35":
                    return CommonValvePosition.ThreeDotFive;
                case "4":
                case "04":
                    return CommonValvePosition.Four;
                case "4.5":
                case "45":
                    return CommonValvePosition.FourDotFive;
                case "5":
                case "05":
                    return CommonValvePosition.Five;
                case "5.5":
                case "55":
                    return CommonValvePosition.FiveDotFive;
                case "6":
                case "06":
                    return CommonValvePosition.Six;
                case "6.5":
                case "65":
                    return CommonValvePosition.SixDotFive;
                case "7":
                case "07":
                    return CommonValvePosition.Seven;
                case "7.5":
                case "75":
                    return CommonValvePosition.SevenDotFive;
                case "8":
                case "08":
                    return CommonValvePosition.Eight;
                case "9":
                case "09":
                    return CommonValvePosition.Nine;
                // Ten to Sixteen accept only their two-digit form, so a padded "010" gives
                // Unknown, while "08" and "09" are accepted for Eight and Nine.
                case "10":
                    return CommonValvePosition.Ten;
                case "11":
                    return CommonValvePosition.Eleven;
                case "12":
                    return CommonValvePosition.Twelve;
                case "13":
                    return CommonValvePosition.Thirteen;
                case "14":
                    return CommonValvePosition.Fourteen;
                case "15":
                    return CommonValvePosition.Fifteen;
                case "16":
                    return CommonValvePosition.Sixteen;
                default:
                    // An empty or whitespace-only string trims to "" and lands here as Unknown.
                    return CommonValvePosition.Unknown;
            }
        }

        /// <summary>
        /// Nine to Sixteen have no eight-port equivalent and fall through to Unknown along with
        /// Unknown itself.
        /// </summary>
        public static EightPortValvePositions ConvertToEightPortPosition(this CommonValvePosition position)
        {
            // Because of this switch, a common position survives the trip to eight-port and back
            // only from Zero to Eight, including the halves. For example, Twelve becomes
            // EightPortValvePositions.Unknown and converts back by name to
            // CommonValvePosition.Unknown.
            switch (position)
            {
                case CommonValvePosition.Zero:
                    return EightPortValvePositions.Zero;
                case CommonValvePosition.One:
                    return EightPortValvePositions.One;
                case CommonValvePosition.OneDotFive:
                    return EightPortValvePositions.OneDotFive;
                case CommonValvePosition.Two:
                    return EightPortValvePositions.Two;
                case CommonValvePosition.TwoDotFive:
                    return EightPortValvePositions.TwoDotFive;
                case CommonValvePosition.Three:
                    return EightPortValvePositions.Three;
                case CommonValvePosition.ThreeDotFive:
                    return EightPortValvePositions.ThreeDotFive;
                case CommonValvePosition.Four:
                    return EightPortValvePositions.Four;
                case CommonValvePosition.FourDotFive:
                    return EightPortValvePositions.FourDotFive;
                case CommonValvePosition.Five:
                    return EightPortValvePositions.Five;
                case CommonValvePosition.FiveDotFive:
                    return EightPortValvePositions.FiveDotFive;
                case CommonValvePosition.Six:
                    return EightPortValvePositions.Six;
                case CommonValvePosition.SixDotFive:
                    return EightPortValvePositions.SixDotFive;
                case CommonValvePosition.Seven:
                    return EightPortValvePositions.Seven;
                case CommonValvePosition.SevenDotFive:
                    return EightPortValvePositions.SevenDotFive;
                case CommonValvePosition.Eight:
                    return EightPortValvePositions.Eight;
                // Nine to Sixteen are on positions, but they come back as Unknown, which
                // IsOffPosition treats as off. Converting an on position through the eight-port
                // form can therefore change its off state.
                default:
                    return EightPortValvePositions.Unknown;
            }
        }

        /// <summary>
        /// Every half position maps to Unknown, as sixteen-port valves have none; Zero maps to
        /// Zero.
        /// </summary>
        public static SixteenPortValvePositions ConvertToSixteenPortPosition(this CommonValvePosition position)
        {
            // Off state is kept across this mapping. Zero stays Zero, each half becomes Unknown,
            // and whole positions stay whole. For example, ThreeDotFive becomes Unknown, and both
            // values are off.
            switch (position)
            {
                case CommonValvePosition.Zero:
                    return SixteenPortValvePositions.Zero;
                case CommonValvePosition.One:
                    return SixteenPortValvePositions.One;
                case CommonValvePosition.Two:
                    return SixteenPortValvePositions.Two;
                case CommonValvePosition.Three:
                    return SixteenPortValvePositions.Three;
                case CommonValvePosition.Four:
                    return SixteenPortValvePositions.Four;
                case CommonValvePosition.Five:
                    return SixteenPortValvePositions.Five;
                case CommonValvePosition.Six:
                    return SixteenPortValvePositions.Six;
                case CommonValvePosition.Seven:
                    return SixteenPortValvePositions.Seven;
                case CommonValvePosition.Eight:
                    return SixteenPortValvePositions.Eight;
                case CommonValvePosition.Nine:
                    return SixteenPortValvePositions.Nine;
                case CommonValvePosition.Ten:
                    return SixteenPortValvePositions.Ten;
                case CommonValvePosition.Eleven:
                    return SixteenPortValvePositions.Eleven;
                case CommonValvePosition.Twelve:
                    return SixteenPortValvePositions.Twelve;
                case CommonValvePosition.Thirteen:
                    return SixteenPortValvePositions.Thirteen;
                case CommonValvePosition.Fourteen:
                    return SixteenPortValvePositions.Fourteen;
                case CommonValvePosition.Fifteen:
                    return SixteenPortValvePositions.Fifteen;
                case CommonValvePosition.Sixteen:
                    return SixteenPortValvePositions.Sixteen;
                default:
                    // Reached for Unknown and every half position, and also for any integer cast
                    // to CommonValvePosition outside its defined members.
                    return SixteenPortValvePositions.Unknown;
            }
        }

        /// <summary>
        /// Produces the dotted form, such as "2.5", which ConvertToCommonValvePosition(string)
        /// parses back to the same value; Unknown gives the word "Unknown", which parses back to
        /// Unknown.
        /// </summary>
        public static string GetDisplayName(this CommonValvePosition position)
        {
            // Kept in step with the string parser. Every text returned here is one of its dotted
            // or unpadded cases, so GetDisplayName followed by parsing gives back the starting
            // value; for example, Sixteen gives "16" and parses to Sixteen.
            switch (position)
            {
                case CommonValvePosition.Zero:
                    return "0";
                case CommonValvePosition.One:
                    return "1";
                case CommonValvePosition.OneDotFive:
                    return "1.5";
                case CommonValvePosition.Two:
                    return "2";
                case CommonValvePosition.TwoDotFive:
                    return "2.5";
                case CommonValvePosition.Three:
                    return "3";
                case CommonValvePosition.ThreeDotFive:
                    return "3.5";
                case CommonValvePosition.Four:
                    return "4";
                case CommonValvePosition.FourDotFive:
                    return "4.5";
                case CommonValvePosition.Five:
                    return "5";
                case CommonValvePosition.FiveDotFive:
                    return "5.5";
                case CommonValvePosition.Six:
                    return "6";
                case CommonValvePosition.SixDotFive:
                    return "6.5";
                case CommonValvePosition.Seven:
                    return "7";
                case CommonValvePosition.SevenDotFive:
                    return "7.5";
                case CommonValvePosition.Eight:
                    return "8";
                case CommonValvePosition.Nine:
                    return "9";
                case CommonValvePosition.Ten:
                    return "10";
                case CommonValvePosition.Eleven:
                    return "11";
                case CommonValvePosition.Twelve:
                    return "12";
                case CommonValvePosition.Thirteen:
                    return "13";
                case CommonValvePosition.Fourteen:
                    return "14";
                case CommonValvePosition.Fifteen:
                    return "15";
                case CommonValvePosition.Sixteen:
                    return "16";
                default:
                    // "Unknown" is not among the parser's cases, so it reaches the parser's
                    // default and still comes back as Unknown.
                    return "Unknown";
            }
        }

        /// <summary>
        /// Compares names case-sensitively, so a member renamed in only one of the enums silently
        /// converts to Unknown.
        /// </summary>
        private static CommonValvePosition MatchValvePositionName(this string positionName)
        {
            // Linear scan over all the members of CommonValvePosition. Each member name is
            // distinct and there are no aliases, so at most one can match. A match on "Unknown"
            // and no match at all both return Unknown and cannot be told apart.
            foreach (CommonValvePosition p in Enum.GetValues(typeof(CommonValvePosition)))
                if (positionName == p.ToString())
                    return p;
            // An empty string matches no member name and ends here as Unknown.
            return CommonValvePosition.Unknown;
        }
    }
}
