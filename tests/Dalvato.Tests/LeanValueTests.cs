using System.Linq;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums.Legacy;
using Xunit;

namespace Dalvato.Tests
{
    public class LeanValueTests
    {
        // The supervisor device's disk-space input: an analog input with no DAM resource gets a
        // numeric value from its producer.
        [Fact]
        public void VirtualAnalogInputGetsANumericValue()
        {
            var descriptor = new LeanResourceDescriptor() { Id = new ResourceId("INP99999") };
            descriptor.AddSystemTags(LeanTranspositions.GetResourceTypesTags(ResourceType.AnalogInput).ToList());

            var resource = new LeanHierarchyResource(descriptor, null);

            Assert.IsType<NumericResourceValue>(AbstractResourceValue.CreateLogical(resource, null, null));
        }
    }
}
