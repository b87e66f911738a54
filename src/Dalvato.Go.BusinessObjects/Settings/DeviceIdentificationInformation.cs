using System.Collections.Generic;
using System.Globalization;

namespace Dalvato.Go.BusinessObjects.Settings
{
    /// <summary>
    /// The identification codes a field device reports (model, polycarbonate, firmware mask and
    /// revision); each is null while unknown.
    /// </summary>
    public sealed class DeviceIdentificationInformation
    {
        public uint? ModelNumber { get; set; }

        public uint? PolycarbonateNumber { get; set; }

        public uint? FirmwareMaskNumber { get; set; }

        public uint? FirmwareRevision { get; set; }

        /// <summary>
        /// The known codes on one line, for example "Model 12 Poly 34 Mask 5 Rev 6"; empty when
        /// none is known.
        /// </summary>
        public string CompactInformation()
        {
            var parts = new List<string>();
            Add(parts, "Model", ModelNumber);
            Add(parts, "Poly", PolycarbonateNumber);
            Add(parts, "Mask", FirmwareMaskNumber);
            Add(parts, "Rev", FirmwareRevision);
            return string.Join(" ", parts);
        }

        private static void Add(List<string> parts, string label, uint? value)
        {
            if (value.HasValue)
            {
                parts.Add(label + " " + value.Value.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
