namespace Dalvato.Go.DataAcquisition.Engine
{
    using System;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// The configuration of a network interface as it is sent to a remote client: its id,
    /// description, protocols and field bus policy.
    /// </summary>
    [Serializable]
    [ArchiveType(32002U)]
    public class NetworkInterfaceConfigurationArguments
    {
        private const uint ID_PID = 1U;
        private const uint DESCRIPTION_PID = 2U;
        private const uint NETWORK_PROTOCOL_PID = 3U;
        private const uint FIELDBUS_POLICY_PID = 4U;

        public NetworkInterfaceConfigurationArguments()
        {
        }

        internal NetworkInterfaceConfigurationArguments(NetworkInterface networkInterface)
        {
            Id = networkInterface.Id;
            Description = networkInterface.Description;
            NetworkProtocol = networkInterface.InterfaceSettings?.NetworkProtocol ?? NetworkProtocol.None;
            TimingPolicy = FieldbusPolicy.Serialize(networkInterface.GlobalTimingPolicy);
            ListOfPortSettings = networkInterface.InterfaceSettings?.ListOfSerialSettings;
        }

        [ArchiveProperty(ID_PID)]
        public uint Id { get; set; }

        [ArchiveProperty(DESCRIPTION_PID)]
        public string Description { get; set; }

        [ArchiveProperty(NETWORK_PROTOCOL_PID)]
        public NetworkProtocol NetworkProtocol { get; set; }

        /// <summary>
        /// The serial settings of the interface by protocol (not sent).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ListOfPortSettings ListOfPortSettings { get; set; }

        [ArchiveProperty(FIELDBUS_POLICY_PID)]
        public string TimingPolicy { get; set; }
    }
}
