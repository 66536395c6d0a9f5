using Belrador.IMS.Enums;
using Belrador.IMS.Models;
using Xunit;

namespace Ralsavel.Tests.IMS
{
    /// <summary>
    /// The wire frame IMSController writes: command text, one check byte, carriage return.
    /// </summary>
    public class MForceFrameTests
    {
        [Theory]
        [InlineData(IMSCommands.EX, "M1", new byte[] { 0x45, 0x58, 0x20, 0x4D, 0x31, 0xC5, 0x0D })]
        [InlineData(IMSCommands.RC, "50", new byte[] { 0x52, 0x43, 0x20, 0x35, 0x30, 0xE6, 0x0D })]
        [InlineData(IMSCommands.MR, "-20000", new byte[] { 0x4D, 0x52, 0x20, 0x2D, 0x32, 0x30, 0x30, 0x30, 0x30, 0xA2, 0x0D })]
        [InlineData(IMSCommands.S, "ignored", new byte[] { 0x53, 0xAD, 0x0D })]
        public void ConvertToBuffer_FramesTextCheckByteAndCarriageReturn(IMSCommands command, string value, byte[] expected)
        {
            var frame = new IMSModel().ConvertToBuffer(command, value, appendCarriageReturn: true);

            Assert.Equal(expected, frame);
        }

        [Fact]
        public void ConvertToBuffer_StopMovementIsTheSingleStopByte()
        {
            Assert.Equal(new byte[] { 0x05 }, new IMSModel().ConvertToBuffer(IMSCommands.StopMovement, "AL"));
        }
    }
}
