using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Xunit;

namespace Dalvato.Tests
{
    public class CoordinatesTests
    {
        [Theory]
        [InlineData("1.00:01.INP40000")]
        [InlineData("0.02:00.INP40000-1")]
        [InlineData("3.15:07.STA00013:2")]
        [InlineData("2.01:03.ALM99902-1.00:01.INP00005")]
        public void ResourceCoordinatesRoundTrip(string text)
        {
            var coordinates = ResourceCoordinates.TryParse(text);
            Assert.Equal(text, coordinates.ToString());
            // The device and interface parts print as the API mapper sends them.
            Assert.Equal(text.Substring(0, text.IndexOf('.', 2)), coordinates.DeviceCoordinates.ToString());
            Assert.Equal(coordinates, (int)coordinates.InterfaceCoordinates + coordinates.DeviceId + ResourceId.Parse(coordinates.ResourceId.ToString()));
        }

        [Fact]
        public void DeviceAndInterfaceRoundTrip()
        {
            var device = DeviceCoordinates.TryParse("4.15:07");
            Assert.Equal("4.15:07", device.ToString());
            Assert.Equal(247, device.DeviceId.Address);
            Assert.Equal("4", InterfaceCoordinates.TryParse("4").ToString());
            // A single digit is accepted and printed with two.
            Assert.Equal("1.00:01", DeviceCoordinates.TryParse("1.0:1").ToString());
        }

        [Theory]
        [InlineData("1.16:00")]
        [InlineData("1.00")]
        [InlineData("x.00:01")]
        [InlineData(null)]
        public void BadDeviceTextIsRefused(string text)
        {
            Assert.Null(DeviceCoordinates.TryParse(text));
        }

        [Theory]
        [InlineData("1.00:01.IN40000")]
        [InlineData("1.00:01.INP40000:x")]
        [InlineData("1.00:01")]
        public void BadResourceTextIsRefused(string text)
        {
            Assert.Null(ResourceCoordinates.TryParse(text));
        }

        [Fact]
        public void SupervisorAddressIsPurgedFromRanges()
        {
            var range = DeviceId.GetRange(new DeviceId(1), new DeviceId(40), Dalvato.Go.Constants.Enums.NetworkProtocol.Modbus);
            var invalid = DeviceId.PurgeInvalidAddressesFrom(range, Dalvato.Go.Constants.Enums.NetworkProtocol.Modbus);
            Assert.Equal(new[] { DeviceId.SupervisorId }, invalid);
            Assert.False(range.Contains(DeviceId.SupervisorId));
        }

        [Fact]
        public void ADescriptionGivesBackItsResourceId()
        {
            var number = new Dalvato.Go.BusinessObjects.TranslatableDescription("INP40000", "7", TypeCodeIndexType.Number).AsResourceId();
            Assert.Equal(TypeCodeIndexType.Number, number.Index.Type);
            var code = new Dalvato.Go.BusinessObjects.TranslatableDescription("ALM00001", "PCF00065", TypeCodeIndexType.TranslationCode).AsResourceId();
            Assert.Equal("ALM00001-PCF00065", code.ToString());
        }
    }
}
