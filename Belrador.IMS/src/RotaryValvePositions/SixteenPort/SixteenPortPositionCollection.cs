/*
 * Position collection for sixteen-port valves, keyed by SixteenPortValvePositions values.
 */
namespace Belrador.IMS.RotaryValvePositions.SixteenPort
{
    using Belrador.IMS.Enums;

    public sealed class SixteenPortPositionCollection
        : RotaryValvePositionCollectionBase<SixteenPortValvePositions> { }
}
