using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// A device templates file (Paths.DeviceTemplatesFilePath): controller templates, each a description and the
    /// aliases it gives to resources by id. The layout designer reads the same file.
    /// </summary>
    [XmlRoot("controllerTemplatesExport", Namespace = "", IsNullable = false)]
    public sealed class ControllerTemplatesExport
    {
        [XmlArray("controllerTemplates"), XmlArrayItem("controllerTemplate")]
        public List<ControllerTemplate> ControllerTemplates { get; set; } = new List<ControllerTemplate>();

        /// <summary>
        /// Reads a device templates file; a file that is missing or of another kind gives null.
        /// </summary>
        public static ControllerTemplatesExport LoadTemplate(string filePath)
        {
            try
            {
                using (var reader = File.OpenRead(filePath))
                    return (ControllerTemplatesExport)new XmlSerializer(typeof(ControllerTemplatesExport)).Deserialize(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
