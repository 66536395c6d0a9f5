using System;
using System.Linq;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016;
using Xunit;

namespace Ralsavel.Tests.Rotary
{
    /// <summary>
    /// An E7032 position is a stream valve port plus the three-way valve side.
    /// </summary>
    public class E7032PositionsConverterTests
    {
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

        [Fact]
        public void BackflushPorts_MatchTheE7016Layout()
        {
            var all = Enum.GetValues(typeof(E7032Positions)).OfType<E7032Positions>();
            Assert.Equal(12, all.Count(x => x.ToString().StartsWith("One")));
            Assert.Equal(9, all.Count(x => x.ToString().StartsWith("Two")));

            Assert.Equal(E7032Positions.Pos25, E7032PositionsConverter.GetE7032PositionFromE7016PositionAndThreeWayValveState(E7016Positions.Bag, true));
            Assert.Equal(E7032Positions.Pos13, E7032PositionsConverter.GetE7032PositionFromE7016PositionAndThreeWayValveState(E7016PositionsConverter.GetE7016PositionFromString("13"), false));
            Assert.Equal(E7016Positions.Empty, E7016PositionsConverter.GetE7016PositionFromString("Unknown"));
        }
    }
}
