/*
 * Checks how an E7032 position splits into a stream valve port and a three-way valve side, and
 * which display name it gets.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Xunit;

namespace Ralsavel.Tests.Rotary
{
    /// <summary>
    /// An E7032 position is a stream valve port plus the three-way valve side.
    /// </summary>
    public class E7032PositionsConverterTests
    {
        /// <summary>
        /// As the rows show, Position15 and Position31 share port 15 and differ only in side, with
        /// 31 on the back; None gives port 0 on the front.
        /// </summary>
        [Theory]
        [InlineData(E7032Positions.Position15, 15, false, "15")]
        [InlineData(E7032Positions.Position31, 15, true, "31")]
        [InlineData(E7032Positions.OneL, 12, false, "OneL")]
        [InlineData(E7032Positions.TwoC, 3, true, "TwoC")]
        [InlineData(E7032Positions.None, 0, false, "None")]
        public void SplitsAPositionIntoPortAndSide(E7032Positions position, int port, bool back, string displayName)
        {
            Assert.Equal(port, E7032PositionsConverter.GetStreamPort(position));
            Assert.Equal(back, E7032PositionsConverter.GetThreeWayValveState(position));
            Assert.Equal(displayName, E7032PositionsConverter.GetDisplayName(position));
        }
    }
}
