using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Dalvato.Go.Business.ResourceSetTemplate;
using ErrorType = Dalvato.Go.Business.ResourceSetTemplate.ResourceSetTemplateFileContentFormatException.ErrorType;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// Reads and writes resource set templates as XML: one template per file in the template
    /// folder (the file name carries the template's index, e.g. "7_Rack.xml"), several in an
    /// export file. A file that lacks a tag, an attribute or a value, or holds a value of the
    /// wrong kind, is refused with a <see cref="ResourceSetTemplateFileContentFormatException"/>.
    /// </summary>
    public class ResourceSetTemplateSerializer
    {
        public const string FILE_FILTER_FOR_DIRECTORY_LISTING = "*.xml";

        private const string ExportTag = "resourceSetTemplates";
        private const string TemplateTag = "resourceSetTemplate";
        private const string ResourceTag = "resource";
        private const string NameAttribute = "name";
        private const string IdAttribute = "id";
        private const string DescriptionTag = "description";
        private const string AlarmDelayTag = "alarmDelay";
        private const string ColorTag = "color";
        private const string OnLineTag = "onLine";
        private const string ThresholdLowTag = "userDefinedAlarmThresholdLow";
        private const string ThresholdHighTag = "userDefinedAlarmThresholdHigh";

        private static readonly Regex IndexInFileName = new Regex(@"^(?<index>\d+)_");

        /// <summary>The file name of a template: its index, then its name (characters a file name can't hold become '_').</summary>
        public static string CreateFileNameFromIndex(int templateIndex, string templateName)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            string safeName = new string((templateName ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
            return templateIndex.ToString(CultureInfo.InvariantCulture) + "_" + safeName + ".xml";
        }

        public string SerializeSingleTemplate(ResourceSetTemplate template)
        {
            return new XDocument(new XDeclaration("1.0", "utf-8", null), ToElement(template)).ToString();
        }

        public string SerializeForExport(List<ResourceSetTemplate> templates)
        {
            return new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement(ExportTag, templates.Select(ToElement))).ToString();
        }

        /// <summary>
        /// Reads the template of a file of the template folder; its index comes from the file
        /// name, and is 0 when the name carries none.
        /// </summary>
        public ResourceSetTemplate DeserializeSingleTemplate(string fileName, string content)
        {
            XElement root = XDocument.Parse(content).Root;
            if (root.Name.LocalName != TemplateTag)
                throw new ResourceSetTemplateFileContentFormatException(TemplateTag, null, ErrorType.MissingTag);
            ResourceSetTemplate template = FromElement(root);
            template.FileName = fileName;
            Match m = IndexInFileName.Match(fileName ?? string.Empty);
            template.TemplateIndex = m.Success && int.TryParse(m.Groups["index"].Value, NumberStyles.None, CultureInfo.InvariantCulture, out int index) ? index : 0;
            return template;
        }

        /// <summary>Reads the templates of an export file.</summary>
        public List<ResourceSetTemplate> DeserializeFromImport(string content)
        {
            XElement root = XDocument.Parse(content).Root;
            if (root.Name.LocalName != ExportTag)
                throw new ResourceSetTemplateFileContentFormatException(ExportTag, null, ErrorType.MissingTag);
            return root.Elements(TemplateTag).Select(FromElement).ToList();
        }

        /// <summary>
        /// Reads what it can of an export of the former desktop application (root
        /// "controllerTemplatesExport"): each element under the root with a name is a template,
        /// each element below it with an id is one of its resources, whose values are read from
        /// attributes or child elements of the names above where present.
        /// </summary>
        public List<ResourceSetTemplate> DeserializeFromLegacyImport(string content)
        {
            XElement root = XDocument.Parse(content).Root;
            var templates = new List<ResourceSetTemplate>();
            foreach (XElement templateElement in root.Elements())
            {
                string name = Lenient(templateElement, NameAttribute);
                if (string.IsNullOrEmpty(name))
                    continue;
                var template = new ResourceSetTemplate { TemplateName = name };
                foreach (XElement resourceElement in templateElement.Descendants().Where(e => !string.IsNullOrEmpty(Lenient(e, IdAttribute))))
                {
                    var resource = new ResourceSetTemplateResource
                    {
                        ResourceId = Lenient(resourceElement, IdAttribute),
                        ResourceDescription = Lenient(resourceElement, DescriptionTag) ?? string.Empty,
                        ResourceColor = Lenient(resourceElement, ColorTag) ?? string.Empty,
                        ResourceOnLine = !bool.TryParse(Lenient(resourceElement, OnLineTag), out bool onLine) || onLine,
                    };
                    if (int.TryParse(Lenient(resourceElement, AlarmDelayTag), NumberStyles.Integer, CultureInfo.InvariantCulture, out int delay))
                        resource.ResourceAlarmDelay = delay;
                    if (decimal.TryParse(Lenient(resourceElement, ThresholdLowTag), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal low))
                        resource.ResourceUserDefinedAlarmThresholdLow = low;
                    if (decimal.TryParse(Lenient(resourceElement, ThresholdHighTag), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal high))
                        resource.ResourceUserDefinedAlarmThresholdHigh = high;
                    template.ResourceList.Add(resource);
                }
                templates.Add(template);
            }
            return templates;
        }

        private static XElement ToElement(ResourceSetTemplate template)
        {
            return new XElement(TemplateTag,
                new XAttribute(NameAttribute, template.TemplateName ?? string.Empty),
                (template.ResourceList ?? new List<ResourceSetTemplateResource>()).Select(r => new XElement(ResourceTag,
                    new XAttribute(IdAttribute, r.ResourceId ?? string.Empty),
                    new XElement(DescriptionTag, r.ResourceDescription ?? string.Empty),
                    new XElement(AlarmDelayTag, r.ResourceAlarmDelay.ToString(CultureInfo.InvariantCulture)),
                    new XElement(ColorTag, r.ResourceColor ?? string.Empty),
                    new XElement(OnLineTag, r.ResourceOnLine ? "true" : "false"),
                    r.ResourceUserDefinedAlarmThresholdLow.HasValue ? new XElement(ThresholdLowTag, r.ResourceUserDefinedAlarmThresholdLow.Value.ToString(CultureInfo.InvariantCulture)) : null,
                    r.ResourceUserDefinedAlarmThresholdHigh.HasValue ? new XElement(ThresholdHighTag, r.ResourceUserDefinedAlarmThresholdHigh.Value.ToString(CultureInfo.InvariantCulture)) : null)));
        }

        private static ResourceSetTemplate FromElement(XElement element)
        {
            var template = new ResourceSetTemplate { TemplateName = RequiredAttribute(element, NameAttribute) };
            foreach (XElement r in element.Elements(ResourceTag))
            {
                template.ResourceList.Add(new ResourceSetTemplateResource
                {
                    ResourceId = RequiredAttribute(r, IdAttribute),
                    ResourceDescription = RequiredTag(r, DescriptionTag).Value,
                    ResourceAlarmDelay = IntValue(r, AlarmDelayTag),
                    ResourceColor = RequiredTag(r, ColorTag).Value,
                    ResourceOnLine = BoolValue(r, OnLineTag),
                    ResourceUserDefinedAlarmThresholdLow = OptionalDecimal(r, ThresholdLowTag),
                    ResourceUserDefinedAlarmThresholdHigh = OptionalDecimal(r, ThresholdHighTag),
                });
            }
            return template;
        }

        private static string RequiredAttribute(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            if (attribute == null)
                throw new ResourceSetTemplateFileContentFormatException(name, null, ErrorType.MissingAttribute);
            return attribute.Value;
        }

        private static XElement RequiredTag(XElement element, string name)
        {
            return element.Element(name) ?? throw new ResourceSetTemplateFileContentFormatException(name, null, ErrorType.MissingTag);
        }

        private static string RequiredValue(XElement element, string name)
        {
            string value = RequiredTag(element, name).Value.Trim();
            if (value.Length == 0)
                throw new ResourceSetTemplateFileContentFormatException(name, null, ErrorType.MissingElementValue);
            return value;
        }

        private static int IntValue(XElement element, string name)
        {
            string value = RequiredValue(element, name);
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result))
                throw new ResourceSetTemplateFileContentFormatException(name, value, ErrorType.ElementValueIsNotAnInt);
            return result;
        }

        private static bool BoolValue(XElement element, string name)
        {
            string value = RequiredValue(element, name);
            if (!bool.TryParse(value, out bool result))
                throw new ResourceSetTemplateFileContentFormatException(name, value, ErrorType.ElementValueIsNotABool);
            return result;
        }

        private static decimal? OptionalDecimal(XElement element, string name)
        {
            XElement tag = element.Element(name);
            if (tag == null)
                return null;
            string value = tag.Value.Trim();
            if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                throw new ResourceSetTemplateFileContentFormatException(name, value, ErrorType.ElementValueIsNotDecimal);
            return result;
        }

        /// <summary>An attribute or child element of the given name, whatever its case; null when there is none.</summary>
        private static string Lenient(XElement element, string name)
        {
            XAttribute attribute = element.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
            if (attribute != null)
                return attribute.Value;
            return element.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase))?.Value;
        }
    }
}
