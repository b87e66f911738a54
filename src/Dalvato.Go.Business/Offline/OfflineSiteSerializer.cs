using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Business.Offline
{
    /// <summary>
    /// Reads and writes offline sites as the Xml* data contracts (DataContractSerializer), the form
    /// <see cref="OfflineNetworksManager"/> also reads and rewrites directly: one site per file in
    /// the offline site folder, named "index_name.xml", or several in an
    /// <see cref="XmlOfflineSiteGroupForImportExport"/> for export. Lists of names and coordinates
    /// are kept as comma-separated text; a scheduled action is kept as its XmlSerializer text with
    /// its kind in Type.
    /// </summary>
    public class OfflineSiteSerializer
    {
        public const string FILE_FILTER_FOR_DIRECTORY_LISTING = "*.xml";

        private const string FileExtension = ".xml";

        /// <summary>Characters a file name can't hold on either Windows or Unix.</summary>
        private static readonly char[] InvalidNameChars = Path.GetInvalidFileNameChars().Union("<>:\"/\\|?*").ToArray();

        /// <summary>The site name without the characters a file name can't hold, trimmed; "" for null.</summary>
        public static string CleanAndTrimSiteName(string siteName)
        {
            return new string((siteName ?? string.Empty).Where(c => !InvalidNameChars.Contains(c) && !char.IsControl(c)).ToArray()).Trim();
        }

        /// <summary>The file name of a site: its index, then its cleaned name, e.g. "3_Plant.xml".</summary>
        public static string CreateFileNameFromIndex(int offlineSiteIndex, string offlineSiteName)
        {
            return offlineSiteIndex.ToString(CultureInfo.InvariantCulture) + "_" + CleanAndTrimSiteName(offlineSiteName) + FileExtension;
        }

        public string SerializeSingleOfflineSite(OfflineSite offlineSite)
        {
            return Write(ToXml(offlineSite));
        }

        public OfflineSite DeserializeSingleOfflineSite(string content)
        {
            return FromXml(Read<XmlOfflineSite>(content));
        }

        public string SerializeOfflineSiteGroupForImportExport(List<OfflineSite> offlineSites)
        {
            var group = new XmlOfflineSiteGroupForImportExport();
            group.XmlOfflineSiteList.AddRange(offlineSites.Select(ToXml));
            return Write(group);
        }

        public List<OfflineSite> DeserializeOfflineSiteSiteGroupForImportExport(string content)
        {
            return Read<XmlOfflineSiteGroupForImportExport>(content).XmlOfflineSiteList.Select(FromXml).ToList();
        }

        /// <summary>A deep copy of the site, made by writing it and reading it back.</summary>
        public OfflineSite CloneOfflineSiteUsingSerialization(OfflineSite offlineSite)
        {
            return DeserializeSingleOfflineSite(SerializeSingleOfflineSite(offlineSite));
        }

        private static string Write<T>(T contract)
        {
            // Written as UTF-8 bytes, so the declaration says utf-8, as the files are written.
            var bytes = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(bytes, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                new DataContractSerializer(typeof(T)).WriteObject(writer, contract);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static T Read<T>(string content)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(content)))
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
        }

        #region Site <-> contract

        private static XmlOfflineSite ToXml(OfflineSite site)
        {
            var xml = new XmlOfflineSite
            {
                OfflineSiteIndex = site.OfflineSiteIndex,
                FileName = site.FileName,
                OfflineSiteName = site.OfflineSiteName,
            };
            xml.XmlOfflineInterfaceList.AddRange(site.Interfaces.Select(ToXml));
            xml.XmlOfflinelarmCategoryList.AddRange(site.AlarmCategories.Select(ToXml));
            xml.XmlOfflineTimeFrameList.AddRange(site.TimeFrames.Select(ToXml));
            xml.XmlOfflineActionList.AddRange(site.Actions.Select(ToXml));
            xml.XmlOfflineScheduledActionList.AddRange(site.ScheduledActions.Select(ToXml));
            return xml;
        }

        private static OfflineSite FromXml(XmlOfflineSite xml)
        {
            var site = new OfflineSite
            {
                OfflineSiteIndex = xml.OfflineSiteIndex,
                FileName = xml.FileName,
                OfflineSiteName = xml.OfflineSiteName,
            };
            site.Interfaces.AddRange(xml.XmlOfflineInterfaceList.Select(FromXml));
            site.AlarmCategories.AddRange(xml.XmlOfflinelarmCategoryList.Select(FromXml));
            site.TimeFrames.AddRange(xml.XmlOfflineTimeFrameList.Select(FromXml));
            site.Actions.AddRange(xml.XmlOfflineActionList.Select(FromXml));
            site.ScheduledActions.AddRange(xml.XmlOfflineScheduledActionList.Select(FromXml));
            return site;
        }

        #endregion

        #region Interfaces, devices, resources

        private static XmlOfflineInterface ToXml(OfflineInterface i)
        {
            var xml = new XmlOfflineInterface
            {
                OfflineInterfaceId = i.OfflineInterfaceId,
                OfflineInterfaceType = (int)i.OfflineInterfaceType,
                ComName = i.ComName,
                NetworkProtocol = (int)i.NetworkProtocol,
                UdpSettingsIpAddress1 = i.UdpSettingsIpAddress1,
                UdpSettingsIpAddress2 = i.UdpSettingsIpAddress2,
                UdpSettingsIpAddress3 = i.UdpSettingsIpAddress3,
                UdpSettingsIpAddress4 = i.UdpSettingsIpAddress4,
                TelevisPort = i.TelevisPort,
                TransparentPort = i.TransparentPort,
                ModbusTcpIpAddress1 = i.ModbusTcpIpAddress1,
                ModbusTcpIpAddress2 = i.ModbusTcpIpAddress2,
                ModbusTcpIpAddress3 = i.ModbusTcpIpAddress3,
                ModbusTcpIpAddress4 = i.ModbusTcpIpAddress4,
                ModbusTcpPort = i.ModbusTcpPort,
                ScanAdapterProfile = (int)i.ScanAdapterProfile,
            };
            xml.XmlOfflineDeviceList.AddRange(i.Devices.Select(ToXml));
            return xml;
        }

        private static OfflineInterface FromXml(XmlOfflineInterface xml)
        {
            var i = new OfflineInterface
            {
                OfflineInterfaceId = xml.OfflineInterfaceId,
                OfflineInterfaceType = (OfflineInterfaceTypeEnum)xml.OfflineInterfaceType,
                ComName = xml.ComName,
                NetworkProtocol = (NetworkProtocol)xml.NetworkProtocol,
                UdpSettingsIpAddress1 = (byte)xml.UdpSettingsIpAddress1,
                UdpSettingsIpAddress2 = (byte)xml.UdpSettingsIpAddress2,
                UdpSettingsIpAddress3 = (byte)xml.UdpSettingsIpAddress3,
                UdpSettingsIpAddress4 = (byte)xml.UdpSettingsIpAddress4,
                TelevisPort = xml.TelevisPort,
                TransparentPort = xml.TransparentPort,
                ModbusTcpIpAddress1 = (byte)xml.ModbusTcpIpAddress1,
                ModbusTcpIpAddress2 = (byte)xml.ModbusTcpIpAddress2,
                ModbusTcpIpAddress3 = (byte)xml.ModbusTcpIpAddress3,
                ModbusTcpIpAddress4 = (byte)xml.ModbusTcpIpAddress4,
                ModbusTcpPort = xml.ModbusTcpPort,
                ScanAdapterProfile = (FieldBusCommunicationSettings)xml.ScanAdapterProfile,
            };
            i.Devices.AddRange(xml.XmlOfflineDeviceList.Select(d => FromXml(d, xml.OfflineInterfaceId)));
            return i;
        }

        private static XmlOfflineDevice ToXml(OfflineDevice d)
        {
            var xml = new XmlOfflineDevice
            {
                OfflineDeviceIndex = d.OfflineDeviceIndex,
                Family = d.Family,
                LowAddress = d.LowAddress,
                DriverName = d.DriverName,
                ModelName = d.ModelName,
                LongName = d.LongName,
                UserDefinedShortName = d.UserDefinedShortName,
                UserDefinedLongName = d.UserDefinedLongName,
                IsOnline = d.IsOnline,
            };
            xml.XmlOfflineResourceList.AddRange(d.Resources.Select(ToXml));
            return xml;
        }

        private static OfflineDevice FromXml(XmlOfflineDevice xml, int offlineInterfaceId)
        {
            var d = new OfflineDevice(offlineInterfaceId, xml.Family, xml.LowAddress)
            {
                OfflineDeviceIndex = xml.OfflineDeviceIndex,
                DriverName = xml.DriverName,
                ModelName = xml.ModelName,
                LongName = xml.LongName,
                UserDefinedShortName = xml.UserDefinedShortName,
                UserDefinedLongName = xml.UserDefinedLongName,
                IsOnline = xml.IsOnline,
            };
            d.Resources.AddRange(xml.XmlOfflineResourceList.Select(r => FromXml(r, d)));
            return d;
        }

        private static XmlOfflineResource ToXml(OfflineResource r)
        {
            return new XmlOfflineResource
            {
                OfflineResourceIndex = r.OfflineResourceIndex,
                ResourceTypeCode = r.ResourceTypeCode,
                ResourceTieBreaker = r.ResourceTieBreaker,
                ResourceTypeCodeIndex = r.ResourceTypeCodeIndex,
                UserDefinedIsOnline = r.UserDefinedValues.IsOnline,
                UserDefinedShortName = r.UserDefinedValues.ShortName,
                UserDefinedLongName = r.UserDefinedValues.LongName,
                UserDefinedAlarmDelay = r.UserDefinedValues.AlarmDelay,
                UserDefinedColor = r.UserDefinedValues.Color,
                UserDefinedAlarmThresholdLow = r.UserDefinedValues.UserDefinedAlarmThresholdLow,
                UserDefinedAlarmThresholdHigh = r.UserDefinedValues.UserDefinedAlarmThresholdHigh,
                ResourceType = (int)r.ResourceType,
                IsUserDefinedAlarm = r.IsUserDefinedAlarm,
            };
        }

        private static OfflineResource FromXml(XmlOfflineResource xml, OfflineDevice device)
        {
            var r = new OfflineResource(device.OfflineInterfaceId, device.OfflineDeviceIndex, device.Family, device.LowAddress,
                                        xml.OfflineResourceIndex, xml.ResourceTypeCode, xml.ResourceTieBreaker, xml.ResourceTypeCodeIndex,
                                        (ResourceType)xml.ResourceType)
            {
                IsUserDefinedAlarm = xml.IsUserDefinedAlarm,
            };
            r.SetUserDefined(new OfflineResource.UserDefined
            {
                IsOnline = xml.UserDefinedIsOnline,
                ShortName = xml.UserDefinedShortName,
                LongName = xml.UserDefinedLongName,
                AlarmDelay = xml.UserDefinedAlarmDelay,
                Color = xml.UserDefinedColor,
                UserDefinedAlarmThresholdLow = xml.UserDefinedAlarmThresholdLow,
                UserDefinedAlarmThresholdHigh = xml.UserDefinedAlarmThresholdHigh,
            });
            return r;
        }

        #endregion

        #region Alarm categories, time frames, actions, scheduled actions

        private static XmlOfflineAlarmCategory ToXml(OfflineAlarmCategory c)
        {
            return new XmlOfflineAlarmCategory
            {
                OfflineAlarmCategoryId = c.OfflineAlarmCategoryId,
                Name = c.Name,
                IsEnabled = c.IsEnabled,
                Escalate = c.Escalate,
                LevelNumeric = c.LevelNumeric,
                AppliesToAllAlarms = c.AppliesToAllAlarms,
                AppliesToAllDevices = c.AppliesToAllDevices,
                DeviceCoordinatesCsv = ToCsv(c.DeviceIdList),
                AlarmResourceIdsCsv = ToCsv(c.AlarmResourceIdList),
                OfflineActionNamesCsv = ToCsv(c.OfflineActionNameList),
                OfflineTimeframeNamesCsv = ToCsv(c.OfflineTimeframeNameList),
            };
        }

        private static OfflineAlarmCategory FromXml(XmlOfflineAlarmCategory xml)
        {
            return new OfflineAlarmCategory
            {
                OfflineAlarmCategoryId = xml.OfflineAlarmCategoryId,
                Name = xml.Name,
                IsEnabled = xml.IsEnabled,
                Escalate = xml.Escalate,
                LevelNumeric = xml.LevelNumeric,
                AppliesToAllAlarms = xml.AppliesToAllAlarms,
                AppliesToAllDevices = xml.AppliesToAllDevices,
                DeviceIdList = FromCsv(xml.DeviceCoordinatesCsv) ?? new List<string>(),
                AlarmResourceIdList = FromCsv(xml.AlarmResourceIdsCsv) ?? new List<string>(),
                OfflineActionNameList = FromCsv(xml.OfflineActionNamesCsv) ?? new List<string>(),
                OfflineTimeframeNameList = FromCsv(xml.OfflineTimeframeNamesCsv) ?? new List<string>(),
            };
        }

        private static XmlOfflineTimeFrame ToXml(OfflineTimeFrame t)
        {
            return new XmlOfflineTimeFrame
            {
                Id = t.Id,
                Name = t.Name,
                IsContinuous = t.IsContinuous,
                FromDayWeek = t.FromDayWeek,
                ToDayWeek = t.ToDayWeek,
                FromDayMonth = t.FromDayMonth,
                ToDayMonth = t.ToDayMonth,
                FromTimeH = t.FromTimeH,
                FromTimeM = t.FromTimeM,
                ToTimeH = t.ToTimeH,
                ToTimeM = t.ToTimeM,
                Type = (int)t.Type,
            };
        }

        private static OfflineTimeFrame FromXml(XmlOfflineTimeFrame xml)
        {
            return new OfflineTimeFrame
            {
                Id = xml.Id,
                Name = xml.Name,
                IsContinuous = (short)xml.IsContinuous,
                FromDayWeek = (short)xml.FromDayWeek,
                ToDayWeek = (short)xml.ToDayWeek,
                FromDayMonth = (short)xml.FromDayMonth,
                ToDayMonth = (short)xml.ToDayMonth,
                FromTimeH = xml.FromTimeH,
                FromTimeM = xml.FromTimeM,
                ToTimeH = xml.ToTimeH,
                ToTimeM = xml.ToTimeM,
                Type = (TimeframeType)xml.Type,
            };
        }

        private static XmlOfflineAction ToXml(OfflineAction a)
        {
            return new XmlOfflineAction
            {
                Id = a.Id,
                Name = a.Name,
                Description = a.Description,
                Enabled = a.Enabled,
                ActionType = (int)a.ActionType,
                Address1 = a.Address1,
                Address2 = a.Address2,
                Address3 = a.Address3,
                Port1 = a.Port1,
                Port2 = a.Port2,
                Port3 = a.Port3,
                TwinSms = a.TwinSms,
                Email = a.Email,
                Coordinates = a.Coordinates,
                ArgsOnActiveListCsv = ToCsv(a.ArgsOnActive),
                ArgsOnInactiveListCsv = ToCsv(a.ArgsOnInactive),
                CommandIdOnActive = a.CommandIdOnActive,
                CommandIdOnInactive = a.CommandIdOnInactive,
                Phone = a.Phone,
                Relay1 = a.Relay1,
                Relay2 = a.Relay2,
            };
        }

        private static OfflineAction FromXml(XmlOfflineAction xml)
        {
            return new OfflineAction
            {
                Id = xml.Id,
                Name = xml.Name,
                Description = xml.Description,
                Enabled = xml.Enabled,
                ActionType = (EnumeratedActionType)xml.ActionType,
                Address1 = xml.Address1,
                Address2 = xml.Address2,
                Address3 = xml.Address3,
                Port1 = xml.Port1,
                Port2 = xml.Port2,
                Port3 = xml.Port3,
                TwinSms = xml.TwinSms,
                Email = xml.Email,
                Coordinates = xml.Coordinates,
                ArgsOnActive = FromCsv(xml.ArgsOnActiveListCsv),
                ArgsOnInactive = FromCsv(xml.ArgsOnInactiveListCsv),
                CommandIdOnActive = xml.CommandIdOnActive,
                CommandIdOnInactive = xml.CommandIdOnInactive,
                Phone = xml.Phone,
                Relay1 = xml.Relay1,
                Relay2 = xml.Relay2,
            };
        }

        private static readonly Dictionary<XmlOfflineScheduledActionType, XmlSerializer> ScheduledActionSerializers = new Dictionary<XmlOfflineScheduledActionType, XmlSerializer>
        {
            { XmlOfflineScheduledActionType.Commands, new XmlSerializer(typeof(ScheduledCommand)) },
            { XmlOfflineScheduledActionType.DataExports, new XmlSerializer(typeof(ScheduledDataExport)) },
            { XmlOfflineScheduledActionType.ParameterWritings, new XmlSerializer(typeof(ScheduledParameterWriting)) },
        };

        private static XmlOfflineScheduledAction ToXml(OfflineScheduledAction s)
        {
            XmlOfflineScheduledActionType type = s.ScheduledAction is ScheduledCommand ? XmlOfflineScheduledActionType.Commands
                : s.ScheduledAction is ScheduledDataExport ? XmlOfflineScheduledActionType.DataExports
                : XmlOfflineScheduledActionType.ParameterWritings;
            var text = new StringWriter(CultureInfo.InvariantCulture);
            ScheduledActionSerializers[type].Serialize(text, s.ScheduledAction);
            return new XmlOfflineScheduledAction { Id = s.Id, Type = (int)type, ScheduledActionSerialized = text.ToString() };
        }

        private static OfflineScheduledAction FromXml(XmlOfflineScheduledAction xml)
        {
            var action = (ScheduledAction)ScheduledActionSerializers[(XmlOfflineScheduledActionType)xml.Type].Deserialize(new StringReader(xml.ScheduledActionSerialized));
            action.Id = xml.Id;
            return new OfflineScheduledAction { Id = xml.Id, ScheduledAction = action };
        }

        #endregion

        /// <summary>A list as comma-separated text (null stays null); an empty text reads back as an empty list.</summary>
        private static string ToCsv(List<string> values) => values == null ? null : string.Join(",", values);

        private static List<string> FromCsv(string csv) =>
            csv == null ? null : csv.Length == 0 ? new List<string>() : csv.Split(',').ToList();
    }
}
