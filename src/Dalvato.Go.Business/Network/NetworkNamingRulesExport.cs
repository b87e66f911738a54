using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// Naming rules: controller templates (resource id to alias, by template description) and rules
    /// that name devices by address and give their resources the aliases of the rule's template (the
    /// template whose description is the rule's). The layout designer reads the same file.
    /// </summary>
    [XmlRoot("networkNamingRulesExport", Namespace = "", IsNullable = false)]
    public sealed class NetworkNamingRulesExport
    {
        [XmlArray("controllerTemplates"), XmlArrayItem("controllerTemplate")]
        public List<ControllerTemplate> ControllerTemplates { get; set; } = new List<ControllerTemplate>();

        [XmlArray("networkNamingRules"), XmlArrayItem("networkNamingRule")]
        public List<NetworkNamingRule> Rules { get; set; } = new List<NetworkNamingRule>();

        /// <summary>
        /// Reads a naming rules file; a file that is missing or of another kind gives null.
        /// </summary>
        public static NetworkNamingRulesExport LoadTemplate(string filePath)
        {
            try
            {
                using (var reader = File.OpenRead(filePath))
                    return (NetworkNamingRulesExport)new XmlSerializer(typeof(NetworkNamingRulesExport)).Deserialize(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void ApplyTo(IGeneralHierarchy hierarchy, NetworkTemplatingOptions options)
        {
            foreach (var rule in Rules)
            {
                var template = ControllerTemplates.FirstOrDefault(t => t.Description == rule.Description);
                foreach (var setting in rule.Settings)
                {
                    var deviceId = DeviceId.TryParse(setting.Address);
                    if (deviceId == null)
                        continue;
                    foreach (var device in hierarchy.Networks.SelectMany(n => n.Devices).Where(d => d.Coordinates.DeviceId == deviceId))
                    {
                        if (!string.IsNullOrEmpty(setting.Alias))
                            device.LongAlias = setting.Alias;
                        foreach (var resourceSetting in (template?.Settings ?? new List<ControllerTemplateSetting>()).Concat(setting.ControllerTemplateSettings))
                        {
                            if (!ResourceId.TryParse(resourceSetting.Id, out ResourceId resourceId))
                                continue;
                            var resource = device.Resources.FirstOrDefault(r => r.Coordinates.ResourceId == resourceId);
                            if (resource != null)
                                resource.LongAlias = resourceSetting.Alias;
                        }
                    }
                }
            }
        }
    }

    [XmlType(AnonymousType = true)]
    public sealed class ControllerTemplate
    {
        [XmlAttribute("description")] public string Description { get; set; }

        [XmlArray("settings"), XmlArrayItem("controllerTemplateSetting")]
        public List<ControllerTemplateSetting> Settings { get; set; } = new List<ControllerTemplateSetting>();
    }

    [XmlType(AnonymousType = true)]
    public sealed class ControllerTemplateSetting
    {
        [XmlAttribute("id")] public string Id { get; set; }
        [XmlAttribute("alias")] public string Alias { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public sealed class NetworkNamingRule
    {
        [XmlAttribute("description")] public string Description { get; set; }

        [XmlElement("networkNamingRuleSetting")]
        public List<NetworkNamingRuleSetting> Settings { get; set; } = new List<NetworkNamingRuleSetting>();
    }

    [XmlType(AnonymousType = true)]
    public sealed class NetworkNamingRuleSetting
    {
        [XmlAttribute("alias")] public string Alias { get; set; }
        [XmlAttribute("address")] public string Address { get; set; }

        [XmlArray("controllerTemplateSettings"), XmlArrayItem("controllerTemplateSetting")]
        public List<ControllerTemplateSetting> ControllerTemplateSettings { get; set; } = new List<ControllerTemplateSetting>();
    }
}
