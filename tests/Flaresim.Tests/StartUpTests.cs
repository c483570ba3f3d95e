using System.Linq;
using Xunit;

namespace Flaresim.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void StartUpReadsTheDataFilesAndOffersTheMethods()
        {
            FlaresimStart.BehindLicence();

            // The unit data loads, and pressure reports the SI symbol.
            Assert.Equal("Pa", fswFlaresim.UnitMgr.GetQuantity("pressure").Symbol);
            // The thermo engine stand-in sits where the preferences point, so its method is offered first.
            Assert.True(fswFlaresim.VMGPresent);
            // The first entry is skipped; the others must appear in this order.
            Assert.Equal(new[] { "Flaresim", "REFPROP", "Welltest API" }, fswFlaresim.ThermoMethodText.Split('|').Skip(1));
        }
    }
}
