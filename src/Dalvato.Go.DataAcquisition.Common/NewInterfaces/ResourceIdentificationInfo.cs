/*
 * Unit and decimal-position pair describing a resource, set once in the constructor, where a
 * missing decimal position is stored as zero.
 */
namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
    public class ResourceIdentificationInfo
    {
        public ResourceIdentificationInfo(string measurementUnit, sbyte? decimalPosition)
        {
            MeasurementUnit = measurementUnit;
            if (decimalPosition.HasValue)
            {
                DecimalPosition = decimalPosition.Value;
                return;
            }
            // Reached only when decimalPosition is null, so null and an explicit 0 end up
            // indistinguishable.
            DecimalPosition = 0;
        }

        public string MeasurementUnit { get; private set; }
        public sbyte DecimalPosition { get; private set; }
    }
}
