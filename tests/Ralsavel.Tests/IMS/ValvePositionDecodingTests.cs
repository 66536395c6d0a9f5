using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.EightPort;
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
        [InlineData(4.20, SixteenPortValvePositions.Three, false)]      // 4.216 - 0.016, inside the window
        [InlineData(0.22, SixteenPortValvePositions.Sixteen, false)]    // 0.16 + 0.06
        [InlineData(4.684, SixteenPortValvePositions.Unknown, true)]    // half way between ports 1 and 2
        [InlineData(0.0, SixteenPortValvePositions.Unknown, true)]      // below port 16: off
        public void SixteenPort_DecodesEncoderVoltage(double voltage, SixteenPortValvePositions expected, bool isOff)
        {
            var positions = new SixteenPortPositionCollection();
            positions.SetPositions(DefaultSixteenPortPositions.Positions);
            positions.SetUnknownPosition(DefaultSixteenPortPositions.UnknownPosition);

            var position = positions.GetPositionByEncoderVoltage(voltage);

            Assert.Equal(expected, position.Position);
            Assert.Equal(isOff, position.IsOffPosition);
        }

        [Theory]
        [InlineData(4.625, EightPortValvePositions.One, false)]
        [InlineData(4.30, EightPortValvePositions.OneDotFive, true)]    // half position: flow off
        [InlineData(0.30, EightPortValvePositions.Eight, false)]
        [InlineData(4.99, EightPortValvePositions.Zero, true)]          // 4.9375 + 0.0525
        [InlineData(4.47, EightPortValvePositions.Unknown, true)]       // between One and OneDotFive
        public void EightPort_DecodesEncoderVoltage(double voltage, EightPortValvePositions expected, bool isOff)
        {
            var positions = new EightPortPositionCollection();
            positions.SetPositions(DefaultEightPortPositions.Positions);
            positions.SetUnknownPosition(DefaultEightPortPositions.UnknownPosition);

            var position = positions.GetPositionByEncoderVoltage(voltage);

            Assert.Equal(expected, position.Position);
            Assert.Equal(isOff, position.IsOffPosition);
        }
    }
}
