/*
 * Named instrument models, numbered 0 to 7 in declaration order.
 */
namespace Belrador.IMS.Enums
{
    public enum InstrumentType
    {
        E7650 = 0,
        E7200 = 1,
        E7016D = 2,
        E7410 = 3,
        E7650HS = 4,
        E1900 = 5,
        E1916 = 6,
        E7032D = 7
    }
}
