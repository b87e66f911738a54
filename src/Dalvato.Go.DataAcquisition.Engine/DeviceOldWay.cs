/*
 * Configures a device that reports itself as not new-way from a memory map. ApplyMemoryMap runs
 * three driver extractions in turn (resources, network commands, RVD layout), each of which first
 * stores the map in the shared GlobalWorkspace passed to the driver. It then attaches an
 * instrument-mismatch alarm to the resources. Any failure sets DetectionErrors and replaces the
 * map and both collections with empty ones. AutoAcquisitionAction chooses read or write access
 * from the enabled and mismatched state.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
    using Conversion;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.Requests;
    using System.Xml.Serialization;

    [System.Serializable]
    [ArchiveType(33000)]
    public class DeviceOldWay : Device
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="networkInterface"></param>
        public DeviceOldWay(NetworkInterface networkInterface) : base(networkInterface, true)
        {
        }

        /// <summary>
        /// Default constructor. Deserialization.
        /// </summary>
        public DeviceOldWay() : this(null)
        {
        }
        #endregion

        #region Device
        /// <summary>
        /// Is New Way Device
        /// </summary>
        [XmlIgnore]
        public override bool IsNewWayDevice
        {
            // Always false, so callers that branch on IsNewWayDevice take the old-way path for
            // this class.
            get { return false; }
        }

        /// <summary>
        /// Initializes the device from the specified memory map.
        /// </summary>
        /// <param name="memoryMap">MemoryMap</param>
        internal void ApplyMemoryMap(MemoryMap memoryMap)
        {
            bool areSucceeded = true;
            if (memoryMap != null)
            {
                // The bool &= operator does not short-circuit, so every extraction still runs
                // after an earlier one fails; only the combined result records the failure.
                areSucceeded &= InitializeResources(memoryMap);
                areSucceeded &= InitializeNetworkCommands(memoryMap);
                areSucceeded &= InitializeRvdLayoutInstance(memoryMap);
                // Receives the failure state of the three extractions; it always returns true, so
                // it cannot turn success into failure itself.
                areSucceeded &= ManageUnableDeviceAlarmForNoLink(!areSucceeded, ResourceCollection.Count);
            }
            else
            {
                // at least MemoryMap should be set
                areSucceeded = false;
            }

            // On failure, the empty map and collections discard whatever the successful
            // extractions had already stored, so no partial configuration is kept.
            if (!areSucceeded)
            {
                DetectionInfo = DetectionInfo.DetectionErrors;
                DetectionMemoryMap = new MemoryMap();
                ResourceCollection = new DataModelCollection();
                NetworkCommandsCollection = new DataModelCollection();
            }
            else
            {
                DetectionInfo = DetectionInfo.DetectionOK;
                DetectionMemoryMap = memoryMap;
            }
        }

        /// <summary>
        /// Builds a verify integrity request core.
        /// </summary>
        /// <returns>
        /// The verify integrity request core.
        /// </returns>
        internal override VerifyIntegrityRequestCore CreateVerifyIntegrityRequest()
        {
            // The request is bound to both the parent network interface and this device.
            return new VerifyIntegrityRequest(ParentNetworkInterface, this);
        }

        /// <summary>
        /// Gets the auto acquisition action.
        /// </summary>
        internal override AccessFlags AutoAcquisitionAction
        {
            get
            {
                AccessFlags result = AccessFlags.None;
                // A disabled device gets None; an enabled one gets exactly one flag.
                if (IsEnabled)
                {
                    // Mismatched devices are only read, for example enabled and mismatched gives
                    // Readable; enabled and matched gives Writable.
                    if (IsMismatched)
                    {
                        result |= AccessFlags.Readable;
                    }
                    else
                    {
                        result |= AccessFlags.Writable;
                    }
                }
                return result;
            }
        }
        #endregion

        private bool InitializeNetworkCommands(MemoryMap memoryMap)
        {
            // The driver reads the map from GlobalWorkspace, so it is stored there before the
            // call.
            GlobalWorkspace.MemoryMap = memoryMap;
            DataModelCollection newCollection;
            bool returnResult = Driver.ExtractNetworkCommands(out newCollection, GlobalWorkspace);
            // The out collection is stored even when the driver returns false.
            NetworkCommandsCollection = newCollection;
            return returnResult;
        }
        private bool InitializeResources(MemoryMap memoryMap)
        {
            bool returnResult = true;
            GlobalWorkspace.MemoryMap = memoryMap;
            DataModelCollection newCollection;
            returnResult &= Driver.ExtractResources(out newCollection, GlobalWorkspace);
            ResourceCollection = newCollection;
            // Set on every call, whatever the extraction result, so resource addresses are
            // refreshed for the new collection.
            NeedsResourcesAddressesRefresh = true;
            return returnResult;
        }

        private bool InitializeRvdLayoutInstance(MemoryMap memoryMap)
        {
            int returnResult = 1;
            GlobalWorkspace.MemoryMap = memoryMap;
            RVDLayout newCollection;
            // The int accumulator holds 1 only if the extraction returned true; the method
            // converts it back with != 0.
            returnResult &= (Driver.ExtractRDVLayout(out newCollection, GlobalWorkspace) ? 1 : 0);
            RvdLayoutInstance = newCollection;
            return returnResult != 0;
        }
        private bool ManageUnableDeviceAlarmForNoLink(bool failed, int deviceCollectionCount)
        {
            // The alarm is added only when all extractions succeeded and at least one resource
            // exists; zero resources skip it.
            if (!failed && (deviceCollectionCount > 0))
            {
                this.NoLinkEngine.Add(ResourceCollection);
                InstrumentMismatchAlarmModel = new InstrumentMismatchErrorDataModel(this);
                // The alarm is stored in the resource collection under its own Id.
                ResourceCollection.Add(InstrumentMismatchAlarmModel.Id, InstrumentMismatchAlarmModel);
            }
            return true;
        }
    }
}
