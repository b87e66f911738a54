using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Services;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Business.Network.Descriptors
{
    /// <summary>
    /// A site's network as XML: interfaces, their devices, and each device's resources, commands
    /// and parameters. The root is siteDescriptor, or currentConfigurationResponse when the file is
    /// a configuration response that carries the same content.
    /// </summary>
    [XmlRoot("siteDescriptor", Namespace = "", IsNullable = false)]
    public class SiteDescriptor
    {
        private static readonly string[] RootNames = { "siteDescriptor", "currentConfigurationResponse" };

        // Serializers built with a root of their own are not cached by the framework, so they are kept
        // here, one per root name and namespace.
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, XmlSerializer> SerializersByRoot =
            new System.Collections.Concurrent.ConcurrentDictionary<string, XmlSerializer>();

        private List<InterfaceDescriptor> _interfaces;

        [XmlElement("interface")]
        public List<InterfaceDescriptor> Interfaces
        {
            get { return _interfaces ?? (_interfaces = new List<InterfaceDescriptor>()); }
            set { _interfaces = value; }
        }

        /// <summary>
        /// Describes the hierarchy's networks, devices and resources, names put in the given culture;
        /// each device's commands and parameters only when asked for.
        /// </summary>
        public static SiteDescriptor Generate(Network.IGeneralHierarchy hierarchy, CultureInfo culture, bool withCommands, bool withParameters)
        {
            var facade = Presentation.Presentation.Facade;
            var site = new SiteDescriptor();
            foreach (var network in hierarchy.Networks)
            {
                var interfaceDescriptor = new InterfaceDescriptor { Id = network.Coordinates, Name = network.Name };
                foreach (var device in network.Devices)
                {
                    var deviceDescriptor = new DeviceDescriptor
                    {
                        Address = device.Coordinates.DeviceId,
                        Name = facade.DeviceName(device, NamingPriority.LongName),
                        ModelName = device.ModelName,
                        Alias = device.LongAlias,
                        ShortAlias = device.ShortAlias,
                        IsOnline = device.IsOnline,
                    };
                    foreach (var resource in device.Resources)
                    {
                        deviceDescriptor.Resources.Add(new ResourceDescriptor
                        {
                            Id = resource.Id,
                            Name = facade.ResourceName(culture, resource, NamingPriority.LongName),
                            Alias = resource.LongAlias,
                            ShortAlias = resource.ShortAlias,
                            TypeAsText = XmlFormatting.ResourceTypeMap.TryGetValue(resource.ResourceType, out var typeText) ? typeText : null,
                            MeasurementUnit = facade.ResourceMeasurementUnit(culture, resource),
                            IsOnline = resource.IsOnline,
                            Color = resource.Color,
                            AlarmDelay = resource.ComputedAlarmDelay.HasValue ? (int)resource.ComputedAlarmDelay.Value.TotalMinutes : (int?)null,
                            HighThreshold = resource.ThresholdHigh,
                            LowThreshold = resource.ThresholdLow,
                        });
                    }
                    if (withCommands && device.HasCommands)
                    {
                        foreach (var command in device.GetCommandDescriptors())
                        {
                            var commandDescriptor = new CommandDescriptor { Id = command.Id, Name = facade.CommandName(culture, command) };
                            commandDescriptor.Arguments.AddRange(command.Arguments.Select(a => new ArgumentDescriptor { Id = a.Id, ValueType = a.Type }));
                            deviceDescriptor.Commands.Add(commandDescriptor);
                        }
                    }
                    if (withParameters && device.HasParameters && device.ParameterSession != null)
                    {
                        deviceDescriptor.Parameters.AddRange(device.ParameterSession.GetAllParameters()
                            .Select(p => new ParameterDescriptor { Label = p.Label, Name = facade.ParameterName(culture, p) }));
                    }
                    interfaceDescriptor.Devices.Add(deviceDescriptor);
                }
                site.Interfaces.Add(interfaceDescriptor);
            }
            return site;
        }

        /// <summary>
        /// Writes the descriptor to the file, as LoadFromFile reads it, and gives back the XML written.
        /// </summary>
        public string SaveToFile(string filePath)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = new System.Text.UTF8Encoding(false) }))
                    new XmlSerializer(typeof(SiteDescriptor)).Serialize(writer, this);
                File.WriteAllBytes(filePath, stream.ToArray());
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Reads a site descriptor. A file that can't be read, or whose root is none of the
        /// descriptor's, gives null.
        /// </summary>
        public static SiteDescriptor LoadFromFile(string filePath)
        {
            try
            {
                using (var reader = XmlReader.Create(filePath))
                {
                    reader.MoveToContent();
                    if (Array.IndexOf(RootNames, reader.LocalName) < 0)
                        return null;

                    var serializer = SerializersByRoot.GetOrAdd(reader.NamespaceURI + "|" + reader.LocalName,
                        key => new XmlSerializer(typeof(SiteDescriptor), new XmlRootAttribute(reader.LocalName) { Namespace = reader.NamespaceURI }));
                    return (SiteDescriptor)serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The descriptor as XML text.
        /// </summary>
        public string Serialize()
        {
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                new XmlSerializer(typeof(SiteDescriptor)).Serialize(writer, this);
                return writer.ToString();
            }
        }
    }

    [XmlType(AnonymousType = true)]
    public class InterfaceDescriptor
    {
        private List<DeviceDescriptor> _devices;

        [XmlIgnore]
        public InterfaceCoordinates Id
        {
            get { return InterfaceCoordinates.TryParse(IdAsString); }
            set { IdAsString = value == null ? "" : value.ToString(); }
        }

        [XmlAttribute("id")]
        public string IdAsString { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlElement("device")]
        public List<DeviceDescriptor> Devices
        {
            get { return _devices ?? (_devices = new List<DeviceDescriptor>()); }
            set { _devices = value; }
        }
    }

    [XmlType(AnonymousType = true)]
    public class DeviceDescriptor
    {
        private List<ResourceDescriptor> _resources;
        private List<CommandDescriptor> _commands;
        private List<ParameterDescriptor> _parameters;

        [XmlIgnore]
        public DeviceId Address
        {
            get { return DeviceId.TryParse(AddressAsString); }
            set { AddressAsString = value == null ? "" : value.ToString(); }
        }

        [XmlAttribute("address")]
        public string AddressAsString { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("modelName")]
        public string ModelName { get; set; }

        [XmlAttribute("alias")]
        public string Alias { get; set; }

        [XmlAttribute("shortAlias")]
        public string ShortAlias { get; set; }

        [XmlAttribute("isOnline")]
        public bool IsOnline { get; set; }

        /// <summary>
        /// The alias, or the name when there is no alias.
        /// </summary>
        [XmlIgnore]
        public string AliasOrName
        {
            get { return string.IsNullOrEmpty(Alias) ? Name : Alias; }
        }

        [XmlElement("resource")]
        public List<ResourceDescriptor> Resources
        {
            get { return _resources ?? (_resources = new List<ResourceDescriptor>()); }
            set { _resources = value; }
        }

        [XmlElement("command")]
        public List<CommandDescriptor> Commands
        {
            get { return _commands ?? (_commands = new List<CommandDescriptor>()); }
            set { _commands = value; }
        }

        [XmlElement("parameter")]
        public List<ParameterDescriptor> Parameters
        {
            get { return _parameters ?? (_parameters = new List<ParameterDescriptor>()); }
            set { _parameters = value; }
        }
    }

    [XmlType(AnonymousType = true)]
    public class ResourceDescriptor
    {
        [XmlIgnore]
        public ResourceId Id
        {
            get { return ResourceId.TryParse(IdAsString); }
            set { IdAsString = value == null ? "" : value.ToString(); }
        }

        [XmlAttribute("id")]
        public string IdAsString { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("alias")]
        public string Alias { get; set; }

        [XmlAttribute("shortAlias")]
        public string ShortAlias { get; set; }

        /// <summary>
        /// Read from and written as the type text ("alarm", "analog", "digital", "status").
        /// </summary>
        [XmlIgnore]
        public ResourceType Type
        {
            get { return XmlFormatting.GetResourceType(TypeAsText); }
            set { TypeAsText = XmlFormatting.ResourceTypeMap[value]; }
        }

        [XmlAttribute("type")]
        public string TypeAsText { get; set; }

        [XmlAttribute("measurementUnit")]
        public string MeasurementUnit { get; set; }

        [XmlAttribute("isOnline")]
        public bool IsOnline { get; set; }

        [XmlAttribute("color")]
        public string Color { get; set; }

        /// <summary>
        /// Minutes; null when the attribute is absent.
        /// </summary>
        [XmlIgnore]
        public int? AlarmDelay { get; set; }

        [XmlAttribute("alarmDelay")]
        public string AlarmDelayAsText
        {
            get { return AlarmDelay?.ToString(System.Globalization.CultureInfo.InvariantCulture); }
            set { AlarmDelay = string.IsNullOrEmpty(value) ? (int?)null : XmlConvert.ToInt32(value); }
        }

        [XmlIgnore]
        public decimal? HighThreshold { get; set; }

        [XmlAttribute("highThreshold")]
        public string HighThresholdAsText
        {
            get { return HighThreshold.HasValue ? XmlConvert.ToString(HighThreshold.Value) : null; }
            set { HighThreshold = string.IsNullOrEmpty(value) ? (decimal?)null : XmlConvert.ToDecimal(value); }
        }

        [XmlIgnore]
        public decimal? LowThreshold { get; set; }

        [XmlAttribute("lowThreshold")]
        public string LowThresholdAsText
        {
            get { return LowThreshold.HasValue ? XmlConvert.ToString(LowThreshold.Value) : null; }
            set { LowThreshold = string.IsNullOrEmpty(value) ? (decimal?)null : XmlConvert.ToDecimal(value); }
        }

        /// <summary>
        /// The alias, or the name when there is no alias.
        /// </summary>
        [XmlIgnore]
        public string AliasOrName
        {
            get { return string.IsNullOrEmpty(Alias) ? Name : Alias; }
        }
    }

    [XmlType(AnonymousType = true)]
    public class ParameterDescriptor
    {
        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }
    }
}
