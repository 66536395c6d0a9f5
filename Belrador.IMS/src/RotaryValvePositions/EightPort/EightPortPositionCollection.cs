/*
 * Position collection for eight-port valves, keyed by EightPortValvePositions values.
 */
namespace Belrador.IMS.RotaryValvePositions.EightPort
{
    using Belrador.IMS.Enums;

    public sealed class EightPortPositionCollection
        : RotaryValvePositionCollectionBase<EightPortValvePositions> { }
}
