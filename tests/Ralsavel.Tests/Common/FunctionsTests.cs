using Belrador.Common;
using System;
using Xunit;

namespace Ralsavel.Tests.Common
{
    public class FunctionsTests
    {
        private interface IZones { }

        [Fact]
        public void IsTypeInterface_AcceptsAnInterface_AndThrowsForAnyOtherType()
        {
            Assert.True(Functions.Information.IsTypeInterface(typeof(IZones)));
            Assert.Throws<ArgumentException>(() => Functions.Information.IsTypeInterface(typeof(string)));
            Assert.Throws<ArgumentException>(() => Functions.Information.IsTypeInterface(null));
        }
    }
}
