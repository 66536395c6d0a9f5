/*
 * Position data for eight-port valves, typed to EightPortValvePositions.
 */
namespace Belrador.IMS.RotaryValvePositions.EightPort
{
    using Belrador.IMS.Enums;

    public sealed class EightPortPositionData
        : RotaryValvePositionData<EightPortValvePositions>
    { }
}
