using System.Linq;

namespace Belrador.IMS.Enums
{
    /// <summary>
    /// Enum that holds all possible valve configurations from both the 8 and 16 port valve controllers
    /// Helpful when Needing to interface with our Rotary Valves that have the IValveController Interface
    /// </summary>
    public enum CommonValvePosition
    {
        /// <summary>
        /// Unknown is 0 so a default value is never a real position. Half positions sit between
        /// their whole neighbours, so numeric order follows rotation order.
        /// </summary>
        Unknown = 0,
        Zero,
        One,
        OneDotFive,
        Two,
        TwoDotFive,
        Three,
        ThreeDotFive,
        Four,
        FourDotFive,
        Five,
        FiveDotFive,
        Six,
        SixDotFive,
        Seven,
        SevenDotFive,
        Eight,
        Nine,
        Ten,
        Eleven,
        Twelve,
        Thirteen,
        Fourteen,
        Fifteen,
        Sixteen
    }
}
