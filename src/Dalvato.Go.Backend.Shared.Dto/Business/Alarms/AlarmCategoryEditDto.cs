/*
 * Carries the posted alarm category edit form and turns comma-separated selections into XML filter
 * fragments. AlarmCategoryEditDto holds actions and time frames as lists of integer ids, and
 * post-selected devices and alarms as plain strings. GetDeviceFilterXml groups device entries
 * under interface elements, and GetAlarmsFilterXml writes one resource element per distinct alarm
 * id. Both helpers return a fragment with no root element and one element per line, or an empty
 * string for null or empty input.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Alarms
{
    /// <summary>
    /// Posted when clicking on manage alarm categories &amp; copy alarm category
    /// </summary>
    public sealed class AlarmCategoryEditDto
    {
        /// <summary>
        /// Lists start empty and the post-selected strings start as empty strings, which the
        /// helpers turn into an empty fragment if passed to them.
        /// </summary>
        public AlarmCategoryEditDto()
        {
            Actions = new List<int>();
            Timeframes = new List<int>();
            PreSelectedDeviceIds = new List<string>();
            PreSelectedAlarmIds = new List<string>();
            PostSelectedDeviceIds = string.Empty;
            PostSelectedAlarmIds = string.Empty;
        }
        public List<int> Actions { get; set; }
        public string AlarmFilter { get; set; }
        public bool AppliesToAllAlarms { get; set; }
        public bool AppliesToAllDevices { get; set; }
        public string DeviceFilter { get; set; }
        public bool Enabled { get; set; }
        public bool Escalate { get; set; }
        public string Icon { get; set; }
        public int Id { get; set; }
        public int Level { get; set; }
        public string Name { get; set; }
        public List<int> Timeframes { get; set; }
        public List<string> PreSelectedDeviceIds { get; set; }
        public List<string> PreSelectedAlarmIds { get; set; }
        public string PostSelectedDeviceIds { get; set; }
        public string PostSelectedAlarmIds { get; set; }
    }

    public static class AlarmCategoryEditDtoHelpers
    {
        /// <summary>
        /// These are the tag and attribute names of the generated filter XML; interface and
        /// resource elements share the attribute name id.
        /// </summary>
        private const string FILTER_XML_DEVICE_TAG = "device";
        private const string FILTER_XML_DEVICE_ADDRESS = "address";
        private const string FILTER_XML_INTERFACE_TAG = "interface";
        private const string FILTER_XML_INTERFACE_ID = "id";
        private const string FILTER_XML_RESOURCE_TAG = "resource";
        private const string FILTER_XML_RESOURCE_ID = "id";

        /// <summary>
        /// Each comma-separated entry must be interfaceId.deviceAddress. int.Parse throws on a
        /// non-numeric id, an entry with no dot throws IndexOutOfRangeException, and only the text
        /// up to a second dot is kept as the address. For example, "1.A,1.B,2.C" gives interface 1
        /// holding devices A and B, then interface 2 holding device C.
        /// </summary>
        public static string GetDeviceFilterXml(string selectedDevices)
        {
            if (string.IsNullOrEmpty(selectedDevices))
            {
                return string.Empty;
            }

            var selectedDevicesArray = selectedDevices.Split(',');

            StringBuilder stringBuilder = new StringBuilder();
            // -1 means no interface element is open yet, so the first entry opens one without
            // closing anything.
            int previousInterfaceId = -1;
            foreach (var deviceDescription in selectedDevicesArray)
            {
                var deviceCoords = deviceDescription.Split('.');
                int interfaceId = int.Parse(deviceCoords[0]);
                string deviceAddress = deviceCoords[1];

                // A new element opens only when the id differs from the previous entry's, so
                // grouping follows input order: "1.A,2.B,1.C" yields two separate interface 1
                // elements.
                if (previousInterfaceId != interfaceId)
                {
                    if (previousInterfaceId != -1)
                    {
                        // end previous interface
                        stringBuilder.AppendLine(string.Format("</{0}>", FILTER_XML_INTERFACE_TAG));
                    }

                    previousInterfaceId = interfaceId;

                    string interfaceXml = string.Format("<{0} {1}=\"{2}\">",
                        FILTER_XML_INTERFACE_TAG,
                        FILTER_XML_INTERFACE_ID,
                        interfaceId);

                    stringBuilder.AppendLine(interfaceXml);
                }

                // SecurityElement.Escape replaces XML-special characters such as < and & in the
                // address so it stays a valid attribute value; the interface id is an int and
                // needs no escaping.
                string deviceXml = string.Format("<{0} {1}=\"{2}\"/>",
                    FILTER_XML_DEVICE_TAG,
                    FILTER_XML_DEVICE_ADDRESS,
                    SecurityElement.Escape(deviceAddress));

                stringBuilder.AppendLine(deviceXml);
            }

            // This closes the interface element still open after the last entry.
            if (previousInterfaceId != -1)
            {
                // end previous interface
                stringBuilder.AppendLine(string.Format("</{0}>", FILTER_XML_INTERFACE_TAG));
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Distinct drops repeated ids, keeping first-seen order, but ids are not trimmed, so
        /// "3,5,3" gives resources 3 and 5 while "3, 3" gives two elements.
        /// </summary>
        public static string GetAlarmsFilterXml(string selectedAlarms)
        {
            if (string.IsNullOrEmpty(selectedAlarms))
            {
                return string.Empty;
            }

            var selectedAlarmsArray = selectedAlarms.Split(',').Distinct();

            var stringBuilder = new StringBuilder();
            foreach (var selectedAlarmId in selectedAlarmsArray)
            {
                // The alarm id is escaped the same way as device addresses, since it is arbitrary
                // text from the posted string.
                string resourceXml = string.Format("<{0} {1}=\"{2}\"/>",
                    FILTER_XML_RESOURCE_TAG,
                    FILTER_XML_RESOURCE_ID,
                    SecurityElement.Escape(selectedAlarmId));

                stringBuilder.AppendLine(resourceXml);
            }

            return stringBuilder.ToString();
        }
    }
}
