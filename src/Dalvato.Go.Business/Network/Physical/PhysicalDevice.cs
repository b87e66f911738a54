using System.Linq;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Network.Physical
{
    /// <summary>
    /// A field device of the compact site: its driver status and identification (model, firmware)
    /// as the persistence stores them. Its commands come from the descriptors added to it.
    /// </summary>
    public sealed class PhysicalDevice : CompactDevice
    {
        private readonly DeviceIdentificationInformation _identification = new DeviceIdentificationInformation();
        private DriverInfo _driverStatus;

        /// <summary>
        /// Only DeepClone uses this constructor; CopyTo fills the coordinates.
        /// </summary>
        private PhysicalDevice()
        {
        }

        public PhysicalDevice(DeviceCoordinates coordinates) : base(coordinates)
        {
        }

        public DriverInfo DriverStatus
        {
            get => _driverStatus;
            set
            {
                if (_driverStatus != value)
                    PersistenceState.Stain();
                _driverStatus = value;
            }
        }

        public bool HasNoDriver => DriverStatus != DriverInfo.DriverFound;

        /// <summary>
        /// The acquisition device registered at this device's address on its interface's
        /// acquisition interface, if the interface is attached.
        /// </summary>
        public IDaDevice DataAcquisition => (ParentInterface as PhysicalInterface)?.DataAcquisition?.RegisteredDevices?.FirstOrDefault(d => d.Id == Id);

        public override DeviceIdentificationInformation IdentificationInformation => _identification;

        public override Set<DeviceCommandDescriptor> CommandDescriptors { get; } = new Set<DeviceCommandDescriptor>();

        public override bool HasCommands => CommandDescriptors.Count > 0;

        public override bool HasParameters => false;

        public override bool HasRvd => false;

        /// <summary>
        /// Whether its interface speaks a Modbus protocol.
        /// </summary>
        public override bool IsModbus
        {
            get
            {
                var protocol = (Network as CompactInterface)?.Settings?.NetworkProtocol ?? NetworkProtocol.None;
                return (protocol & (NetworkProtocol.Modbus | NetworkProtocol.ModbusTcp | NetworkProtocol.EwoModbusRtu)) != 0;
            }
        }

        public override bool IsPhysical => true;

        public override OriginType Origin => OriginType.Physical;

        public override CompactDevice DeepClone()
        {
            var result = new PhysicalDevice();
            result.BeginEdit();
            CopyTo(result);
            result._driverStatus = _driverStatus;
            result._identification.FirmwareMaskNumber = _identification.FirmwareMaskNumber;
            result._identification.FirmwareRevision = _identification.FirmwareRevision;
            result._identification.ModelNumber = _identification.ModelNumber;
            result._identification.PolycarbonateNumber = _identification.PolycarbonateNumber;
            foreach (var descriptor in CommandDescriptors)
                result.CommandDescriptors.Add(descriptor);
            result.EndEdit();
            return result;
        }

        public override DeviceCommandInstance GetCommandInstance(DeviceCommandDescriptor keyDescriptor)
        {
            return null;
        }

        public override DeviceCommandInstance GetCommandInstance(ResourceId keyDescriptorId)
        {
            return null;
        }

        public override DeviceParameterSession GetParameterSession()
        {
            return null;
        }

        /// <summary>
        /// Each resource takes its value again from where it comes.
        /// </summary>
        public override void UpdateResources()
        {
            foreach (var resource in Resources)
                resource.CurrentValue?.Update();
        }

        protected override void AddVirtualResources()
        {
        }

        protected override IRVDHandler GenerateRvdHandler()
        {
            return null;
        }
    }
}
