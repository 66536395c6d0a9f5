/*
 * Unknown takes 0, so each named position's value is one above its number: Sixteen is 17.
 */
namespace Belrador.IMS.Enums
{
    public enum SixteenPortValvePositions
    {
        Unknown = 0,
        Zero,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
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
