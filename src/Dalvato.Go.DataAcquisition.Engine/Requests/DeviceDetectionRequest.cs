using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// Finds which driver a device at the given coordinates answers to: the detection rules of
    /// every driver compatible with the address are run, sharing one field bus access where
    /// their commands are the same; the rules an And sequence needs next are asked for as the
    /// earlier ones are answered. The first driver whose sequence is satisfied gives the
    /// detected device (with the identity codes found), none gives null.
    /// </summary>
    public abstract class DeviceDetectionRequest : DamRequest
    {
        private readonly IList<Driver> _drivers;
        private readonly uint? _overruledTimeout;
        private readonly DetectionAccessCollection _detectionAccesses = new DetectionAccessCollection();
        private readonly List<DetectionRuleGroupsResult> _groups = new List<DetectionRuleGroupsResult>();
        private int _queuedAccesses;

        protected DeviceDetectionRequest(NetworkInterface parentNetworkInterface, IList<Driver> drivers, NetworkCoordinates networkCoordinates, uint? overruledTimeout)
            : base(parentNetworkInterface)
        {
            _drivers = drivers ?? new List<Driver>();
            NetworkCoordinates = networkCoordinates;
            _overruledTimeout = overruledTimeout;
        }

        public NetworkCoordinates NetworkCoordinates { get; }

        protected abstract DamReply SpecializedFinalize(DeviceOldWay newDetectedDevice);

        /// <summary>
        /// A field bus access for a detection command, not queued yet.
        /// </summary>
        public FieldBusAccess BuildFieldBusCommandToMemory(CommandCodec commandCodec, Driver driver, string message)
        {
            uint timeout = _overruledTimeout ?? driver?.Anagraphics?.BasicTimeout ?? ParentNetworkInterface.GlobalTimeout;
            var access = new FieldBusAccess(commandCodec, null, PriorityQueueLevel.ConfigurationAction, null, message ?? ToString(), new TimeOut(timeout));
            access.RetryCount = ParentNetworkInterface.GlobalRetryCount;
            return access;
        }

        /// <summary>
        /// Queues the access on the interface; the request waits for it.
        /// </summary>
        public void AddFieldBusAccess(FieldBusAccess fieldBusAccess)
        {
            _listOfFieldBusAccesses.Add(fieldBusAccess);
            ParentNetworkInterface.EnqueueFieldBusAccess(fieldBusAccess);
            _queuedAccesses++;
        }

        protected override void CustomizedStartProcessing()
        {
            ListOfPortSettings portSettings = ParentNetworkInterface.InterfaceSettings?.ListOfSerialSettings;
            foreach (Driver driver in _drivers)
            {
                if (driver?.Anagraphics?.DetectionSequence == null || !driver.Anagraphics.IsAddressCompatible(NetworkCoordinates))
                {
                    continue;
                }

                var group = new DetectionRuleGroupsResult(driver, NetworkCoordinates, portSettings);
                group.Build(_detectionAccesses, this);
                _groups.Add(group);
            }

            foreach (DetectionAccess access in _detectionAccesses.Where(item => item.IsExecutionRequested))
            {
                AddFieldBusAccess(access.FieldBusAccess);
            }
        }

        protected override DamReply FinalizeAndGetReply()
        {
            if (ActionSequence() != DamRequestStatus.AllReplyReceived)
            {
                return null;
            }

            foreach (DetectionAccess access in _detectionAccesses)
            {
                access.EvaluateRules();
            }

            // Rules of And sequences still waiting are asked for now; the request goes on until
            // they are answered too.
            int queued = _queuedAccesses;
            foreach (DetectionRuleGroupsResult group in _groups)
            {
                group.AddNextRule(_detectionAccesses, this);
            }

            if (_queuedAccesses != queued)
            {
                return null;
            }

            DeviceOldWay detected = null;
            DetectionRuleGroupsResult satisfied = _groups.FirstOrDefault(group => group.Evaluate() == DetectionRuleResultStatus.Satisfied);
            if (satisfied != null)
            {
                detected = new DeviceOldWay(ParentNetworkInterface);
                detected.AttachDriver(NetworkCoordinates, satisfied.Driver, satisfied.FoundIdentityCodes());
            }

            return SpecializedFinalize(detected);
        }

        protected override void CustomizedKill()
        {
        }

        protected override string ExtraToString()
        {
            return "@ " + NetworkCoordinates;
        }
    }

    /// <summary>
    /// The field bus accesses of a detection, each shared by the rules it answers.
    /// </summary>
    public class DetectionAccessCollection : List<DetectionAccess>
    {
        /// <summary>
        /// The access the command can share, or null.
        /// </summary>
        public DetectionAccess GetCompatible(CommandCodec codec, SerialPortSettings nativeSettings)
        {
            return this.FirstOrDefault(access => access.IsCompatible(codec, nativeSettings));
        }
    }

    /// <summary>
    /// A detection rule with the codec that decodes its answer.
    /// </summary>
    public class DetectionRuleDecoderPair
    {
        public DetectionRuleDecoderPair(DetectionRuleResult rule, CommandCodec decoder)
        {
            Rule = rule;
            Decoder = decoder;
        }

        public DetectionRuleResult Rule { get; }

        public CommandCodec Decoder { get; }
    }

    /// <summary>
    /// Checks that a registered device still is what it was: a detection with its driver at its
    /// coordinates, whose outcome goes to the integrity request that planned it.
    /// </summary>
    public class DeviceVerificationRequest : DeviceDetectionRequest
    {
        private readonly Device _device;
        private readonly VerifyIntegrityRequestCore _owner;

        public DeviceVerificationRequest(NetworkInterface parentNetworkInterface, IList<Driver> drivers, Device device, VerifyIntegrityRequestCore owner, uint? overruledTimeout)
            : base(parentNetworkInterface, drivers, device.NetworkCoordinates, overruledTimeout)
        {
            _device = device;
            _owner = owner;
        }

        protected override DamReply SpecializedFinalize(DeviceOldWay newDetectedDevice)
        {
            if (newDetectedDevice == null)
            {
                _owner.ScanVerificationFailed = InstrumentMismatchResult.NoLink;
            }
            else
            {
                IdentityCodeCollection found = newDetectedDevice.IdentityCodeCollection ?? new IdentityCodeCollection();
                IdentityCodeCollection known = _device.IdentityCodeCollection ?? new IdentityCodeCollection();
                int matching = known.Count(code => found.Contains(code));
                _owner.ScanVerificationFailed = matching == known.Count
                    ? InstrumentMismatchResult.Successful
                    : matching > 0 ? InstrumentMismatchResult.PartialMatch : InstrumentMismatchResult.Failed;
            }

            return new EmptyDamReply(ParentNetworkInterface);
        }
    }

    /// <summary>
    /// A resource reading whose memory map the integrity request that planned it judges.
    /// </summary>
    public abstract class ClientVerificationRequestCore<T> : ClientDetectionRequest<T> where T : Device
    {
        protected ClientVerificationRequestCore(T device, VerifyIntegrityRequestCore owner)
            : base(device)
        {
            Owner = owner;
        }

        protected VerifyIntegrityRequestCore Owner { get; }
    }

    /// <summary>
    /// The resource check of a new-way device: its resources read now must be those it was
    /// registered with.
    /// </summary>
    public class ClientCompatibilityVerificationRequest : ClientVerificationRequestCore<DeviceNewWay>
    {
        public ClientCompatibilityVerificationRequest(DeviceNewWay device, VerifyIntegrityRequestCore owner)
            : base(device, owner)
        {
        }

        protected override string OperationDescription => Conversion.EmbeddedStringTable.ReadString(5015);

        protected override DamReply ManageMemoryMap(Drivers.MemoryAddresses.MemoryMap memoryMap)
        {
            Owner.ResourceVerificationFailed = ParentDevice.CheckInstrumentMismatch2(memoryMap);
            return new EmptyDamReply(ParentNetworkInterface);
        }
    }

    /// <summary>
    /// The integrity check of a legacy device: identity and resources, with its mismatch alarm.
    /// </summary>
    public class VerifyIntegrityRequest : VerifyIntegrityRequestCore
    {
        public VerifyIntegrityRequest(NetworkInterface parentNetworkInterface, DeviceOldWay device)
            : base(parentNetworkInterface, device)
        {
        }

        protected override DamRequest GetResourceVerificationRequest(Device device)
        {
            return new ClientVerificationRequest((DeviceOldWay)device, this);
        }

        protected override DataModels.ResourceDataModel HandledMismatchEventAndReturnMismatchResource(bool isMismatched, bool isPartiallyMismatched)
        {
            Device.IsMismatched = isMismatched;
            Device.IsPartiallyMismatched = isPartiallyMismatched;
            return Device.InstrumentMismatchErrorDataModel;
        }
    }
}
