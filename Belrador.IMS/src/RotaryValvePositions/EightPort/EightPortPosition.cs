/*
 * Eight-port valve position built from one EightPortPositionData. It adds no members to its base.
 */
namespace Belrador.IMS.RotaryValvePositions.EightPort
{
    using Belrador.IMS.Enums;

    public sealed class EightPortPosition : RotaryValvePositionBase<EightPortValvePositions>
    {
        public EightPortPosition(EightPortPositionData positionData) : base(positionData)
        { }
    }
}
