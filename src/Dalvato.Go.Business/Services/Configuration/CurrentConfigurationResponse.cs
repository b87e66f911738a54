/*
 * Builds the current-configuration response text. A site descriptor is generated for the hierarchy
 * with the request's culture and options, then serialized. Its root's content and attributes are
 * copied under a new "currentConfigurationResponse" root, which is written out indented after an
 * XML declaration and returned as a string.
 */
using System.IO;
using System.Text;
using System.Xml;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;


namespace Dalvato.Go.Business.Services.Configuration
{
    static class CurrentConfigurationResponse
    {
        public static string GetResponse(IGeneralHierarchy hierarchy, CurrentConfigurationRequest request)
        {
            var xmlString = GenericSerializerXml.Serialize(SiteDescriptor.Generate(hierarchy, request.CultureInfo, request.GetCommands, request.GetParameters));
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlString);
            // The second top-level node is taken as the root, which presumes one node, such as an
            // XML declaration, comes first in the serialized text.
            var firstChild = xmlDocument.FirstChild.NextSibling;
            if(firstChild==null)
            {
                throw new BusinessLayerException("Site descriptor lacks a root element.");
            }
            var attributes = firstChild.Attributes;
            if(attributes==null)
            {
                throw new BusinessLayerException("Site descriptor's root element lacks an attribute collection.");
            }

            // New outputXml created for trimming off xsi and xsd namespaces and the other root node 
            var outputXml = new XmlDocument();
            var xmlDeclaration = outputXml.CreateXmlDeclaration("1.0", null, null);
            outputXml.AppendChild(xmlDeclaration);
            var rootNode = outputXml.CreateElement("currentConfigurationResponse");
            // Child content moves over as markup text, so the descriptor's inner elements keep
            // their names and only the root is renamed.
            rootNode.InnerXml = firstChild.InnerXml;
            for(int i = 0; i <attributes.Count; i++)
            {
                // Attributes are copied one by one by name and value, keeping their order.
                var attr = outputXml.CreateAttribute(attributes[i].Name);
                attr.Value = attributes[i].Value;
                rootNode.Attributes.Append(attr);
            }
            outputXml.AppendChild(rootNode);

            using (var stringWriter = new StringWriter())
            {
                // Output is indented with CRLF line breaks.
                var xmlTextWriter = new XmlWriterSettings { NewLineChars = "\r\n", Indent = true, Encoding = Encoding.UTF8 };
                using (var xmlFinalTextWriter = XmlWriter.Create(stringWriter, xmlTextWriter))
                {
                    outputXml.WriteTo(xmlFinalTextWriter);
                    // Flush moves buffered output into the StringWriter before its text is read.
                    xmlFinalTextWriter.Flush();
                    return stringWriter.ToString();
                }
            }
        }
    }
}
