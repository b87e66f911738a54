using System;
using System.IO;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Xunit;

namespace Dalvato.Tests
{
    // Driver files as the algorithm manager (020) rewrites them.
    public class DriverFileTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "dalvato-drv-" + Guid.NewGuid().ToString("N"));

        public DriverFileTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void AMaskIsWrittenIntoADriverFileOnlyWhenItCarriesNone()
        {
            string file = Path.Combine(_folder, "algo.bin");
            Driver driver = DataAcquisitionTests.BuildDriver();
            driver.Anagraphics.MaskNumber = null;
            driver.SaveBinary(file);

            Driver.InjectMaskIfNotPresent(file, 77, out uint? previousMask, out bool previousDelta);
            Assert.Null(previousMask);
            var loaded = new Driver();
            Assert.True(loaded.LoadBinaryDriverParts(file, DriverParts.Anagraphics | DriverParts.AutoAcquisitionBody));
            Assert.Equal(77u, loaded.Anagraphics.MaskNumber);
            Assert.Equal(2, loaded.AutoAcquisitionBody.Resources.Count);

            Driver.InjectMaskIfNotPresent(file, 88, out previousMask, out previousDelta);
            Assert.Equal(77u, previousMask);
            Assert.True(previousDelta);
            Assert.Equal(77u, Driver.TryCreateFromFile(new FileInfo(file)).driver.Anagraphics.MaskNumber);
        }
    }
}
