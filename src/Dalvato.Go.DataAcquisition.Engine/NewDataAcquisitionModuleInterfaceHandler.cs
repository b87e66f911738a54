/*
 * Implements the device registration, driver catalogue and legacy conversion interfaces by
 * delegating to a parent module's network interfaces, keyed by interface id, and to its driver
 * keeper. Most public methods resolve coordinates through GetNetworkInterface and then GetDevice,
 * and collect error details in a per-call HashSet. Methods that change a network interface's set
 * of devices first stop auto acquisition if it is running and restart it afterwards, so
 * registrations are not changed while acquisition runs. Drivers are loaded in parts (anagraphics,
 * auto acquisition body, parameters body), and each part is loaded on demand just before it is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.ParadigmChange;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests;

namespace Dalvato.Go.DataAcquisition.Engine
{
	/// <summary>
	/// Holds no state of its own beyond the two references given at construction; every call works
	/// directly on the parent module's interfaces and driver keeper.
	/// </summary>
	internal class NewDataAcquisitionModuleInterfaceHandler : INewDataAcquisition, INewDaDriverAnthology, INewDaParadigmChanger
	{
		/// <summary>
		/// Supplies the NetworkInterfaces dictionary that GetNetworkInterface looks up by interface
		/// id.
		/// </summary>
		private DataAcquisitionModule ParentDAM { get; }

		/// <summary>
		/// Resolves drivers by model, by GUID and by instrument name, and lists online models,
		/// collisions and drivers without a model.
		/// </summary>
		private DriverKeeper ParentDAMDriverKeeper { get; }

		internal NewDataAcquisitionModuleInterfaceHandler(DataAcquisitionModule parentDAM, DriverKeeper parentDAMDriverKeeper)
		{
			ParentDAM = parentDAM;
			ParentDAMDriverKeeper = parentDAMDriverKeeper;
		}

		/// <summary>
		/// Registration runs in this order: resolve the interface, pick a driver, validate the
		/// address and protocol, build network coordinates and identity codes, then attach and
		/// register with acquisition paused. Every failure is reported through result details
		/// rather than an exception.
		/// </summary>
		public INewDaRegisterDeviceResult RegisterDevice(DeviceCoordinates deviceCoordinates, INewDaModelIdentification modelIdentification, INewDaCommunicationInformation communicationInformation, bool everConnected)
		{
			HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
			NetworkInterface networkInterface = GetNetworkInterface(deviceCoordinates, resultDetails);
			// LoadDriver returns null for system coordinates, virtual devices, a null
			// identification, or a name that matches no driver or several drivers.
			Driver driver = LoadDriver(deviceCoordinates, modelIdentification);
			// The fallback is used only when no model driver was found and communication
			// information exists. DeviceIndependent selects the universal Micronet driver, a baud
			// rate of 19200 selects the 8E1 Modbus variant, and anything else selects the generic
			// Modbus driver. If the GUID lookup also fails, driver stays null and is reported
			// below.
			if (driver == null && communicationInformation != null)
			{
				if (communicationInformation.Protocol == DeviceProtocol.DeviceIndependent)
				{
					ParentDAMDriverKeeper.TryGetDriverByGuid(UniversalMicronetDriver.UNIVERSAL_MICRONET_DRIVER_GUID, out driver);
				}
				else if (communicationInformation.BaudRate == 19200)
				{
					ParentDAMDriverKeeper.TryGetDriverByGuid(UniversalDalvatoModbusDriver_19200_8E1.Guid, out driver);
				}
				else
				{
					ParentDAMDriverKeeper.TryGetDriverByGuid(UniversalDalvatoModbusDriver.UNIVERSAL_MODBUS_DRIVER_GUID, out driver);
				}
			}
			// A missing network interface has already been recorded as an error by
			// GetNetworkInterface; a missing driver is recorded here.
			if (driver == null)
			{
				resultDetails.Add(NewDaAPIResultDetails.DriverNotFoundForThisModel);
			}
			if (driver != null && networkInterface != null)
			{
				// The anagraphics part must be loaded because the protocol checks below read
				// driver.Anagraphics.NetworkProtocol.
				if (!driver.IsAnagraphicsLoaded)
				{
					driver.LoadBinaryDriverParts(DriverParts.Anagraphics);
				}
				NetworkCoordinates networkCoordinates = null;
				IdentityCodeCollection searchCode = null;
				int address = deviceCoordinates.DeviceId.Address;
				// The address is later cast to byte, so values above 255 are rejected first;
				// without this check, 300 would wrap silently to 44.
				if (address > 255)
				{
					resultDetails.Add(NewDaAPIResultDetails.RegistrationAddressInvalid);
				}
				else if (networkInterface.IsAddressInUse((uint)address))
				{
					resultDetails.Add(NewDaAPIResultDetails.RegistrationAddressAlreadyIn);
				}
				else if ((networkInterface.AllowedProtocols & driver.Anagraphics.NetworkProtocol) != driver.Anagraphics.NetworkProtocol)
				{
					resultDetails.Add(NewDaAPIResultDetails.RegistrationProtocolMismatch);
				}
				else if ((driver.Anagraphics.NetworkProtocol & NetworkProtocol.Micronet) == NetworkProtocol.Micronet)
				{
					networkCoordinates = new MicronetNetworkCoordinates(238, (byte)address);
					// The family code comes from MaskId and the model/poly code from PolyId.
					// Micronet uses binary codes and Modbus uses ASCII codes. A null
					// identification, possible after a fallback driver was chosen, leaves
					// searchCode null.
					searchCode = modelIdentification == null ? null : new IdentityCodeCollection
					{
						new BinaryIdentityCode((uint)modelIdentification.MaskId, IdentityCodeClass.AsFamilyCode),
						new BinaryIdentityCode((uint)modelIdentification.PolyId, IdentityCodeClass.AsModelCode | IdentityCodeClass.AsPolyCode)
					};
				}
				else if ((driver.Anagraphics.NetworkProtocol & NetworkProtocol.Modbus) == NetworkProtocol.Modbus)
				{
					networkCoordinates = new ModbusNetworkCoordinates((byte)address);
					searchCode = modelIdentification == null ? null : new IdentityCodeCollection
					{
						new ASCIIIdentityCode((uint)modelIdentification.MaskId, IdentityCodeClass.AsFamilyCode),
						new ASCIIIdentityCode((uint)modelIdentification.PolyId, IdentityCodeClass.AsModelCode | IdentityCodeClass.AsPolyCode)
					};
				}
				else
				{
					resultDetails.Add(NewDaAPIResultDetails.RegistrationDriverNotValid);
				}
				// networkCoordinates is set only on the Micronet and Modbus branches, so every
				// rejected case above skips registration.
				if (networkCoordinates != null)
				{
					// Acquisition is restarted only if it was running before, so a stopped
					// interface stays stopped.
					bool isAcquiring = networkInterface.IsAcquiring;
					if (isAcquiring)
					{
						networkInterface.StopAutoAcquisition();
					}
					DeviceNewWay deviceNewWay = new DeviceNewWay(networkInterface, everConnected);
					deviceNewWay.AttachDriver(networkCoordinates, driver, searchCode);
					networkInterface.RegisterDeviceNewWay(deviceNewWay);
					if (isAcquiring)
					{
						networkInterface.StartAutoAcquisition();
					}
				}
			}
			// Success is decided by whether any detail was collected; every path that registers
			// no device adds one.
			if (resultDetails.Count <= 0)
			{
				return new NewDaAPIResult(success: true, NewDaAPIResultDetails.OperationOk);
			}
			return new NewDaAPIResult(success: false, resultDetails);
		}

		/// <summary>
		/// First tries an exact model lookup, then scans all drivers for the model name. A name
		/// match is accepted only when exactly one driver matches.
		/// </summary>
		private Driver LoadDriver(DeviceCoordinates coordinates, INewDaModelIdentification identification)
		{
			if (coordinates == null || identification == null)
			{
				return null;
			}
			if (coordinates == DeviceCoordinates.SystemDeviceCoordinates)
			{
				return null;
			}
			if (identification.MaskId == ModelID.VirtualDeviceMaskId)
			{
				return null;
			}
			ModelID modelIdentification = new ModelID(identification);
			if (ParentDAMDriverKeeper.TryGetDriverByModel(new ModelID((INewDaModelIdentification)modelIdentification), out var driver))
			{
				return driver;
			}
			// Zero or several matches return null, which lets RegisterDevice fall back to a
			// universal driver.
			List<Driver> list = ParentDAMDriverKeeper.DriversList.Where((Driver d) => DriverHasInstrumentName(d, identification.ModelName)).ToList();
			if (list.Count == 1)
			{
				return list[0];
			}
			return null;
		}

		/// <summary>
		/// The device is unregistered while its resources and commands are added and then
		/// registered again, all with acquisition paused. Resources that cannot be resolved only
		/// add a detail and leave success true. Ignored resources or commands make the result fail.
		/// </summary>
		public INewDaDemandDeviceDataAcquisitionResult DemandDeviceDataAcquisition(DeviceCoordinates deviceCoordinates, INewDaDemandDeviceAutoAcquisition demand)
		{
			HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
			bool state = true;
			DeviceNewWay device = GetDevice(deviceCoordinates, resultDetails, out var ni);
			if (device == null)
			{
				state = false;
			}
			else
			{
				bool isAcquiring = ni.IsAcquiring;
				if (isAcquiring)
				{
					ni.StopAutoAcquisition();
				}
				ni.UnregisterDeviceNewWay(device);
				var resourceIds = new List<ResourceId>(demand.Resources.Count);
				resourceIds.AddRange(demand.Resources);
				device.AddResourcesToAutoAcquisitions(resourceIds, out var errorDuringResolution, out var ignoredResources);
				// Receives the resource count as it stands after the requested resources were
				// added.
				device.AddVirtualResourcesToAutoAcquisitions(device.Resources.Count);
				var commandIds = new List<ResourceId>(demand.Commands.Count);
				commandIds.AddRange(demand.Commands);
				device.AddCommands(commandIds, out var ignoredCommands);
				ni.RegisterDeviceNewWay(device);
				if (isAcquiring)
				{
					ni.StartAutoAcquisition();
				}
				if (errorDuringResolution)
				{
					resultDetails.Add(NewDaAPIResultDetails.RegistrationAutoAcquisitionsSomeNotResolved);
				}
				if (ignoredResources || ignoredCommands)
				{
					resultDetails.Add(NewDaAPIResultDetails.RegistrationAutoAcquisitionsSomeNotDeclared);
					state = false;
				}
			}
			return new NewDaAPIResult(state, resultDetails);
		}

		/// <summary>
		/// Returns false only when the device cannot be resolved. Otherwise it unregisters the
		/// device with acquisition paused and returns true. The collected details are not returned.
		/// </summary>
		public bool RemoveDevice(DeviceCoordinates deviceCoordinates)
		{
			HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
			bool flag = false;
			NetworkInterface ni;
			DeviceNewWay device = GetDevice(deviceCoordinates, resultDetails, out ni);
			if (device == null)
			{
				flag = true;
			}
			else
			{
				bool isAcquiring = ni.IsAcquiring;
				if (isAcquiring)
				{
					ni.StopAutoAcquisition();
				}
				ni.UnregisterDeviceNewWay(device);
				if (isAcquiring)
				{
					ni.StartAutoAcquisition();
				}
			}
			return !flag;
		}

		/// <summary>
		/// Always returns true; the outcome is carried in info. The checks run in a fixed order, so
		/// a device that has no link and is also mismatched reports NoLink. While a problem is
		/// being evaluated before first access, the status is left null.
		/// </summary>
		public bool GetDeviceIdentificationStatus(DeviceCoordinates deviceCoordinates, out DeviceIdentificationInfo info)
		{
			HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
			DeviceNewWay device = GetDevice(deviceCoordinates, resultDetails, out var _);
			DeviceIdentificationStatus? status;
			if (device == null)
			{
				status = DeviceIdentificationStatus.None;
			}
			else if (device.IsThereAProblemBeingEvaluated && !device.IsThereFirstAccess)
			{
				status = null;
			}
			else if (!device.WasThereCommunication)
			{
				status = DeviceIdentificationStatus.Idle;
			}
			else if (device.IsThereNoLink)
			{
				status = DeviceIdentificationStatus.NoLink;
			}
			else if (device.IsMismatched)
			{
				status = DeviceIdentificationStatus.Mismatch;
			}
			else if (device.IsPartiallyMismatched)
			{
				status = DeviceIdentificationStatus.PartialMatch;
			}
			else
			{
				status = DeviceIdentificationStatus.Match;
			}
			// With no device, the detected codes are null and PossibleCommunicationProblems is
			// false.
			info = new DeviceIdentificationInfo
			{
				Status = status,
				DetectedFamilyCode = device?.LastDetectedFamilyCode?.AsUInt32,
				DetectedModelCode = device?.LastDetectedModelCode?.AsUInt32,
				DetectedFirmwareVersion = device?.LastDetectedRevisionCode?.AsUInt32,
				PossibleCommunicationProblems = (device?.IsThereAProblemBeingEvaluated ?? false)
			};
			return true;
		}

		/// <summary>
		/// Returns the token only after a ClientInvestigationRequest carrying it has been queued as
		/// an instant request. Returns null when the device or its driver is missing.
		/// </summary>
		public ResourceIdentificationToken StartActualResourceIdentification(DeviceCoordinates deviceCoordinates)
		{
			HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
			NetworkInterface ni = null;
			ResourceIdentificationToken resourceIdentificationToken = new ResourceIdentificationToken();
			DeviceNewWay device = null;
			Driver driver = null;
			device = GetDevice(deviceCoordinates, resultDetails, out ni);
			if (device != null)
			{
				driver = device.Driver;
			}
			if (device != null && driver != null && ni != null)
			{
				// The auto acquisition body is loaded before the request is built, so the request
				// can use the driver's resource definitions.
				if (!driver.IsAutoAcquisitionBodyLoaded)
				{
					driver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
				}
				ClientInvestigationRequest request = new ClientInvestigationRequest(device, resourceIdentificationToken);
				ni.AddInstantRequest(request);
				return resourceIdentificationToken;
			}
			return null;
		}

		/// <summary>
		/// Returns null when the device cannot be resolved or is not a new-scheme device.
		/// </summary>
		public IDaNetworkCommand GetCommand(DeviceCoordinates deviceCoordinates, ResourceId commandId)
		{
			HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
			DeviceNewWay device = GetDevice(deviceCoordinates, resultDetails, out var _);
			if (device != null)
			{
				return device.GetCommand(commandId);
			}
			return null;
		}

		/// <summary>
		/// The reading level, writing level and opId are passed unchanged to the device; the method
		/// returns null when no device is found.
		/// </summary>
		public IParameterOperationHandler GetParameterOperationHandler(DeviceCoordinates deviceCoordinates, int parametersReadingLevel, int parametersWritingLevel, int opId)
		{
			HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
			DeviceNewWay device = GetDevice(deviceCoordinates, resultDetails, out var _);
			if (device != null)
			{
				return device.GetParameterOperationHandler(parametersReadingLevel, parametersWritingLevel, opId);
			}
			return null;
		}

		/// <summary>
		/// Public form that discards the resolved interface, which only the conversion path needs.
		/// </summary>
		public bool GetLegacyDeviceTemplateInfo(DeviceCoordinates deviceCoordinates, out INewDaDriverToLeanDeviceTemplateInfo iNewTemplateInfo)
		{
			return GetLegacyDeviceTemplateInfo(deviceCoordinates, out iNewTemplateInfo, out var _);
		}

		/// <summary>
		/// Looks in the legacy device dictionary, not the new one, using the device address as key.
		/// Returns true only when a template could be extracted.
		/// </summary>
		private bool GetLegacyDeviceTemplateInfo(DeviceCoordinates deviceCoordinates, out INewDaDriverToLeanDeviceTemplateInfo iNewTemplateInfo, out NetworkInterface ni)
		{
			bool result = false;
			HashSet<NewDaAPIResultDetails> resultDetails = new HashSet<NewDaAPIResultDetails>();
			ni = GetNetworkInterface(deviceCoordinates, resultDetails);
			iNewTemplateInfo = null;
			if (ni == null)
			{
				result = false;
			}
			else
			{
				uint key = (uint)deviceCoordinates.DeviceId.Address;
				if (!ni.RegisteredDevicesOldWay.ContainsKey(key))
				{
					resultDetails.Add(NewDaAPIResultDetails.RegistrationDeviceNotExistent);
					result = false;
				}
				else
				{
					DeviceOldWay legacyDevice = ni.RegisteredDevicesOldWay[key] as DeviceOldWay;
					iNewTemplateInfo = LeanTemplateInfoExtractor.GetAdHocTemplateFromLegacyDevice(legacyDevice, ni);
					result = iNewTemplateInfo != null;
				}
			}
			return result;
		}

		/// <summary>
		/// The legacy device is removed and registered again under the new scheme at the same
		/// coordinates. True means the device ended up registered in the new scheme; the result of
		/// DemandDeviceDataAcquisition is not checked.
		/// </summary>
		public bool ConvertLegacyDeviceToNewParadigm(DeviceCoordinates deviceCoordinates, out INewDaDriverToLeanDeviceTemplateInfo iNewTemplateInfo)
		{
			bool result = false;
			if (GetLegacyDeviceTemplateInfo(deviceCoordinates, out iNewTemplateInfo, out var ni))
			{
				// Acquisition is paused across the whole conversion. When RegisterDevice and
				// DemandDeviceDataAcquisition then read IsAcquiring, they see false, so they do
				// not restart acquisition between steps.
				bool isAcquiring = ni.IsAcquiring;
				if (isAcquiring)
				{
					ni.StopAutoAcquisition();
				}
				List<uint> tobeRemoved = new List<uint>
				{
					(uint)deviceCoordinates.DeviceId.Address
				};
				ni.UnregisterDevices(tobeRemoved);
				// The model used to look up the driver is rebuilt from the template's mask and
				// poly ids.
				ModelID model = new ModelID(iNewTemplateInfo.MaskId, iNewTemplateInfo.PolyId);
				RegisterDevice(deviceCoordinates, model, new LeanCommunicationArgsProxy(iNewTemplateInfo), everConnected: true);
				DemandDeviceDataAcquisition(deviceCoordinates, new LeanDemandResourcesArgsProxy(iNewTemplateInfo));
				if (isAcquiring)
				{
					ni.StartAutoAcquisition();
				}
				// Success means the address is now present among the new-scheme registrations.
				result = ni.RegisteredDevicesNewWay.ContainsKey((uint)deviceCoordinates.DeviceId.Address);
			}
			return result;
		}

		/// <summary>
		/// Lists each online model whose driver the keeper can resolve, with collision and no-model
		/// flags both false.
		/// </summary>
		public List<INewDaModelToDriverStatus> GetSupportedDriverList()
		{
			List<INewDaModelToDriverStatus> list = new List<INewDaModelToDriverStatus>();
			foreach (ModelID onlineModel in ParentDAMDriverKeeper.GetOnlineModels())
			{
				Driver driver;
				if (ParentDAMDriverKeeper.TryGetDriverByModel(onlineModel, out driver))
				{
					ModelToDriverStatus status = new ModelToDriverStatus(driver.RunTimeFilename, onlineModel, withCollision: false, withoutModel: false);
					list.Add(status);
				}
			}
			return list;
		}

		/// <summary>
		/// A model with several colliding drivers produces one entry per driver, each flagged as a
		/// collision.
		/// </summary>
		public List<INewDaModelToDriverStatus> GetCollidingDriverList()
		{
			List<INewDaModelToDriverStatus> list = new List<INewDaModelToDriverStatus>();
			foreach (ModelID onlineModel in ParentDAMDriverKeeper.GetOnlineModels())
			{
				foreach (Driver onlineCollisionsByModel in ParentDAMDriverKeeper.GetOnlineCollisionsByModel(onlineModel))
				{
					ModelToDriverStatus item = new ModelToDriverStatus(onlineCollisionsByModel.RunTimeFilename, onlineModel, withCollision: true, withoutModel: false);
					list.Add(item);
				}
			}
			return list;
		}

		/// <summary>
		/// Drivers with no model are listed with a null model and the withoutModel flag set.
		/// </summary>
		public List<INewDaModelToDriverStatus> GetAbandonedDriverList()
		{
			List<INewDaModelToDriverStatus> list = new List<INewDaModelToDriverStatus>();
			foreach (Driver onlineDriversWithoutModel in ParentDAMDriverKeeper.GetOnlineDriversWithoutModel())
			{
				ModelToDriverStatus item = new ModelToDriverStatus(onlineDriversWithoutModel.RunTimeFilename, null, withCollision: false, withoutModel: true);
				list.Add(item);
			}
			return list;
		}

		/// <summary>
		/// Loads the parameters body if needed. Returns an empty list when the model has no driver.
		/// </summary>
		public List<ResourceId> GetParameterIDs(INewDaModelIdentification supportedModelId)
		{
			List<ResourceId> list = new List<ResourceId>();
			Driver driverFromModelID = GetDriverFromModelID(supportedModelId);
			if (driverFromModelID != null)
			{
				if (!driverFromModelID.IsParametersBodyLoaded)
				{
					driverFromModelID.LoadBinaryDriverParts(DriverParts.ParametersBody);
				}
				foreach (ParameterSpecification value in driverFromModelID.Parameters.Values)
				{
					list.Add(value.ResourceId.ResourceId);
				}
			}
			return list;
		}

		/// <summary>
		/// Lists the resource ids of the auto acquisition body, loading that body first; the list
		/// is empty when no driver is found.
		/// </summary>
		public List<ResourceId> GetClientIDs(INewDaModelIdentification iSupportedModelId)
		{
			List<ResourceId> list = new List<ResourceId>();
			Driver driverFromModelID = GetDriverFromModelID(iSupportedModelId);
			if (driverFromModelID != null)
			{
				if (!driverFromModelID.IsAutoAcquisitionBodyLoaded)
				{
					driverFromModelID.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
				}
				foreach (ResourceSpecification value in driverFromModelID.AutoAcquisitionBody.Resources.Values)
				{
					list.Add(value.ResourceId.ResourceId);
				}
			}
			return list;
		}

		/// <summary>
		/// Lists net command ids from the same auto acquisition body that GetClientIDs reads.
		/// </summary>
		public List<ResourceId> GetCommandIDs(INewDaModelIdentification iSupportedModelId)
		{
			List<ResourceId> list = new List<ResourceId>();
			Driver driverFromModelID = GetDriverFromModelID(iSupportedModelId);
			if (driverFromModelID != null)
			{
				if (!driverFromModelID.IsAutoAcquisitionBodyLoaded)
				{
					driverFromModelID.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
				}
				foreach (NetCommandSpecification value in driverFromModelID.AutoAcquisitionBody.NetCommands.Values)
				{
					list.Add(value.ResourceId.ResourceId);
				}
			}
			return list;
		}

		/// <summary>
		/// Exact model lookup only; unlike LoadDriver, it has no instrument name fallback.
		/// </summary>
		private Driver GetDriverFromModelID(INewDaModelIdentification iModelId)
		{
			if (!ParentDAMDriverKeeper.TryGetDriverByModel(new ModelID(iModelId), out var driver))
			{
				return null;
			}
			return driver;
		}

		/// <summary>
		/// Null coordinates or null interface coordinates add OperationIdNotSpecified. An id that
		/// is not in the module's dictionary adds OperationIdNotExistent. In both cases the method
		/// returns null.
		/// </summary>
		private NetworkInterface GetNetworkInterface(DeviceCoordinates deviceCoordinates, HashSet<NewDaAPIResultDetails> errors)
		{
			NetworkInterface result = null;
			if (deviceCoordinates == null || deviceCoordinates.InterfaceCoordinates == null)
			{
				errors.Add(NewDaAPIResultDetails.OperationIdNotSpecified);
			}
			else
			{
				uint key = (uint)deviceCoordinates.InterfaceCoordinates.Id;
				if (!ParentDAM.NetworkInterfaces.ContainsKey(key))
				{
					errors.Add(NewDaAPIResultDetails.OperationIdNotExistent);
				}
				else
				{
					result = ParentDAM.NetworkInterfaces[key];
				}
			}
			return result;
		}

		/// <summary>
		/// A missing address adds RegistrationDeviceNotExistent. An address registered under the
		/// new scheme whose entry is not a DeviceNewWay adds
		/// RegistrationDeviceOldModeNotCompatible. In both cases the result is null.
		/// </summary>
		private DeviceNewWay GetDevice(DeviceCoordinates deviceCoordinates, HashSet<NewDaAPIResultDetails> resultDetails, out NetworkInterface ni)
		{
			DeviceNewWay result = null;
			ni = GetNetworkInterface(deviceCoordinates, resultDetails);
			if (ni == null)
			{
				result = null;
			}
			else
			{
				uint key = (uint)deviceCoordinates.DeviceId.Address;
				if (!ni.RegisteredDevicesNewWay.ContainsKey(key))
				{
					resultDetails.Add(NewDaAPIResultDetails.RegistrationDeviceNotExistent);
					result = null;
				}
				else
				{
					result = (ni.RegisteredDevicesNewWay[key] as DeviceNewWay);
					if (result == null)
					{
						resultDetails.Add(NewDaAPIResultDetails.RegistrationDeviceOldModeNotCompatible);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns false when the driver, its anagraphics or its lookup is null. Otherwise returns
		/// true if any record's InstrumentName equals the given name under C# string equality,
		/// which is ordinal and case-sensitive.
		/// </summary>
		internal static bool DriverHasInstrumentName(Driver d, string instrumentName)
		{
			return (d?.Anagraphics?.AnagraphicLookup) != null && d.Anagraphics.AnagraphicLookup.Any((KeyValuePair<IdentityCode, AnagraphicRecord> x) => x.Value.InstrumentName == instrumentName);
		}
	}
}
