/*
 * Builds a table that pairs text markers with the four resource categories Door, Fan, Compressor
 * and Defrost, so that a marker string can be matched to its category.
 */
using System.Text;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// Holds no state, so the map is rebuilt from the translator each time it is requested.
    /// </summary>
    public static class ResourceCategories
    {
        /// <summary>
        /// The marker strings come from P0435Translator for the given version, so each version
        /// yields its own map.
        /// </summary>
        public static MapItem<string, ResourceCategory>[] GetMap(P0435Version version)
        {
            // A new four-entry array is created on every call, so a caller that changes its copy
            // leaves other callers' maps untouched.
            return new MapItem<string, ResourceCategory>[]{
                new MapItem<string,ResourceCategory>(P0435Translator.GetString(P0435Functions.STRING_4_DOOR_MARKER, version),ResourceCategory.Door),
                new MapItem<string,ResourceCategory>(P0435Translator.GetString(P0435Functions.STRING_4_FAN_MARKER, version),ResourceCategory.Fan),
                new MapItem<string,ResourceCategory>(P0435Translator.GetString(P0435Functions.STRING_4_COMPRESSOR_MARKER, version),ResourceCategory.Compressor),
                new MapItem<string,ResourceCategory>(P0435Translator.GetString(P0435Functions.STRING_4_DEFROST_MARKER, version),ResourceCategory.Defrost)
            };
        }
    }
}
