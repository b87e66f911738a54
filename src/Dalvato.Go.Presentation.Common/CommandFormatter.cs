/*
 * Presents device commands by looking them up in the supervisor's current hierarchy, which is
 * fetched again on each call. It returns command names, descriptions, translated argument names
 * and per-device command sets. Text inputs are first checked against the id or coordinate pattern.
 * Text that does not match returns an empty result, so it never reaches Parse.
 */
using System.Globalization;
using System.Linq;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Common
{
    public static class CommandFormatter
    {
        /// <summary>
        /// Returns the argument descriptions translated in declared order. The list is empty when
        /// the text is not a resource id or no command has that id.
        /// </summary>
        public static ReadOnlyList<string> GetCommandArgumentsNames(CultureInfo culture, string commandIdText)
        {
            if (!ResourceId.ResourceIdPattern.IsMatch(commandIdText))
                return ReadOnlyList<string>.Empty;

            var commandId = ResourceId.Parse(commandIdText);
            var commandDescriptor = TheSupervisor.Instance.GetCurrentHierarchy().Commands.FirstOrDefault(d => d.Id == commandId);
            return commandDescriptor == null
                       ? ReadOnlyList<string>.Empty
                       : new ReadOnlyList<string>(commandDescriptor.Arguments.Select(a => Translation.TranslatableDescription(culture, a.Description)));
        }

        public static string GetCommandDescription(CultureInfo culture, ResourceId commandId)
        {
            var commandDescriptor = TheSupervisor.Instance.GetCurrentHierarchy().Commands.FirstOrDefault(d => d.Id == commandId);
            // An unknown command id is shown as the translated raw id instead of a name.
            return commandDescriptor != null ? GetCommandName(culture, commandDescriptor) : Translation.ResourceId(culture, commandId);
        }

        public static Set<DeviceCommandDescriptor> GetCommandDescriptors(string deviceCoordinatesText)
        {
            if (!DeviceCoordinates.DeviceCoordinatesPattern.IsMatch(deviceCoordinatesText))
                return Set<DeviceCommandDescriptor>.Empty;

            var deviceCoordinates = DeviceCoordinates.Parse(deviceCoordinatesText);
            var device = TheSupervisor.Instance.GetCurrentHierarchy()[deviceCoordinates];
            // Returns an empty set when the coordinates match no device in the hierarchy.
            return device != null ? (new Set<DeviceCommandDescriptor>(device.GetCommandDescriptors())) : Set<DeviceCommandDescriptor>.Empty;
        }

        public static string GetCommandName(CultureInfo culture, DeviceCommandDescriptor deviceCommand)
        {
            // A null descriptor yields the culture's "undefined" text rather than failing.
            return deviceCommand != null
                       ? Translation.TranslatableDescription(culture, deviceCommand.Description)
                       : DictionaryConstants.UNDEFINED[culture];
        }
    }
}
