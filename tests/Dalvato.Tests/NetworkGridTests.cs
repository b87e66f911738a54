using System;
using System.Globalization;
using System.Linq;
using Dalvato.Go.Business.Discovery;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Supervisor;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The network grid's provider, as the pages and the Web API call it, over the supervisor's site.</summary>
    [Collection("Pages")]
    public class NetworkGridTests : IDisposable
    {
        public NetworkGridTests() => WebPagesTests.Host.Value.Start();

        public void Dispose() => WebPagesTests.Host.Value.Stop();

        [Fact]
        public void TheGridListsTheSupervisorsNetworksAndTheirDevices()
        {
            string[] grid = WebPagesTests.Host.Value.Run(() => NetworkGridProvider.GetSite(new CultureInfo("en-GB"), false, GridLevel.Three).Networks
                .Select(n => n.Id + ":" + string.Join(",", n.Devices.Select(d => d.Id + "=" + d.CalculatedShortName))).ToArray());
            string[] site = WebPagesTests.Host.Value.Run(() => ((IGeneralHierarchy)TheSupervisor.Instance.GetCurrentHierarchy()).Networks
                .Select(n => n.Coordinates.Id + ":" + string.Join(",", n.Devices.Select(d => d.Coordinates.ToString().Replace(':', '_') + "=" + (string.IsNullOrEmpty(d.ShortAlias) ? d.ModelName : d.ShortAlias)))).ToArray());
            Assert.NotEmpty(grid);
            Assert.Equal(site, grid);
        }

        [Fact]
        public void AComparisonTellsNewChangedAndUndetectedDevices()
        {
            CompactSite original = Site(("1.00:01", "XR60"), ("1.00:02", "XR70"));
            CompactSite detected = Site(("1.00:01", "XR75"), ("1.00:03", "XR60"));

            var comparison = new DiscoveryComparison(detected, original);

            Assert.Equal(ComparisonStatus.Changed, comparison[DeviceCoordinates.TryParse("1.00:01")]);
            Assert.Equal(ComparisonStatus.NotDetected, comparison[DeviceCoordinates.TryParse("1.00:02")]);
            Assert.Equal(ComparisonStatus.New, comparison[DeviceCoordinates.TryParse("1.00:03")]);
            Assert.Equal(3, comparison.MergedSite.DeviceCodomain(InterfaceCoordinates.TryParse("1")).Count);
            Assert.Equal(DeviceState.Replaced, LegacyTranslator.GetDeviceState(ComparisonStatus.Changed, new PhysicalDevice(DeviceCoordinates.TryParse("1.00:01")) { DriverStatus = DriverInfo.DriverFound }));
        }

        private static CompactSite Site(params (string coordinates, string model)[] devices)
        {
            var site = new CompactSite(true);
            site.Add(new PhysicalInterface(InterfaceCoordinates.TryParse("1"), null, default));
            foreach (var (coordinates, model) in devices)
            {
                var device = new PhysicalDevice(DeviceCoordinates.TryParse(coordinates));
                site.Add(device);
                device.ModelName = model;
            }
            site.EndEdit();
            return site;
        }
    }
}
