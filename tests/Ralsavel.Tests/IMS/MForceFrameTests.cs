/*
 * Checks the bytes that IMSModel, IMSModel_New and IMSController produce for motor-controller
 * commands, without opening a port. Each expected frame is compared whole, so a change to the
 * check byte, a separator or the terminator makes the test fail.
 */
using Belrador.IMS.Controllers;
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
        /// <summary>
        /// For S the value is dropped, so the frame holds only the command, its check byte and the
        /// carriage return.
        /// </summary>
        [Theory]
        [InlineData(IMSCommands.EX, "M1", new byte[] { 0x45, 0x58, 0x20, 0x4D, 0x31, 0xC5, 0x0D })]
        [InlineData(IMSCommands.S, "ignored", new byte[] { 0x53, 0xAD, 0x0D })]
        public void ConvertToBuffer_FramesTextCheckByteAndCarriageReturn(IMSCommands command, string value, byte[] expected)
        {
            var frame = new IMSModel().ConvertToBuffer(command, value, appendCarriageReturn: true);

            Assert.Equal(expected, frame);
        }

        [Fact]
        public void ConvertToBuffer_StopMovementIsTheSingleStopByte()
        {
            // No carriage-return flag is passed here and the value is ignored, so the whole frame
            // is a single byte.
            Assert.Equal(new byte[] { 0x05 }, new IMSModel().ConvertToBuffer(IMSCommands.StopMovement, "AL"));
        }

        [Fact]
        public void ConvertToBuffer_New_FramesAnEmptyValueWithoutAStrayByte()
        {
            Assert.Equal(new byte[] { 0x50, 0x52, 0xDE, 0x0D }, new IMSModel_New(InstrumentType.E7032D).ConvertToBuffer(IMSCommands.PR));
        }

        [Fact]
        public void ConvertToString_KeepsACheckCharacterThatReadsAsWhitespace()
        {
            // "MR 179" sums to 0x160, so its check character is U+00A0.
            Assert.Equal("MR 179\u00A0", new IMSModel().ConvertToString(IMSCommands.MR, "179"));
        }

        [Fact]
        public void WriteCommand_LeavesPollingOffWhenItWasOff()
        {
            var controller = new IMSController();

            // The controller has no port, and the assert covers only the polling flag after the
            // write.
            controller.WriteCommand(IMSCommands.PR, IMSCommands.AL);

            Assert.False(controller.IsPolling);
        }
    }
}
