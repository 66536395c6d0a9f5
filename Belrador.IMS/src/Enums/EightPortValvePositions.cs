/*
 * Numbers whole positions 0 to 8 by their own value, then half positions 9 to 15, with Unknown
 * last at 16.
 */
namespace Belrador.IMS.Enums
{
    public enum EightPortValvePositions
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7,
        Eight = 8,
        OneDotFive = 9,
        TwoDotFive = 10,
        ThreeDotFive = 11,
        FourDotFive = 12,
        FiveDotFive = 13,
        SixDotFive = 14,
        SevenDotFive = 15,
        Unknown = 16
    }
}
