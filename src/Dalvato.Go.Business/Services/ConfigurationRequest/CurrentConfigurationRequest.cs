/*
 * Describes the XML request for a site's current configuration and writes the matching response.
 * The request carries a culture name and two flags that choose whether commands and parameters are
 * included. Its CultureInfo is resolved lazily and cached until Culture changes. The response
 * writer builds a site descriptor from those values and serializes it. It then moves the
 * serialized root's attributes and content under a new currentConfigurationResponse element and
 * returns the result as indented XML text.
 */
using Dalvato.Go.BusinessObjects;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using System.Linq;
using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.Helpers;
using System.Xml;
using System.IO;
using System.Text;


namespace Dalvato.Go.Business.Services.ConfigurationRequest
{
    #region CurrentConfigurationRequest

    [XmlRoot("currentConfigurationRequest", Namespace = "", IsNullable=false)]
    [XmlType(AnonymousType = true)]
    public sealed class CurrentConfigurationRequest
    {
        #region Fields

        private string _culture;
        private CultureInfo _cultureInfo;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Culture in the form "en-GB"
        /// </summary>
        [XmlAttribute("culture"), DefaultValue("")]
        public string Culture
        {
            get { return _culture; }
            // Clearing the cached CultureInfo makes the next read of CultureInfo resolve the new
            // name.
            set { _culture = value; _cultureInfo = null; }
        }

        /// <summary>
        /// The commands are to be included in the response
        /// </summary>
        [XmlAttribute("getCommands"), DefaultValue(false)]
        public bool GetCommands { get; set; }

        /// <summary>
        /// To include the site's parameters
        /// </summary>
        [XmlAttribute("getParameters"), DefaultValue(false)]
        public bool GetParameters { get; set; }

        /// <summary>
        /// Culture defined by Culture, if any
        /// </summary>
        [XmlIgnore]
        public System.Globalization.CultureInfo CultureInfo
        {
            get
            {
                if (_cultureInfo == null)
                {
                    // On success the stored name is replaced by the resolved culture's name. It is
                    // written to the field directly, so the cache is not cleared. If the cache
                    // stays null, the next read tries again.
                    if (ServiceCommon.DefineCultureInfo(Culture, out _cultureInfo))
                        _culture = _cultureInfo.Name;
                }
                return _cultureInfo;
            }
        }

        #endregion Properties
    }

    #endregion CurrentConfigurationRequest

    #region CurrentConfigurationResponse

    internal static class CurrentConfigurationResponse
    {
        #region Methods

        /// <summary>
        /// Serialiaxe the site into an XML string
        /// </summary>
        public static string Write(CompactSite site, CurrentConfigurationRequest request)
        {
            var siteDescriptior = SiteDescriptor.Generate(site, request.CultureInfo, request.GetCommands,
                request.GetParameters);

            var serialize = GenericSerializer.Serialize(siteDescriptior);

            var doc = new XmlDocument();
            doc.LoadXml(serialize);

            // Takes the node after the first child, which is the serialized root element when the
            // text starts with an XML declaration.
            var newMasterNode = doc.FirstChild.NextSibling;
            var attributeCollection = newMasterNode.Attributes;

            var newdoc = new XmlDocument();
            var dec = newdoc.CreateXmlDeclaration("1.0", null, null);
            newdoc.AppendChild(dec);

            var node = newdoc.CreateElement("currentConfigurationResponse");

            // Assigning InnerXml re-parses the root's children as markup into the new document
            // rather than moving the original nodes.
            node.InnerXml = newMasterNode.InnerXml;


            // Attributes are recreated by name and value because nodes owned by another
            // XmlDocument cannot be appended directly.
            for (var i = 0; i < attributeCollection.Count; i++)
            {
                var newAttribute = newdoc.CreateAttribute(attributeCollection[i].Name);
                newAttribute.Value = attributeCollection[i].Value;
                node.Attributes.Append(newAttribute);
            }

            // The declaration was appended first so that it comes before the root element.
            newdoc.AppendChild(node);
            string xmlContentString;

            using (var stringWriter = new StringWriter())
            {
                var settings = new XmlWriterSettings
                               {
                                   NewLineChars = "\r\n",
                                   Indent = true,
                                   Encoding = Encoding.UTF8
                               };

                using (    var xmlWriter = XmlWriter.Create(stringWriter,settings))
                {
                    newdoc.WriteTo(xmlWriter);
                }
                // The text is read only after the writer is disposed, which flushes its buffered
                // output into stringWriter.
                xmlContentString = stringWriter.ToString();
            }
            return xmlContentString;
        }

        #endregion Methods
    }

    #endregion CurrentConfigurationResponse
}
