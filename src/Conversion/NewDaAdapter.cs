/*
 * Adapts the data-acquisition module and its driver keeper to three interfaces, so callers can
 * register devices, configure their automatic acquisition, query identification status, convert
 * legacy-registered devices, and list drivers and their resource IDs. Most public methods first
 * resolve the device's network interface from its coordinates, collecting failure codes in a
 * per-call set of result details. They then look up the device in that interface's new-scheme
 * registry. Changes to a registered device follow one order: stop auto-acquisition if it was
 * running, unregister or register the device, then restart acquisition. Drivers are found by model
 * ID, then by a unique instrument-name match, and during registration by a protocol or baud-rate
 * fallback; driver parts are loaded lazily just before they are read.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests;
using Dalvato.Go.DataAcquisition.Engine.ParadigmChange;

namespace Conversion
{
    /// <summary>
    /// Holds no state besides the module and driver keeper given at construction; every call works
    /// on the module's live interfaces and the keeper's driver table.
    /// </summary>
    internal class NewDaAdapter : INewDaDriverAnthology, INewDaParadigmChanger, INewDataAcquisition
    {
        #region Constructor

        /// <summary>
        /// Both arguments are stored as they are and read on every later call.
        /// </summary>
        internal NewDaAdapter(DataAcquisitionModule parentDataAcquisitionModule, DriverKeeper driverKeeper)
        {
            ParentDAM = parentDataAcquisitionModule;
            ParentDAMDriverKeeper = driverKeeper;
        }

        #endregion Constructor

        #region INewDataAcquisition Members

        /// <summary>Registers a device on its network interface.</summary>
        /// <param name="deviceCoordinates">The coordinates (interface number and device
        /// number in the network) that identify the device.</param>
        public INewDaRegisterDeviceResult RegisterDevice(DeviceCoordinates deviceCoordinates, INewDaModelIdentification modelIdentification, INewDaCommunicationInformation communicationInformation, bool everConnected) 
        {
            // Failure codes are gathered in a set, so a code added twice counts once; the returned
            // result is a success exactly when this set stays empty.
            HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
            // A missing or unknown interface leaves avatar null and adds its failure code here,
            // but the driver lookup below still runs, so a call can report both an interface
            // failure and a driver failure.
            NetworkInterface avatar = GetAndJudgeAvatarOfInterfaceCoordinates(deviceCoordinates, resultDetails);

            // Get Driver
            Driver driver = GetAppropriateDriverForThisModel(deviceCoordinates, modelIdentification);

            // Fallback applies only when no model or name match was found. Wireless433 always goes
            // to the universal Micronet driver, 19200 baud goes to its own driver, and anything
            // else goes to the default driver. If the lookup fails, driver stays null and
            // registration is skipped with a driver-not-found detail.
            if (driver == null && communicationInformation != null) {
                // Protocol is checked before baud rate, so a Wireless433 device at 19200 baud
                // still gets the universal Micronet driver.
                if (communicationInformation.Protocol == DeviceProtocol.Wireless433) {
                    // Default to Universal Micronet Driver
                    ParentDAMDriverKeeper.TryGetDriverByGuid(UniversalMicronetDriver.UNIVERSAL_MICRONET_DRIVER_GUID, out driver);
                } else if (communicationInformation.BaudRate == 19200) {
                    if (ParentDAMDriverKeeper.TryGetDriverByGuid(DriverGuidCatalog.Baud19200DriverGuid, out driver)) {
                        // ok, driver found;
                    }
                } else {
                    if (ParentDAMDriverKeeper.TryGetDriverByGuid(DefaultDriverGuidCatalog.DefaultDriverGuid, out driver)) {
                        // ok, driver found
                    }
                }
            }
            
            // A null avatar has already added a failure detail; a null driver adds its own.
            if (driver == null)
            {
                resultDetails.Add(NewDaAPIResultDetails.DriverNotFoundForThisModel);
            }
            if (driver != null && avatar != null)
            {
                #region Body Preloading
                // Only the anagraphics part is needed for the protocol checks below; it is loaded
                // once, and later calls skip the load.
                if (!driver.IsAnagraphicsLoaded)
                {
                    driver.LoadBinaryDriverParts(DriverParts.Anagraphics);
                }
                // I don't need networkSpecification.
                // I don't need BinaryParametersBody or AutoAcquisitionBody.
#endregion

                NetworkCoordinates networkCoordinates = null;
                IdentityCodeCollection identityCodeCollection = null;

                // The address is later cast to a byte for the network coordinates. Values above
                // 255 would wrap (for example, 300 becomes 44), so the next check rejects them.
                int address = deviceCoordinates.DeviceId.Address;

                // These checks form a single chain, so at most one failure code comes from it, and
                // coordinates are built only when address range, uniqueness and protocol all pass.
                if (address > 255)
                {
                    resultDetails.Add(NewDaAPIResultDetails.DeviceAddressNotPermissibleFailure);
                }
                else if (avatar.IsThereADeviceRegisteredWithTheSameNetworkAddress((uint) address))
                {
                    resultDetails.Add(NewDaAPIResultDetails.OtherDeviceWithDeviceAddressYetRegisteredFailure);
                }
                else if ((avatar.NetworkProtocols & driver.Anagraphics.NetworkProtocol) != driver.Anagraphics.NetworkProtocol)
                {
                    // All of the driver's protocol flags must be present on the interface. A
                    // Micronet driver passes on an interface offering Micronet and Modbus, but a
                    // driver declaring both fails on a Micronet-only interface.
                    resultDetails.Add(NewDaAPIResultDetails.NoCompatibleProtocolFailure);
                }
                else if ((driver.Anagraphics.NetworkProtocol & NetworkProtocol.Micronet) == NetworkProtocol.Micronet)
                {
                    // Micronet is tested before Modbus, so a driver declaring both protocols gets
                    // Micronet coordinates. The first constructor argument is a fixed value; the
                    // second is the device address.
                    networkCoordinates = new MicronetNetworkCoordinates((byte) 238, (byte) address);
                    // Without a model identification, the device gets an empty identity
                    // collection. Otherwise the mask ID becomes the family code and the poly ID
                    // becomes the model and poly code, in binary form for Micronet.
                    identityCodeCollection = modelIdentification == null ? new IdentityCodeCollection() : new IdentityCodeCollection
                    {
                        new BinaryIdentityCode((uint) modelIdentification.MaskId, IdentityCodeClass.AsFamilyCode),
                        new BinaryIdentityCode((uint) modelIdentification.PolyId, IdentityCodeClass.AsModelCode | IdentityCodeClass.AsPolyCode)
                    };
                }
                else if ((driver.Anagraphics.NetworkProtocol & NetworkProtocol.Modbus) == NetworkProtocol.Modbus)
                {
                    networkCoordinates = new ModbusNetworkCoordinates((byte) address);
                    // Same mapping as for Micronet, but Modbus devices carry ASCII identity codes.
                    identityCodeCollection = modelIdentification == null ? new IdentityCodeCollection() : new IdentityCodeCollection
                    {
                        new ASCIIIdentityCode((uint) modelIdentification.MaskId, IdentityCodeClass.AsFamilyCode),
                        new ASCIIIdentityCode((uint) modelIdentification.PolyId, IdentityCodeClass.AsModelCode 
                                                                               | IdentityCodeClass.AsPolyCode)
                    };
                }
                else
                {
                    // Reached when the driver declares neither Micronet nor Modbus, so no
                    // coordinates can be built.
                    resultDetails.Add(NewDaAPIResultDetails.WrongProtocolFamilyOrFirmwareFailureToStandardize);
                }

                // Null here means one of the failure branches above already added a code, so
                // nothing is registered.
                if (networkCoordinates != null)
                {
                    // Acquisition is paused while the interface's device set changes and resumed
                    // only if it was running before, so an idle interface stays idle.
                    bool needToRestartAcquisition = avatar.IsAcquiring;
                    if (needToRestartAcquisition)
                    {
                        avatar.StopAutoAcquisition();
                    }

                    // The new device is bound to its interface, coordinates, driver and identity
                    // codes before it is added to the interface's registry.
                    DeviceNewWay device = new DeviceNewWay(avatar, everConnected);
                    device.AttachDriver(networkCoordinates, driver, identityCodeCollection);
                    
                    avatar.RegisterDevice(device);
                    
                    if (needToRestartAcquisition)
                    {
                        avatar.StartAutoAcquisition();
                    }
                }
            }

            // A success carries only the NoOp detail. A failure returns every collected code, for
            // example both an unknown interface and a missing driver.
            if (resultDetails.Count <= 0)
            {
                return new DataAcquisitionResult(true, NewDaAPIResultDetails.NoOp);
            }
            else
            {
                return new DataAcquisitionResult(false, resultDetails);
            }
        }

        /// <summary>
        /// Resolves a driver by exact model ID first, then by instrument name. Returns null for
        /// null inputs, for the system device coordinates and for the virtual device mask ID,
        /// leaving RegisterDevice to apply its fallback.
        /// </summary>
        private Driver GetAppropriateDriverForThisModel(DeviceCoordinates deviceCoordinates, INewDaModelIdentification modelIdentification) 
        {
            if (deviceCoordinates == null || modelIdentification == null) {
                return null;
            }

            if (deviceCoordinates == DeviceCoordinates.SystemDeviceCoordinates) {
                return null;
            }

            if (modelIdentification.MaskId == ModelID.VirtualDeviceMaskId) {
                return null;
            }

            ModelID currentModelID = new ModelID(modelIdentification);
            
            if (ParentDAMDriverKeeper.TryGetDriverByModel(new ModelID(currentModelID), out Driver driverResult)) {
                return driverResult;
            }

            // The name search scans every driver in the keeper and accepts a result only when
            // exactly one driver lists this instrument name; zero or several matches yield null.
            List<Driver> candidateDrivers = ParentDAMDriverKeeper.DriversList
                .Where(_ => HasAnagraphicInstrumentName(_, modelIdentification.ModelName)).ToList();

            if (candidateDrivers.Count == 1) {
                return candidateDrivers[0];
            }
            else {
                return null;
            }
        }
#endregion

#region IDataAcquisitionOld3 Members

        /// <summary>Demands the start of an acquisition automatic for a device.</summary>
        /// <param name="deviceCoordinates">The coordinates (interface number and device
        /// number in the network) that identify the device.</param>
        /// <param name="demand">The input argument for the request.</param>
        /// <returns>A result object with detailed information about the outcome of the operation</returns>
        public INewDaDemandDeviceDataAcquisitionResult DemandDeviceDataAcquisition(DeviceCoordinates deviceCoordinates, 
            INewDaDemandDeviceAutoAcquisition demand)
        {
            // Starts as success and turns false when the device cannot be resolved or the
            // installed configuration needs a double-check.
            HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
            bool calledMethodSucceeded = true;

            // Failure codes from this lookup end up in the returned result; avatar is set whenever
            // the interface was found, even if the device was not.
            DeviceNewWay device = GetDeviceFromSetupWithProperJudgment_DAAPI(deviceCoordinates, resultDetails, out NetworkInterface avatar);
            
            if (device == null) {
                calledMethodSucceeded = false;
            }
            else {
                // If an acquisition was running, suspend it.
                bool needToRestartAcquisition = avatar.IsAcquiring;
                if (needToRestartAcquisition) {
                    avatar.StopAutoAcquisition();
                }
                // The device is taken out of the interface while its acquisition lists change and
                // put back afterwards, so the interface holds the reconfigured device.
                avatar.UnregisterDevice(device);

                // Effectuate the requests to install resources and commands.
                bool autoAcquisitionResourcesWerePreviouslyDemandedAndRemoved;
                bool newVirtualResourceIDWereInstalled;
                bool autoAcquisitionCommandsWerePreviouslyDemandedAndRemoved;

                // The demanded resource and command IDs are copied into new lists before being
                // handed to the device.
                List<ResourceId> resources = new List<ResourceId>(demand.Resources.Count);
                resources.AddRange(demand.Resources);
                device.AddResourcesToAutoAcquisitions(resources, 
                    out autoAcquisitionResourcesWerePreviouslyDemandedAndRemoved, out newVirtualResourceIDWereInstalled);
                // The count passed here is read after the demanded resources have been added to
                // the device.
                device.AddVirtualResourcesToAutoAcquisitions(device.Resources.Count);

                List<ResourceId> commands = new List<ResourceId>(demand.Commands.Count);
                commands.AddRange(demand.Commands);
                device.AddCommands(commands, out autoAcquisitionCommandsWerePreviouslyDemandedAndRemoved);

                // The device is registered again before acquisition restarts, so a restarted
                // acquisition runs with the reconfigured device in place.
                avatar.RegisterDevice(device);

                if (needToRestartAcquisition) {
                    avatar.StartAutoAcquisition();
                }

                // Having dropped earlier demanded resources is only reported; success stays true
                // in that case.
                if (autoAcquisitionResourcesWerePreviouslyDemandedAndRemoved) {
                    resultDetails.Add(NewDaAPIResultDetails.AutoAcquisitionResourcesThatWerePreviouslyDemandedHaveBeenRemoved);
                }

                // New virtual resource IDs or removed earlier commands mark the call as failed,
                // even though the device is already re-registered and acquisition has resumed.
                if (newVirtualResourceIDWereInstalled || autoAcquisitionCommandsWerePreviouslyDemandedAndRemoved) {
                    resultDetails.Add(NewDaAPIResultDetails.SomethingWentWrongWithTheAcquisitionConfigurationDoublecheck);
                    calledMethodSucceeded = false;
                }
            }

            return new DataAcquisitionResult(calledMethodSucceeded, resultDetails);
        }

        /// <summary>
        /// Returns true only when a device was found and unregistered. The flag below starts false
        /// and is inverted at the end, so an unknown interface or address returns false.
        /// </summary>
        public bool RemoveDevice(DeviceCoordinates deviceCoordinates) 
        {
            HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
            bool calledMethodSucceeded = false;

            // The collected failure codes are not returned; callers see only the boolean.
            DeviceNewWay device = GetDeviceFromSetupWithProperJudgment_DAAPI(deviceCoordinates, resultDetails, out NetworkInterface avatar);

            if (device == null) {
                calledMethodSucceeded = true;
            }
            else {
                // If an acquisition was running, suspend it.
                bool needToRestartAcquisition = avatar.IsAcquiring;
                if (needToRestartAcquisition) {
                    avatar.StopAutoAcquisition();
                }

                avatar.UnregisterDevice(device);

                if (needToRestartAcquisition) {
                    avatar.StartAutoAcquisition();
                }
            }

            // Example: a missing device sets the flag to true, so false is returned; a removed
            // device leaves it false, so true is returned.
            return !calledMethodSucceeded;
        }

        /// <summary>Gets the identification status of a device.</summary>
        /// <param name="deviceCoordinates">The coordinates (interface number and device
        /// number in the network) that identify the device.</param>
        /// <param name="info">(out) Receives the information.</param>
        /// <returns>True if the operation succeeded, false otherwise.</returns>
        public bool GetDeviceIdentificationStatus(DeviceCoordinates deviceCoordinates, 
            out DeviceIdentificationInfo info)
        {
            // Always returns true. A missing device shows up as a NotFound status with null
            // detected codes rather than as a false return.
            HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();

            DeviceIdentificationStatus? deviceStatus;
            DeviceNewWay device =  GetDeviceFromSetupWithProperJudgment_DAAPI(deviceCoordinates, resultDetails, out NetworkInterface avatar);
            if (device == null) {
                deviceStatus = DeviceIdentificationStatus.NotFound;
            }
            else {
                // The branches are tried in order. A device still under evaluation without first
                // access gets a null status before any link or match check, and a device never
                // contacted is reported as such even if it is also mismatched.
                if ((device.IsThereAProblemBeingEvaluated && !device.IsThereFirstAccess))
                {
                    deviceStatus = null;
                }
                else if (!device.WasThereCommunication)
                {
                    deviceStatus = DeviceIdentificationStatus.ConfiguredButNeverContacted;
                }
                else if (device.IsThereNoLink) {
                    deviceStatus = DeviceIdentificationStatus.ConfiguredNoLink;
                }
                else if (device.IsMismatched) {
                    deviceStatus = DeviceIdentificationStatus.ConfiguredTotallyMismatched;
                }
                else if (device.IsPartiallyMismatched) {
                    deviceStatus = DeviceIdentificationStatus.ConfiguredPartiallyMismatched;
                }
                else { 
                    deviceStatus = DeviceIdentificationStatus.ConfiguredWithCorrectMatch;
                }
            }
            
            // The null-conditional chain leaves each detected code null when the device or that
            // code is missing, and reports no communication problems for a missing device.
            info = new DeviceIdentificationInfo
            {
                Status = deviceStatus,
                DetectedFamilyCode = device?.LastDetectedFamilyCode?.AsUInt32,
                DetectedModelCode = device?.LastDetectedModelCode?.AsUInt32,
                DetectedFirmwareVersion = device?.LastDetectedRevisionCode?.AsUInt32,
                PossibleCommunicationProblems = device?.IsThereAProblemBeingEvaluated ?? false
            };

            return true;
        }

        /// <summary>Requests the resource identification (polyID)</summary>
        /// <param name="deviceCoordinates">The coordinates (interface number and device
        /// number in the network) that identify the device.</param>
        /// <returns>A token for the request, or null when the device cannot be reached.</returns>
        public ResourceIdentificationToken StartActualResourceIdentification(DeviceCoordinates deviceCoordinates) 
        {
            // The token is created up front and passed into the request, so the caller receives
            // the same object the request was built with.
            ResourceIdentificationToken result = new ResourceIdentificationToken {};
            
            HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
            NetworkInterface avatar = null;
            
            DeviceNewWay device = GetDeviceFromSetupWithProperJudgment_DAAPI(deviceCoordinates, resultDetails, out avatar);
            Driver supportingDriver = null;
            if (device != null) {
                supportingDriver = device.Driver;
            }

            // All three must be present. The driver's auto-acquisition body is loaded on demand
            // before the investigation request is built.
            if (device != null && supportingDriver != null && avatar != null) {
                if (!supportingDriver.IsAutoAcquisitionBodyLoaded) {
                    bool driverLoaded = supportingDriver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
                }

                // Single outbound request here.
                ClientInvestigationRequest inv = new ClientInvestigationRequest(device, result);

                // The token is returned once the request has been handed to the interface; any
                // missing device, driver or interface returns null instead.
                avatar.SendDamRequest(inv);
                return result;
            }

            return null;
        }

        /// <summary>Gets a command.</summary>
        /// <param name="deviceCoordinates">The coordinates (interface number and device
        /// number in the network) that identify the device.</param>
        /// <param name="commandId">The id of the command to be retrieved.</param>
        public IDaNetworkCommand GetCommand(DeviceCoordinates deviceCoordinates, ResourceId commandId)
        {
            // Returns null when the device cannot be resolved; the collected failure codes are not
            // passed on.
            HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();

            DeviceNewWay device = GetDeviceFromSetupWithProperJudgment_DAAPI(deviceCoordinates, resultDetails, out NetworkInterface avatar);
            if (device != null)
            {
                return device.GetCommand(commandId);
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// Resolves the device the same way as GetCommand and passes the access levels and
        /// operation ID through unchanged; returns null when the device is not found.
        /// </summary>
        public IParameterOperationHandler GetParameterOperationHandler(DeviceCoordinates deviceCoordinates, int parametersReadingLevel, int parametersWritingLevel, int opId)
        {
            HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();

            DeviceNewWay device = GetDeviceFromSetupWithProperJudgment_DAAPI(deviceCoordinates, resultDetails, out NetworkInterface avatar);
            if (device != null) {
                return device.GetParameterOperationHandler(parametersReadingLevel, parametersWritingLevel, opId);
            }

            return null;
        }

#endregion IDataAcquisitionOld3 Members

#region IDriverRelatedHandling Members

        /// <summary>
        /// Fills the out parameter 'iNewTemplateInfo' with the template information of the legacy device.
        /// <para>Returns true when it fits.</para>
        /// </summary>
        public bool GetLegacyDeviceTemplateInfo(DeviceCoordinates deviceCoordinates, 
            out INewDaDriverToLeanDeviceTemplateInfo iNewTemplateInfo)
        {
            // Public wrapper that drops the interface found by the shared helper.
            return GetLegacyDeviceTemplateInfo_NotExposed(deviceCoordinates, out iNewTemplateInfo, out NetworkInterface avatar);
        }

        /// <summary>
        /// Looks the address up in the interface's legacy registry, not the new one, and hands back
        /// the interface so that the conversion can reuse it.
        /// </summary>
        private bool GetLegacyDeviceTemplateInfo_NotExposed(DeviceCoordinates deviceCoordinates,
            out INewDaDriverToLeanDeviceTemplateInfo iNewTemplateInfo, out NetworkInterface avatar2)
        {
            bool calledMethodSucceeded = false;
            HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();

            avatar2 = GetAndJudgeAvatarOfInterfaceCoordinates(deviceCoordinates, resultDetails);
            iNewTemplateInfo = null;
            if (avatar2 == null)
            {
                calledMethodSucceeded = false;
            }
            else {
                uint address = (uint)deviceCoordinates.DeviceId.Address;

                if (!avatar2.RegisteredDevicesOldWay.ContainsKey(address))
                {
                    resultDetails.Add(NewDaAPIResultDetails.DeviceCoordinatesAreUnknownFailure);
                    calledMethodSucceeded = false;
                }
                else {
                    // The entry is cast with as, so an entry of another type reaches the extractor
                    // as null.
                    DeviceOldWay legacyDevice = avatar2.RegisteredDevicesOldWay[address] as DeviceOldWay;

                    iNewTemplateInfo = LeanTemplateInfoExtractor.GetAdHocTemplateFromLegacyDevice(legacyDevice, avatar2);

                    // Success depends only on whether a template came back.
                    calledMethodSucceeded = iNewTemplateInfo != null;
                }
            }

            return calledMethodSucceeded;
        }

        /// <summary>
        /// Rebuilds a legacy device in the new scheme from its template. The address is removed
        /// from the interface and registered again with a driver found from the template's mask and
        /// poly IDs. Its acquisition is then configured from the same template.
        /// </summary>
        public bool ConvertLegacyDeviceToNewParadigm(DeviceCoordinates deviceCoordinates, out INewDaDriverToLeanDeviceTemplateInfo iNewTemplateInfo)
        {
            bool calledMethodSucceeded = false;
            if (GetLegacyDeviceTemplateInfo_NotExposed(deviceCoordinates, out iNewTemplateInfo, out NetworkInterface avatar))
            {
                // Acquisition stays paused across the whole swap, from unregistering the legacy
                // device until the new device has its acquisition demand applied.
                bool needToRestartAcquisition = avatar.IsAcquiring;
                if (needToRestartAcquisition)
                {
                    avatar.StopAutoAcquisition();
                }

                List<uint> deviceAddressesList = new List<uint>();
                deviceAddressesList.Add((uint)deviceCoordinates.DeviceId.Address);

                // The legacy device is unregistered before the new one is registered at the same
                // address.
                avatar.UnregisterDevices(deviceAddressesList);

                // The template's mask and poly IDs form the model ID used for the driver lookup in
                // RegisterDevice.
                ModelID supportedModelId = new ModelID(iNewTemplateInfo.MaskId, iNewTemplateInfo.PolyId);
                // Registered with everConnected set to true, since the legacy device was already
                // in use. The method reports success only when the device ended up registered in
                // the new scheme; the outcome of the acquisition demand is not checked.
                INewDaRegisterDeviceResult registerDeviceResult
                    = RegisterDevice(deviceCoordinates, supportedModelId, new DaCommunicationInformationAdapter(iNewTemplateInfo), true);

                // Configured from the same template. This call resolves the device from the new
                // registry, so it only takes effect if registration succeeded.
                DemandDeviceDataAcquisition(deviceCoordinates, new LeanDemandResourcesArgsProxy(iNewTemplateInfo));

                if (needToRestartAcquisition)
                {
                    avatar.StartAutoAcquisition();
                }

                calledMethodSucceeded = avatar.RegisteredDevicesNewWay.ContainsKey((uint)deviceCoordinates.DeviceId.Address);
            }

            return calledMethodSucceeded;
        }


        /// <summary>
        /// List of drivers usable with no restrictions.
        /// </summary>
        /// <returns>The List of model-to-driver relations.</returns>
        public List<INewDaModelToDriverStatus> GetSupportedDriverList()
        {
            // Each online model whose driver lookup succeeds yields one entry with its driver's
            // runtime file name; models whose lookup fails are left out.
            List<INewDaModelToDriverStatus> resultList = new List<INewDaModelToDriverStatus>();

            foreach (ModelID supportingModelID in ParentDAMDriverKeeper.GetOnlineModels())
            {
                if (ParentDAMDriverKeeper.TryGetDriverByModel(supportingModelID, out Driver driverResult)) {
                    // The two flags are false and false here, true and false in the colliding
                    // list, and false and true in the abandoned list.
                    ModelToDriverStatus modelToDriverRelation = new ModelToDriverStatus(driverResult.RunTimeFilename, supportingModelID, false, false);
                    resultList.Add(modelToDriverRelation);
                }
            }


            return resultList;
        }

        /// <summary>
        /// List of colliding drivers usable with conditions.
        /// </summary>
        /// <returns>The List of colliding model-to-driver relations.</returns>
        public List<INewDaModelToDriverStatus> GetCollidingDriverList()
        {
            List<INewDaModelToDriverStatus> resultList = new List<INewDaModelToDriverStatus>();

            foreach (ModelID supportingModelID in ParentDAMDriverKeeper.GetOnlineModels())
            {
                // One entry per colliding driver per model, so a model with three colliding
                // drivers yields three entries.
                foreach (Driver driverResult in ParentDAMDriverKeeper.GetOnlineCollisionsByModel(supportingModelID))
                { 
                    ModelToDriverStatus modelToDriverRelation = new ModelToDriverStatus(driverResult.RunTimeFilename, supportingModelID, true, false);
                    resultList.Add(modelToDriverRelation);
                }
            }
               
            return resultList;
        }

        /// <summary>
        /// List of drivers readable but disabled for lack of model.
        /// </summary>
        /// <returns>The List of model-to-driver relations.</returns>
        public List<INewDaModelToDriverStatus> GetAbandonedDriverList()
        {
            List<INewDaModelToDriverStatus> resultList = new List<INewDaModelToDriverStatus>();

            foreach (Driver abandonedDriver in ParentDAMDriverKeeper.GetOnlineDriversWithoutModel())
            {
                // Drivers without a model are listed with a null model ID.
                ModelToDriverStatus modelToDriverRelation = new ModelToDriverStatus(abandonedDriver.RunTimeFilename, null, false, true);
                resultList.Add(modelToDriverRelation);
            }

            return resultList;
        }

#endregion IDriverRelatedHandling Members

#region IRemoteAccessibleHandling Members

        public List<ResourceId> GetParameterIDs(INewDaModelIdentification supportedModelId)
        {
            // Returns an empty list, not null, when no driver matches the model exactly; unlike
            // registration, there is no name or protocol fallback here.
            List<ResourceId> dataToReturn = new List<ResourceId>();
            Driver driver = GetDriverForModelNamePseudoTry(supportedModelId);
            if (driver != null)
            {
                #region laziness
                // The parameters body is loaded on first use, before the parameter table is read.
                if (!driver.IsParametersBodyLoaded) {
                    bool driverLoaded = driver.LoadBinaryDriverParts(DriverParts.ParametersBody);
                }
                #endregion
                
                // One ID per parameter specification, in the order the driver's dictionary
                // enumerates them.
                foreach (ParameterSpecification parameterSpecification in driver.Parameters.Values)
                {
                    dataToReturn.Add(parameterSpecification.ResourceId.ResourceId);
                }
            }

            return dataToReturn;
        }

        public List<ResourceId> GetClientIDs(INewDaModelIdentification iSupportedModelId)
        {
            List<ResourceId> dataToReturn = new List<ResourceId>();
            Driver driver = GetDriverForModelNamePseudoTry(iSupportedModelId);
            if (driver != null)
            {
                #region laziness
                // Client IDs come from the auto-acquisition body's resources, so that part is
                // loaded first if needed.
                if (!driver.IsAutoAcquisitionBodyLoaded) {
                    driver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
                }
                #endregion
                
                foreach (ResourceSpecification resourceSpecification in driver.AutoAcquisitionBody.Resources.Values)
                {
                    dataToReturn.Add(resourceSpecification.ResourceId.ResourceId);
                }
            }

            return dataToReturn;
        }

        public List<ResourceId> GetCommandIDs(INewDaModelIdentification iSupportedModelId)
        {
            List<ResourceId> dataToReturn = new List<ResourceId>();
            Driver driver = GetDriverForModelNamePseudoTry(iSupportedModelId);
            if (driver != null)
            {
                #region laziness
                // Commands live in the same auto-acquisition body as client resources, so the same
                // lazy load applies.
                if (!driver.IsAutoAcquisitionBodyLoaded) {
                    bool driverLoaded = driver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
                }                
                #endregion
                
                foreach (NetCommandSpecification netCommandSpecification in driver.AutoAcquisitionBody.NetCommands.Values)
                {
                    dataToReturn.Add(netCommandSpecification.ResourceId.ResourceId);
                }
            }

            return dataToReturn;
        }

        /// <summary>
        /// Turns the lookup's boolean into a null result on a miss; only an exact model ID match
        /// counts.
        /// </summary>
        private Driver GetDriverForModelNamePseudoTry(INewDaModelIdentification modelIdentification)
        {
            if (!ParentDAMDriverKeeper.TryGetDriverByModel(new ModelID(modelIdentification), out Driver driverResult)) {
                return null;
            }

            return driverResult;
        }

        #endregion IRemoteAccessibleHandling Members

#region Privates

        /// <summary>
        /// Resolves the interface part of the coordinates against the module's interfaces and adds
        /// exactly one failure code when it cannot. The device part of the coordinates is not read
        /// here.
        /// </summary>
        private NetworkInterface GetAndJudgeAvatarOfInterfaceCoordinates(DeviceCoordinates deviceCoordinates,
            HashSet<NewDaAPIResultDetails> resultDetails)
        {
            NetworkInterface avatar = null;

            // Null coordinates and null interface coordinates share one failure code.
            if (deviceCoordinates == null || deviceCoordinates.InterfaceCoordinates == null)
            {
                resultDetails.Add(NewDaAPIResultDetails.DeviceCoordinatesAreNullFailure);
            }
            else
            {
                uint interfaceId = (uint) deviceCoordinates.InterfaceCoordinates.Id;
                if (!ParentDAM.NetworkInterfaces.ContainsKey(interfaceId))
                {
                    resultDetails.Add(NewDaAPIResultDetails.UnrecognizedInterfaceFailure);
                }
                else
                {
                    avatar = ParentDAM.NetworkInterfaces[interfaceId];
                }
            }

            return avatar;
        }

        /// <summary>
        /// Adds a lookup in the new-scheme registry on top of interface resolution. Avatar is still
        /// returned when the interface exists but the device does not, and failure codes go into
        /// the caller's set.
        /// </summary>
        private DeviceNewWay GetDeviceFromSetupWithProperJudgment_DAAPI(DeviceCoordinates deviceCoordinates, HashSet<NewDaAPIResultDetails> resultDetails, out NetworkInterface avatar) 
        {
            DeviceNewWay device = null;
            avatar = GetAndJudgeAvatarOfInterfaceCoordinates(deviceCoordinates, resultDetails);
            if (avatar == null)
            {
                device = null;
            }
            else
            {
                uint address = (uint)deviceCoordinates.DeviceId.Address;

                if (!avatar.RegisteredDevicesNewWay.ContainsKey(address))
                {
                    resultDetails.Add(NewDaAPIResultDetails.DeviceCoordinatesAreUnknownFailure);
                    device = null;
                }
                else
                {
                    // An entry that is not a DeviceNewWay casts to null and gets its own failure
                    // code, distinct from an unknown address.
                    device = avatar.RegisteredDevicesNewWay[address] as DeviceNewWay;
                    
                    if (device == null)
                    {
                        resultDetails.Add(NewDaAPIResultDetails.PARADIGMPLOT_ShouldNotBeHere);
                    }
                }
            }

            return device;
        }

        /// <summary>
        /// Null-safe through driver, anagraphics and lookup table, so a driver with any of these
        /// missing does not match. Names are compared with exact, case-sensitive string equality.
        /// </summary>
        internal static bool HasAnagraphicInstrumentName(Driver driver, string instrumentName)
        {
            if (driver?.Anagraphics?.AnagraphicLookup == null) {
                return false;
            }

            return driver.Anagraphics.AnagraphicLookup.Any(_ => _.Value.InstrumentName == instrumentName);
        }

#endregion Privates

#region Property Accesors

        /// <summary>
        /// Set only by the constructor; supplies the network interfaces keyed by interface ID.
        /// </summary>
        private DataAcquisitionModule ParentDAM { get; }

        /// <summary>
        /// Set only by the constructor; every driver lookup in this class goes through it.
        /// </summary>
        private DriverKeeper ParentDAMDriverKeeper { get; }

#endregion Property Accesors
    }
}
