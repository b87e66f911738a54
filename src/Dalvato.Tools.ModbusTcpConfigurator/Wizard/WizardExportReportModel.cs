using System.Text;

namespace Dalvato.Tools.ModbusTcpConfigurator.Wizard
{
    /// <summary>
    /// What the wizard left out of the map while building it, counted by reason.
    /// </summary>
    public class WizardExportReportModel
    {
        public int OfflineDevices { get; set; }

        public int SkippedDevices { get; set; }

        public int OfflineResources { get; set; }

        public int SkippedResources { get; set; }

        public int UnsupportedResources { get; set; }

        /// <summary>
        /// The report as shown after an export, one line per count.
        /// </summary>
        public string GetMessage()
        {
            var message = new StringBuilder("Modbus TCP map exported.");
            message.AppendLine();
            message.AppendLine($"Offline devices not copied: {OfflineDevices}");
            message.AppendLine($"Devices skipped (no Modbus address left): {SkippedDevices}");
            message.AppendLine($"Offline resources not copied: {OfflineResources}");
            message.AppendLine($"Resources skipped (no registry left): {SkippedResources}");
            message.Append($"Unsupported resources: {UnsupportedResources}");
            return message.ToString();
        }
    }
}
