/*
 * Maps device and resource enum values to the image paths the web pages show. Four static
 * dictionaries are filled once, and the public methods look values up in them. Resource categories
 * have three image sets: active, inactive and not computable. The four-argument ResourceCategory
 * picks the set, or returns a fixed empty image when the resource does not exist. Each lookup uses
 * the dictionary indexer, so a value that is not a key throws KeyNotFoundException instead of
 * returning a default.
 */
using System.Collections.Generic;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Constants.Enums;
using ResourceType = Dalvato.Go.Constants.Enums.Legacy.ResourceType;

namespace Dalvato.Go.Presentation.Web.Helpers
{
    internal static class Images
    {
        /// <summary>
        /// The "On" images cover only Compressor, Defrost, Door and Fan. Any other category makes
        /// the active branch of ResourceCategory throw.
        /// </summary>
        private static readonly Dictionary<ResourceCategory, string> MapActiveResourceCategories =
            new Dictionary<ResourceCategory, string>
            {
                { Dalvato.Go.Constants.Enums.ResourceCategory.Compressor, "/media/img/Networks/Devices/CompressorOn.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Defrost, "/media/img/Networks/Devices/DefrostOn.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Door, "/media/img/Networks/Devices/DoorOn.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Fan, "/media/img/Networks/Devices/FanOn.gif" }
            };

        /// <summary>
        /// Holds three filter types. AlgorithmFilterType throws for any other value.
        /// </summary>
        private static readonly Dictionary<AlgorithmParameter.AlgorithmFilterType, string> MapAlgorithmFilterTypes =
            new Dictionary<AlgorithmParameter.AlgorithmFilterType, string>
            {
                { AlgorithmParameter.AlgorithmFilterType.Device, "/media/img/Entities/Items/CatLevelDevFilter.gif" },
                { AlgorithmParameter.AlgorithmFilterType.SubsidiaryInput, "/media/img/Entities/Items/SubsiadiryFilterInput.gif" },
                { AlgorithmParameter.AlgorithmFilterType.SubsidiaryOutput, "/media/img/Entities/Items/SubsiadiryFilterOutput.gif" }
            };

        /// <summary>
        /// Has the same four keys as the active map, so switching between on and off never finds a
        /// key missing in one map but present in the other.
        /// </summary>
        private static readonly Dictionary<ResourceCategory, string> MapInactiveResourceCategories =
            new Dictionary<ResourceCategory, string>
            {
                { Dalvato.Go.Constants.Enums.ResourceCategory.Compressor, "/media/img/Networks/Devices/CompressorOff.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Defrost, "/media/img/Networks/Devices/DefrostOff.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Door, "/media/img/Networks/Devices/DoorOff.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Fan, "/media/img/Networks/Devices/FanOff.gif" }
            };

        /// <summary>
        /// Used whenever noLink is true, whatever the value of on.
        /// </summary>
        private static readonly Dictionary<ResourceCategory, string> MapNolinkResourceCategories =
            new Dictionary<ResourceCategory, string>
            {
                { Dalvato.Go.Constants.Enums.ResourceCategory.Compressor, "/media/img/Networks/Devices/CompressorNotComputable.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Defrost, "/media/img/Networks/Devices/DefrostNotComputable.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Door, "/media/img/Networks/Devices/DoorNotComputable.gif" },
                { Dalvato.Go.Constants.Enums.ResourceCategory.Fan, "/media/img/Networks/Devices/FanNotComputable.gif" }
            };

        /// <summary>
        /// Keys are the legacy ResourceType enum brought in by the alias in the usings. Only four
        /// types have an image.
        /// </summary>
        private static readonly Dictionary<ResourceType, string> MapResourceTypes = new Dictionary<ResourceType, string>
            {
                { Dalvato.Go.Constants.Enums.Legacy.ResourceType.AnalogInput, "/media/img/Networks/Resources/Analog.gif" },
                { Dalvato.Go.Constants.Enums.Legacy.ResourceType.DigitalInput, "/media/img/Networks/Resources/Digital.gif" },
                { Dalvato.Go.Constants.Enums.Legacy.ResourceType.Status, "/media/img/Networks/Resources/State.gif" },
                { Dalvato.Go.Constants.Enums.Legacy.ResourceType.Alarm, "/media/img/Networks/Resources/Alarm.gif" }
            };

        public static string AlgorithmFilterType(AlgorithmParameter.AlgorithmFilterType filterType)
        {
            return MapAlgorithmFilterTypes[filterType];
        }

        /// <summary>
        /// Passes noLink = false and exists = true, so the result is always the plain on or off
        /// image for the category.
        /// </summary>
        public static string ResourceCategory(ResourceCategory category, bool on)
        {
            return ResourceCategory(category, on, false, true);
        }

        /// <summary>
        /// The checks run in a fixed order: exists first, then noLink, then on. For example, Fan
        /// with on = true, noLink = true and exists = true gives FanNotComputable. With exists =
        /// false the empty image comes back even for a category none of the maps contain.
        /// </summary>
        public static string ResourceCategory(ResourceCategory category, bool on, bool noLink, bool exists)
        {
            if (!exists)
            {
                return "/media/img/Others/EmptySmall.gif";
            }
            if (!noLink)
            {
                if (!on)
                {
                    return MapInactiveResourceCategories[category];
                }
                return MapActiveResourceCategories[category];
            }
            return MapNolinkResourceCategories[category];
        }

        /// <summary>
        /// Throws KeyNotFoundException for any legacy type other than AnalogInput, DigitalInput,
        /// Status and Alarm.
        /// </summary>
        public static string ResourceType(ResourceType resourceType)
        {
            return MapResourceTypes[resourceType];
        }
    }
}
