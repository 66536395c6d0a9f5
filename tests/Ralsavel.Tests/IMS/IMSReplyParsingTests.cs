using Belrador.IMS.Models;
using Xunit;

namespace Ralsavel.Tests.IMS
{
    /// <summary>
    /// Controller replies (one KEY:value per carriage-return line) read into IMSModel.
    /// </summary>
    public class IMSReplyParsingTests
    {
        [Fact]
        public void Process_ReadsPositionFlagsAndInputs()
        {
            var model = new IMSModel();

            model.Process("EX M1?\r\nP:-1234\r\nMV:1\r\nST:0\r\nI1:1\r\nI2:0\r\nI5:37\r\nI12:1\r\n>");

            Assert.Equal("-1234", model.P);
            Assert.True(model.IsMoving);
            Assert.False(model.IsStalled);
            Assert.True(model.I1);
            Assert.False(model.I2);
            Assert.Equal("37", model.I5);
            Assert.True(model.I12);
        }

        [Fact]
        public void Process_KeepsEarlierValuesForMissingEmptyOrInvalidFields()
        {
            var model = new IMSModel();
            model.Process("P:500\rMV:1\rI1:1\r");

            // MV:2 is not a flag value, I1 has no value, P:abc is not a number.
            model.Process("P:abc\rMV:2\rI1:\r");

            Assert.Equal("500", model.P);
            Assert.True(model.IsMoving);
            Assert.True(model.I1);
        }

        [Fact]
        public void Process_TakesPositionFromThePLineNotFromAKeyEndingInP()
        {
            var model = new IMSModel();

            model.Process("TP:7\r\nP:100\r\n");

            Assert.Equal("100", model.P);
        }
    }
}
