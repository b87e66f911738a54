/*
 * Keeps one device filter and a cached evaluation of it against the site hierarchy in static
 * state, and turns that evaluation into a real-time XML snapshot. SetFilter parses the incoming
 * request, saves it to disk and swaps it in. The Filter and Evaluation properties load lazily: the
 * filter is read from file on first use, and the evaluation is computed from it on demand.
 * Replacing the filter or a site change clears the cached evaluation, so the next GetData or
 * SetFilter call re-evaluates it. GetData walks the evaluation from interfaces to devices to
 * resources, writing one nested element per level.
 */
namespace Dalvato.Go.Business.Services.RealTime
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using Common;
    using Common.Delegates;
    using Common.Helpers;
    using Dalvato.Go.Trace;
    using Filters.Adaptive;
    using Network;
    using Presentation;
    using Dalvato.Go.Services.DataTransfer;
    using Services.DataTransfer;

    /// <summary>
    /// A service that produces a data snapshot filtered by an XML filter (a data structure that represents an hierarchy).
    /// </summary>
    public static class RealTimeService
    {
        /// <summary>
        /// The main file and its backup share this base name and live in the backend folder.
        /// </summary>
        private const string ConfigurationFilename = "RealTimeServiceFilter";
        private static readonly string ConfigurationBackupFilepath = Path.Combine(Paths.BackendFolder, ConfigurationFilename + ".backup.xml");
        private static readonly string ConfigurationFilepath = Path.Combine(Paths.BackendFolder, ConfigurationFilename + ".xml");
        private static AdaptiveFilter.Evaluation _evaluation = null;
        private static AdaptiveFilter _filter = null;

        /// <summary>
        /// A site change makes the cached evaluation stale, so only the evaluation is dropped and
        /// the filter is kept.
        /// </summary>
        static RealTimeService()
        {
            ServiceCommon.SiteChanged += () => 
            {
                _evaluation = null;
            };
        }

        /// <summary>
        /// Sets the filter for this service.
        /// </summary>
        /// <remarks>The filter is an object that represents a device hierarchy and information about the culture (number format) to be used in the filtering process.</remarks>
        /// <param name="xmlSetConfigurationRequest">Request that contains the XML filter and the XML culture information.</param>
        /// <returns>An object that tells whether the filter:
        /// - had a syntax error (<c>IsWellFormed = false</c>);
        /// - had an error while saving the new filter to file (<c>ErrorSavingFilter = true</c>);
        /// - was set successfully (<c>IsEmpty = false</c>) and the filter has no devices (<c>IsEmpty = true</c>).
        /// </returns>
        public static RealTimeFilterApplicationResult SetFilter(string xmlSetConfigurationRequest)
        {
            // Renaming every occurrence of the request root gives AdaptiveFilter.Create the root
            // it parses. For example, <setRealTimeFilterRequest>…</setRealTimeFilterRequest>
            // becomes <filter>…</filter>. The renamed text is also what gets saved, so
            // LoadFilterFromFile can parse the file directly.
            string xmlRootElement = xmlSetConfigurationRequest.Replace("setRealTimeFilterRequest", "filter");

            RealTimeFilterApplicationResult result = new RealTimeFilterApplicationResult();
            AdaptiveFilter filter = AdaptiveFilter.Create(xmlRootElement);

            result.IsWellFormed = (filter != null);

            if (result.IsWellFormed) result.ErrorSavingFilter = !SaveFilterToFile(xmlRootElement);
            
            // Assigning Filter also clears the cached evaluation, so the emptiness check below is
            // computed against the filter that is current now.
            if (!result.ErrorSavingFilter) Filter = filter;

            // IsEmpty is true when the evaluated filter selects no interface, whether or not the
            // filter was replaced.
            if (Evaluation.Interfaces.Count == 0) result.IsEmpty = true;
            
            return result;
        }
        
        internal static string GetData()
        {
            StringBuilder sb = new StringBuilder();
            using (XmlTextWriter xmlResponse = new XmlTextWriter(new StringWriter(sb)))
            {
                xmlResponse.Formatting = Formatting.Indented;
                xmlResponse.WriteRaw("<?xml version=\"1.0\"?>");
                xmlResponse.WriteStartElement("realTimeResponse");
                    // The timestamp is local time trimmed to whole seconds.
                    xmlResponse.WriteAttributeValue("timestamp",  DateTimeHelper.TrimToSeconds(DateTime.Now));
                    foreach (IGeneralNetwork isl in Evaluation.Interfaces) WriteInterface(xmlResponse, isl);
                xmlResponse.WriteEndElement();
                return sb.ToString();
                
            }
        }

        private static AdaptiveFilter.Evaluation Evaluation
        {
            get
            {
                // The evaluation is computed once against ServiceCommon.Hierarchy and reused until
                // the Filter setter or SiteChanged sets it to null.
                return _evaluation ?? (_evaluation = Filter.EvaluateOn(ServiceCommon.Hierarchy, null));
            }
        }

        private static AdaptiveFilter Filter
        {
            get
            {
                // When no filter is held, reading this property reads the disk.
                return _filter ?? (_filter = LoadFilterFromFile());
            }
            set
            {
                _filter = value;
                _evaluation = null;
            }
        }

        private static AdaptiveFilter LoadFilterFromFile()
        {
            // The main file is tried before the backup, so the backup is used only when the main
            // file is absent, unreadable or does not parse.
            string[] srcFiles = new[] { ConfigurationFilepath, ConfigurationBackupFilepath };

            foreach (string srcFile in srcFiles)
            {
                try
                {
                    if (File.Exists(srcFile) == false)
                    {
                        continue;
                    }
                    byte[] buffer = FileSystemHelper.ManagedRead(srcFile);
                    AdaptiveFilter filter = AdaptiveFilter.Create(Encoding.UTF8.GetString(buffer, 0, buffer.Length));

                    if (filter != null)
                    {
                        return filter;
                    }
                }
                catch (Exception exc)
                {
                    Tracer.TraceException(typeof(RealTimeService), "LoadFilterFromFile()", null, exc);
                }
            }

            // When neither file yields a filter, an empty filter is returned and cached by the
            // Filter getter.
            return new AdaptiveFilter();
        }

        private static bool SaveFilterToFile(string xmlFilter)
        {
            try
            {
                // The current file is copied to the backup before it is overwritten, so a failed
                // write still leaves the previous filter for LoadFilterFromFile to fall back on.
                if (File.Exists(ConfigurationFilepath))
                {
                    if (File.Exists(ConfigurationBackupFilepath)) File.Delete(ConfigurationBackupFilepath);
                    File.Copy(ConfigurationFilepath, ConfigurationBackupFilepath, true);
                }

                if (File.Exists(ConfigurationFilepath)) File.Delete(ConfigurationFilepath);

                // The result of ManagedWrite becomes SetFilter's ErrorSavingFilter, negated. An
                // exception in any step is traced and also reported as false.
                return FileSystemHelper.ManagedWrite(ConfigurationFilepath, xmlFilter);
            }
            catch (Exception exc)
            {
                Tracer.TraceException(typeof(RealTimeService), "SaveFilterToFile(String)", null, exc);
                return false;
            }
        }

        private static void WriteDevice(XmlWriter writer, IGeneralDevice device)
        {
            writer.WriteStartElement("device");
            
            writer.WriteAttributeValue("address", device.Coordinates.DeviceId.ToString());

            // The isNoLink attribute is written only when it is true. When it is missing, it means
            // false.
            if (device.IsNoLink) writer.WriteAttributeValue("isNoLink", device.IsNoLink);

            // Only the device resources that the filter's evaluation selects are written, not
            // every resource on the device.
            foreach (IGeneralResource res in Evaluation.ResourceCodomain(device.Coordinates)) WriteResource(writer, res);

            writer.WriteEndElement();
        }
        
        private static void WriteInterface(XmlWriter writer, IGeneralNetwork @interface)
        {
            writer.WriteStartElement("interface");
            
            writer.WriteAttributeValue("id", @interface.Coordinates.Id);
            
            // Devices are likewise limited to those the evaluation selects under this interface.
            foreach (IGeneralDevice device in Evaluation.DeviceCodomain(@interface.Coordinates)) WriteDevice(writer, device);

            writer.WriteEndElement();
        }
        
        private static void WriteResource(XmlWriter writer, IGeneralResource resource)
        {
            // Values are formatted as bare numbers in the filter's culture, with no glyphs, units
            // or fallback text. The "{0}" pattern leaves the formatted value alone.
            ValuePresentationOptions options = new ValuePresentationOptions()
            {
                Culture = RealTimeService.Filter.CultureInfo,
                Fallback = false,
                UseGlyphs = false,
                IncludeMeasurementUnit = false,
                UseMetadataGlyphs = false,
                AsNumber = true,
                Pattern = "{0}"
            };

            writer.WriteStartElement("resource");
            writer.WriteAttributeValue("id",            resource.Id.ToString());
            writer.WriteAttributeValue("value",         Presentation.Facade.Value(resource.CurrentValue, options));
            writer.WriteEndElement();
        }
    }
}
