/*
 * Position data for sixteen-port valves, typed to SixteenPortValvePositions.
 */
namespace Belrador.IMS.RotaryValvePositions.SixteenPort
{
    using Belrador.IMS.Enums;

    public sealed class SixteenPortPositionData
        : RotaryValvePositionData<SixteenPortValvePositions> { }
}
