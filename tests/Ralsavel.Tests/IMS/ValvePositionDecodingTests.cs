using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.SixteenPort;
using Xunit;

namespace Ralsavel.Tests.IMS
{
    /// <summary>
    /// The valve position is read from the encoder voltage: a position owns its target +/- 0.07 V.
    /// </summary>
    public class ValvePositionDecodingTests
    {
        [Theory]
        [InlineData(4.84, SixteenPortValvePositions.One, false)]        // target of port 1
        [InlineData(4.684, SixteenPortValvePositions.Unknown, true)]    // half way between ports 1 and 2
        public void SixteenPort_DecodesEncoderVoltage(double voltage, SixteenPortValvePositions expected, bool isOff)
        {
            var positions = new SixteenPortPositionCollection();
            positions.SetPositions(DefaultSixteenPortPositions.Positions);
            positions.SetUnknownPosition(DefaultSixteenPortPositions.UnknownPosition);

            var position = positions.GetPositionByEncoderVoltage(voltage);

            Assert.Equal(expected, position.Position);
            Assert.Equal(isOff, position.IsOffPosition);
        }

        [Fact]
        public void SixteenPort_ZeroSurvivesTheRoundTripThroughTheCommonPosition()
        {
            Assert.Equal(SixteenPortValvePositions.Zero,
                SixteenPortValvePositions.Zero.ConvertToCommonValvePosition().ConvertToSixteenPortPosition());
        }
    }
}
