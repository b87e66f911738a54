/*
 * Builds a one-shot XML snapshot of the plant identity, the site state and the software versions,
 * read from global settings, the hardware and the site hierarchy at the time of each call. The
 * result is not cached, so each call reflects the current settings and hierarchy. The document has
 * a systemInfoResponse root with three child elements: plant, siteConfiguration and version.
 */
namespace Dalvato.Go.Business.Services.SystemInfo
{
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using Common.Hardware;
    using Common.Helpers;
    using Helpers;
    using Network;

    /// <summary>
    /// Builds the reponse to a system info request.
    /// </summary>
    /// <remarks>
    /// This class cannot be serialized.
    /// </remarks>
    internal static class SystemInfoResponse
    {
        /// <summary>
        /// Writes the XML string representative for the response to a system info request.
        /// </summary>
        /// <returns>The XML string representative for the response to a system info request.</returns>
        public static string Write()
        {
            // Each running flag is mapped to the literal "started" or "stopped" for the response.
            string dacqState = BusinessObjects.Settings.GenericSettings.GenericSettings.AcquisitionsRunning ? "started" : "stopped";
            string scheduledState = BusinessObjects.Settings.GenericSettings.GenericSettings.SchedulerRunning ? "started" : "stopped";
                        
            var sb = new StringBuilder();
            using (XmlTextWriter xmlResponse = new XmlTextWriter(new StringWriter(sb)))
            {
                xmlResponse.Formatting = Formatting.Indented;
                // The XML declaration is written as raw text with no encoding attribute, because
                // the output is a string and not a byte stream.
                xmlResponse.WriteRaw("<?xml version=\"1.0\"?>");
                xmlResponse.WriteStartElement("systemInfoResponse");
                    xmlResponse.WriteStartElement("plant");
                        xmlResponse.WriteAttributeValue("name",                     BusinessObjects.Settings.GenericSettings.GenericSettings.PlantName.Value);
                        xmlResponse.WriteAttributeValue("notes",                    BusinessObjects.Settings.GenericSettings.GenericSettings.PlantNotes.Value);
                        xmlResponse.WriteAttributeValue("macAddress",               HardwareAccess.GetChosenMAC().ToString());
                        // The current time is local time trimmed to whole seconds, the same as the
                        // real-time response timestamp.
                        xmlResponse.WriteAttributeValue("currentTime",              DateTimeHelper.TrimToSeconds(System.DateTime.Now));
                    xmlResponse.WriteEndElement();
                    xmlResponse.WriteStartElement("siteConfiguration");
                        xmlResponse.WriteAttributeValue("acquisitions",             dacqState);
                        xmlResponse.WriteAttributeValue("scheduledActions",         scheduledState);
                        // All three counts enumerate the live hierarchy on each call: networks,
                        // then all devices, then all resources under it.
                        xmlResponse.WriteAttributeValue("interfaces",               ServiceCommon.Hierarchy.Networks.Count());
                        xmlResponse.WriteAttributeValue("devices",                  GeneralHierarchyHelper.Devices(ServiceCommon.Hierarchy).Count());
                        xmlResponse.WriteAttributeValue("resources",                GeneralHierarchyHelper.Resources(ServiceCommon.Hierarchy).Count());
                    xmlResponse.WriteEndElement();
                    xmlResponse.WriteStartElement("version");
                        xmlResponse.WriteAttributeValue("application",              VersionInfo.ApplicationVersion);
                        xmlResponse.WriteAttributeValue("database",                 VersionInfo.DatabaseVersion);
                        xmlResponse.WriteAttributeValue("operatingSystem",          VersionInfo.OsVersion);
                        xmlResponse.WriteAttributeValue("uBoot",                    VersionInfo.CompatibleUBootVersion);
                    xmlResponse.WriteEndElement();
                xmlResponse.WriteEndElement();
            }
            // The buffer is read only after the writer is disposed, so every element written above
            // has reached it.
            return sb.ToString();
        }
    }
}
