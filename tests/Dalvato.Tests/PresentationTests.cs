using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Presentation.Common;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>
    /// The presentation facade (014) as the service's start sets it and the business layer calls it.
    /// </summary>
    public class PresentationTests
    {
        [Fact]
        public void FacadeNamesADeviceByItsAliasElseItsLongName()
        {
            Presentation.SetFacade(new PresentationFacade());
            try
            {
                var facade = Presentation.Facade;
                var device = new PhysicalDevice(DeviceCoordinates.TryParse("1.00:01"));
                device.BeginEdit();
                device.ModelName = "XR60";
                device.EndEdit();
                Assert.Equal("1.00:01 XR60", facade.DeviceName(device, NamingPriority.LongAliasThenLongName));

                device.BeginEdit();
                device.LongAlias = "Cold room";
                device.EndEdit();
                Assert.Equal("Cold room", facade.DeviceName(device, NamingPriority.LongAliasThenLongName));
                Assert.Equal("1.00:01 XR60", facade.DeviceName(device, NamingPriority.LongName));
            }
            finally
            {
                Presentation.SetFacade(null);
            }
        }
    }
}
