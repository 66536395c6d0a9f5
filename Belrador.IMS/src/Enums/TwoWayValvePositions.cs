/*
 * Two-way valve states, with Unknown as the zero default.
 */
namespace Belrador.IMS.Enums
{
    public enum TwoWayValvePositions
    {
        Unknown = 0,
        UpperVoltage,
        Off,
        LowerVoltage
    }
}
