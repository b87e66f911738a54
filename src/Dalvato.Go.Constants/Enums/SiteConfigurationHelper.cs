/*
 * Classifies a legacy ResourceType as analog or digital by comparing it with the matching input
 * and output members; any other type is neither.
 */
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Constants.Enums
{
    public static class SiteConfigurationHelper
    {
        public static bool IsAnalog(this ResourceType resourceType)
        {
            return resourceType == ResourceType.AnalogInput || resourceType == ResourceType.AnalogOutput;
        }

        public static bool IsDigital(this ResourceType resourceType)
        {
            return resourceType == ResourceType.DigitalInput || resourceType == ResourceType.DigitalOutput;
        }
    }
}
