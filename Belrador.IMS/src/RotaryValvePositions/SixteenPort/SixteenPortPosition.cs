/*
 * Sixteen-port valve position. The constructor accepts any data typed by
 * SixteenPortValvePositions, not only SixteenPortPositionData.
 */
namespace Belrador.IMS.RotaryValvePositions.SixteenPort
{
    using Belrador.IMS.Enums;

    public sealed class SixteenPortPosition
        : RotaryValvePositionBase<SixteenPortValvePositions>
    {
        public SixteenPortPosition(RotaryValvePositionData<SixteenPortValvePositions> rotaryPositionData)
            : base(rotaryPositionData)
        { }
    }
}
