/*
 * Serves the REST endpoints under api/lean/equipment that read and edit Lean devices: their
 * headers, templates, documents, images, point order and resources, plus adding, removing, moving
 * and maintenance of many devices at once. Most actions follow one path. They check the business
 * function, unescape the route's device id and resolve it with FindDevice. They then validate the
 * request body and change state through the TheSupervisor.Instance.Lean singleton. Last, they mark
 * the device's EditingState with the caller and trace a user-activity entry. The private utilities
 * at the end build the response DTOs, reorder points, move devices, apply uploaded template
 * packages and translate asset-manager results into localized messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Business.UserActivityLogging.Descriptors;
using Dalvato.Go.Business.Lean.AutoDiscovery;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers.Lean;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using static Dalvato.Go.Backend.Api.Controllers.Lean.LeanPointQueryParamsHelper;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
	[RoutePrefix("api/lean/equipment")]
	public class LeanEquipmentController : LeanBaseController
	{
		/// <summary>
		/// Applies an alarm DTO to one resource descriptor of the device's template. An unparsable
		/// resourceId, a null body or a resource the template lacks each end the request before
		/// anything changes. A missing resource returns not-found.
		/// </summary>
		[HttpPut]
		[Route("{deviceId}/alarms/{resourceId}")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		public HttpResponseMessage DeviceAlarmsUpdate(string deviceId, string resourceId, LeanRequest<LeanAlarmExtendedDto> request)
		{
			// Editing actions pass NetworkDiscovery to this check, while read actions pass
			// nothing. When the check denies, the response it built is returned as is.
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			// Route segments arrive escaped, so they are decoded before the device lookup.
			deviceId = UnEscape(deviceId);

			// FindDevice signals failure by returning null and filling errorResponse, which is why
			// the response is returned with the null-forgiving operator.
			var device = FindDevice(deviceId, out var errorResponse);
			if (device == null)
				return errorResponse!;

			resourceId = UnEscape(resourceId);
			var resourceIdentifier = ResourceId.TryParse(resourceId);
			if (resourceIdentifier == null)
				return FailureInvalidParameter("resourceId");

			var data = request?.Data;
			if (data == null)
				return FailureInvalidData();

			var descriptor = device.Template[resourceIdentifier];
			if (descriptor == null)
				return NotFoundMessage(Failures.ERROR_RESOURCE_NOT_FOUND, Translate(I18N.Api.DeviceDoesNotContainRequestedAlarmIdentifier));

			var mapper = new LeanResourceMapper();

			// Acquired is read before the mapper writes the DTO, so a flip caused by this update
			// can be detected afterwards. Virtual alarms are resynchronized only when it actually
			// flipped.
			var initialAcquiredState = descriptor.Acquired;
			mapper.UpdateLeanPoint(descriptor, data);
			var acquiredStateHasChanged = descriptor.Acquired != initialAcquiredState;

			// Dependent virtual resources are redefined on every update, whether or not the
			// acquired state changed.
			device.DefineDependentVirtualResources(descriptor.Id);
			if (acquiredStateHasChanged)
				device.SynchronizeVirtualAlarmsAcquiredState(descriptor);

			// The edit is attributed to the caller before the activity entry is traced.
			device.EditingState.EditedBy(BusinessUserId);
			UserActivityEquipmentModified(device);

			return Success();
		}

		/// <summary>
		/// Replaces the model of one device with a template taken from the template library by its
		/// Guid. On success it returns the refreshed device header.
		/// </summary>
		[HttpPut]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[AlgorithmStatusOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		[Route("{deviceId}/change-template")]
		public HttpResponseMessage DeviceChangeTemplate(string deviceId, LeanRequest<string> request)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var device = FindDevice(deviceId, out var errorResponse);
			if (device == null)
				return errorResponse!;

			// Devices on the algorithms or system interface are refused before the body is even
			// read.
			if (device.Coordinates.InterfaceCoordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates ||
					device.Coordinates.InterfaceCoordinates == InterfaceCoordinates.SystemInterfaceCoordinates)
				return Failure(Failures.ERROR_DEVICE_MODEL_CANNOT_BE_CHANGED, Translate(I18N.Api.ThisDeviceModelCannotBeChanged));

			var templateId = request?.Data;
			// The body is the template id as a string. A null or non-Guid value is invalid data
			// rather than a missing template.
			if (templateId == null || !Guid.TryParse(templateId, out var templateIdParsed))
				return FailureInvalidData();

			var template = TheSupervisor.Instance.Lean.TemplateLibrary.GetACopyOf(templateIdParsed);
			if (template == null)
				return Failure(Failures.ERROR_TEMPLATE_NOT_FOUND, Translate(I18N.Api.RequestedTemplateDoesNotExist), templateId);

			// Any exception from the model change becomes an error response. The edit state and
			// activity trace are written only after the change succeeded.
			try
			{
				TheSupervisor.Instance.Lean.ChangeDeviceModel(device, template);
				device.EditingState.EditedBy(BusinessUserId);
				UserActivityEquipmentModified(device);
				return Success(GetLeanDeviceHeaderDto(device));
			}
			catch (Exception ex)
			{
				return ErrorOnException(ex);
			}
		}

		/// <summary>
		/// Deletes the device's attached document. A null file path is what this action passes to
		/// the asset manager to request deletion. The asset manager keys files by the template's
		/// Guid, not by device coordinates.
		/// </summary>
		[HttpDelete]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[AlgorithmStatusOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		[Route("{deviceId}/file")]
		public HttpResponseMessage DeviceDocumentFileRemove(string deviceId)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var device = FindDevice(deviceId, out var errorResponse);
			if (device == null)
				return errorResponse!;

			try
			{
				var result = TheSupervisor.Instance.Lean.AssetManager.PutDocument(device.Template.Id.ToString(), null);

				// A file in use is reported as a locked-resource error. Any other non-Ok result
				// becomes a deletion failure carrying the translated reason and the raw result.
				if (result == LeanFileSystemAssetManager.UploadFileResult.FileIsInUse)
					return Error(Failures.ERROR_RESOURCE_LOCKED, Translate(result), result);

				if (result != LeanFileSystemAssetManager.UploadFileResult.Ok)
					return Failure(Failures.ERROR_ERROR_WHILE_DELETING_THE_FILE, Translate(result), result);

				UserActivityEquipmentModified(device);

				return Success();
			}
			catch (HttpResponseException ex)
			{
				return ErrorOnException(ex);
			}
		}

		/// <summary>
		/// Receives a multipart upload into the temporary upload folder, stores it as the device's
		/// document and returns the document URL.
		/// </summary>
		[HttpPost]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[AlgorithmStatusOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		[Route("{deviceId}/file")]
		public async System.Threading.Tasks.Task<HttpResponseMessage> DeviceDocumentFileUpload(string deviceId)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var theDevice = FindDevice(deviceId, out var errorResponse);
			if (theDevice == null)
				return errorResponse!;

			try
			{
				// The temporary folder is not erased first, so other uploads already there stay in
				// place.
				var helper = new WebApiUploadHelper
				{
					EraseFolderBeforeUpload = false,
					DestinationFolderFullPath = Paths.UploadTemporaryFolder,
				};

				var file = await helper.GetUploadedFile(Request);
				var filePath = file?.FilePath;
				// The failure code is chosen before storing. A missing file path means the upload
				// itself failed. A present one means any later non-Ok result happened while
				// saving. It is used only if the result is not Ok.
				var badRequest = filePath == null
												? Failures.ERROR_ERROR_WHILE_UPLOADING_THE_FILE
												: Failures.ERROR_ERROR_WHILE_SAVING_THE_FILE;

				// The asset manager is called even when filePath is null, so its own result, not
				// this action, decides the outcome of an empty upload.
				var result = TheSupervisor.Instance.Lean.AssetManager.PutDocument(theDevice.Template.Id.ToString(), filePath);

				if (result == LeanFileSystemAssetManager.UploadFileResult.FileIsInUse)
					return Error(Failures.ERROR_RESOURCE_LOCKED, Translate(result), result);

				// The URL is computed before the Ok check, but it is returned only on success.
				var url = TheSupervisor.Instance.Lean.AssetManager.GetDeviceDocumentUrl(theDevice.Template.Id.ToString());

				if (result != LeanFileSystemAssetManager.UploadFileResult.Ok)
					return Failure(badRequest, Translate(result), result);

				UserActivityEquipmentModified(theDevice);

				return Success(url);
			}
			catch (HttpResponseException ex)
			{
				return ErrorOnException(ex);
			}
		}

		/// <summary>
		/// Returns the header DTO of a single device. The base check is called without a business
		/// function.
		/// </summary>
		[HttpGet]
		[Route("{deviceId}")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission]
		public HttpResponseMessage DeviceGet(string deviceId)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var device = FindDevice(deviceId, out var errorResponse);
			if (device != null)
				return Success(GetLeanDeviceHeaderDto(device));

			return errorResponse!;
		}

		/// <summary>
		/// Zips the device's template package and returns it as a download. The whole file is read
		/// into memory first.
		/// </summary>
		[HttpGet]
		[Route("{deviceId}/template")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission]
		public HttpResponseMessage DeviceGetTemplate(string deviceId)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var device = FindDevice(deviceId, out var errorResponse);
			if (device == null)
				return errorResponse!;

			var packageFilePath = TheSupervisor.Instance.Lean.AssetManager.ZipTemplatePackage(device.Template);
			// A null path from the asset manager means the archive could not be built.
			if (packageFilePath == null)
				return ErrorUnexpected("Fail to create the ZIP file");

			var buffer = File.ReadAllBytes(packageFilePath);
			// The download name is the template's computed name, an underscore, the local time
			// from DateTimeHelper.ToLexicographic, and ".zip".
			var fileName = device.Template.ComputedName + "_" + DateTimeHelper.ToLexicographic(DateTime.Now) + ".zip";
			return FileResponse(buffer, FILE_RESPONSE_CONTENT_TYPE_APPLICATION_ZIP, fileName);
		}

		/// <summary>
		/// Deletes the device's image by passing a null path to PutImage, keyed by the template
		/// Guid. Result handling matches the document removal.
		/// </summary>
		[HttpDelete]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[AlgorithmStatusOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		[Route("{deviceId}/image")]
		public HttpResponseMessage DeviceImageRemove(string deviceId)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var device = FindDevice(deviceId, out var errorResponse);
			if (device == null)
				return errorResponse!;

			try
			{
				var result = TheSupervisor.Instance.Lean.AssetManager.PutImage(device.Template.Id.ToString(), null);

				if (result == LeanFileSystemAssetManager.UploadFileResult.FileIsInUse)
					return Error(Failures.ERROR_RESOURCE_LOCKED, Translate(result), result);

				if (result != LeanFileSystemAssetManager.UploadFileResult.Ok)
					return Failure(Failures.ERROR_ERROR_WHILE_DELETING_THE_FILE, Translate(result), result);

				UserActivityEquipmentModified(device);

				return Success();
			}
			catch (HttpResponseException ex)
			{
				return ErrorOnException(ex);
			}
		}

		/// <summary>
		/// Stores an uploaded image for the device and returns its URL. It follows the same steps
		/// and failure codes as the document upload, but uses the image methods of the asset
		/// manager.
		/// </summary>
		[HttpPost]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[AlgorithmStatusOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		[Route("{deviceId}/image")]
		public async System.Threading.Tasks.Task<HttpResponseMessage> DeviceImageUpload(string deviceId)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var theDevice = FindDevice(deviceId, out var errorResponse);
			if (theDevice == null)
				return errorResponse!;

			try
			{
				var helper = new WebApiUploadHelper
				{
					EraseFolderBeforeUpload = false,
					DestinationFolderFullPath = Paths.UploadTemporaryFolder,
				};

				var file = await helper.GetUploadedFile(Request);
				var filePath = file?.FilePath;
				var badRequest = filePath == null
					? Failures.ERROR_ERROR_WHILE_UPLOADING_THE_FILE
					: Failures.ERROR_ERROR_WHILE_SAVING_THE_FILE;

				var result = TheSupervisor.Instance.Lean.AssetManager.PutImage(theDevice.Template.Id.ToString(), filePath);

				if (result == LeanFileSystemAssetManager.UploadFileResult.FileIsInUse)
					return Error(Failures.ERROR_RESOURCE_LOCKED, Translate(result), result);

				var url = theDevice.Template == null ? null
					: TheSupervisor.Instance.Lean.AssetManager.GetDeviceImageUrl(theDevice.Template.Id.ToString());

				if (result != LeanFileSystemAssetManager.UploadFileResult.Ok)
					return Failure(badRequest, Translate(result), result);

				UserActivityEquipmentModified(theDevice);

				return Success(url);
			}
			catch (HttpResponseException ex)
			{
				return ErrorOnException(ex);
			}
		}

		/// <summary>
		/// Reorders some of the device's points to a position given in the body; the work is
		/// delegated to ChangePointOrder.
		/// </summary>
		[HttpPut]
		[Route("{deviceId}/points/order")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		public HttpResponseMessage DevicePointsOrderUpdate(string deviceId, LeanRequest<LeanPointOrderDto> request)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var device = FindDevice(deviceId, out var errorResponse);
			if (device == null)
				return errorResponse!;

			var order = request?.Data;
			if (order == null)
				return FailureInvalidData();

			// The activity entry is traced before the reorder runs, so it is recorded even when
			// ChangePointOrder returns a failure.
			UserActivityEquipmentModified(device);

			return ChangePointOrder(device, order);
		}

		/// <summary>
		/// Applies a resource DTO to one descriptor of the device's template. It uses the same
		/// acquired-state check and virtual-resource steps as the alarm update, and only the
		/// not-found message differs.
		/// </summary>
		[HttpPut]
		[Route("{deviceId}/resources/{resourceId}")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		public HttpResponseMessage DeviceResourceUpdate(string deviceId, string resourceId, LeanRequest<LeanResourceExtendedDto> request)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			deviceId = UnEscape(deviceId);

			var device = FindDevice(deviceId, out var errorResponse);
			if (device == null)
				return errorResponse!;

			resourceId = UnEscape(resourceId);
			var resourceIdentifier = ResourceId.TryParse(resourceId);
			if (resourceIdentifier == null)
				return FailureInvalidParameter("resourceId");

			var data = request?.Data;
			if (data == null)
				return FailureInvalidData();

			var descriptor = device.Template[resourceIdentifier];
			if (descriptor == null)
				return NotFoundMessage(Failures.ERROR_RESOURCE_NOT_FOUND, Translate(I18N.Api.DeviceDoesNotContainRequestedResourceIdentifier));

			var mapper = new LeanResourceMapper();

			var initialAcquiredState = descriptor.Acquired;
			mapper.UpdateLeanPoint(descriptor, data);
			var acquiredStateHasChanged = descriptor.Acquired != initialAcquiredState;

			device.DefineDependentVirtualResources(descriptor.Id);
			if (acquiredStateHasChanged)
				device.SynchronizeVirtualAlarmsAcquiredState(descriptor);

			device.EditingState.EditedBy(BusinessUserId);
			UserActivityEquipmentModified(device);

			return Success();
		}

		/// <summary>
		/// Creates devices from a library template on one interface, one per address in the
		/// requested ranges. It returns which coordinates were added or replaced and which failed
		/// with a message.
		/// </summary>
		[HttpPost]
		[Route("devices/add")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		public HttpResponseMessage DevicesAdd(LeanRequest<LeanDevicesPostDto> request)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			var data = request?.Data;
			if (data == null)
				return FailureInvalidData();

			var coordinates = InterfaceCoordinates.TryParse(data.InterfaceId);
			if (coordinates == null)
				return FailureInvalidParameter("interfaceId");

			// Algorithm and system interfaces cannot receive devices. This returns failure code 3
			// with the parsed coordinates.
			if (coordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates || coordinates == InterfaceCoordinates.SystemInterfaceCoordinates)
				return Failure(3, Translate(I18N.Api.CannotAddDevicesToSystemInterfaces), coordinates);

			// ParseTransmission splits the transmission text into data bits, parity and stop bits.
			// An unparsable value is reported against the transmission parameter.
			if (!ParseTransmission(data.Transmission, out var dataBits, out var parity, out var stopBits))
				return FailureInvalidParameter("transmission");

			var hierarchy = TheSupervisor.Instance.GetCurrentHierarchy();

			// The interface must exist in the current hierarchy, which is also used later to name
			// the network in the activity log.
			if (!hierarchy.InterfaceCoordinates.Contains(coordinates))
				return Failure(Failures.ERROR_PARENT_NOT_FOUND, Translate(I18N.Api.RequestedNetworkInterfaceDoesNotExist), coordinates);

			var template = TheSupervisor.Instance.Lean.TemplateLibrary.GetACopyOf(data.TemplateId);
			if (template == null)
				return Failure(Failures.ERROR_TEMPLATE_NOT_FOUND, Translate(I18N.Api.RequestedTemplateDoesNotExist), data.TemplateId);

			// Only a protocol string equal to Micronet, compared invariantly, selects Micronet.
			// Any other value, including an unrecognized one, selects Modbus.
			var protocol = StringHelper.EqualsInvariant(data.Protocol, "Micronet")
							? DeviceProtocol.Micronet
							: DeviceProtocol.Modbus;

			// These settings override the template's own communication for every created device.
			var overriddenCommunication = new CommunicationInformation
			{
				BaudRate = data.BaudRate,
				DataBits = dataBits,
				Parity = parity,
				Protocol = protocol,
				StopBits = stopBits,
			};

			// The ranges are expanded according to the protocol chosen above.
			var inputLeanDeviceIds = GetAddressRangeSet(data.Ranges, protocol, out var deviceIdCouldNotBeParsed);

			var inputArguments = new CreateAndAddDevicesArguments
			{
				SourceTemplate = template,
				InterfaceCoordinates = coordinates,
				DeviceIds = inputLeanDeviceIds,
				OverriddenCommunication = overriddenCommunication
			};

			var result = TheSupervisor.Instance.Lean.CreateAndAddDevices(inputArguments);
			if (result.IsDriverMissing)
				return Failure(Failures.ERROR_DRIVER_NOT_FOUND, Translate(I18N.Api.DeviceDriverNotFoundForTheGivenTemplate), data.TemplateId);

			// Replaced devices are treated as new here as well, so both lists are marked as edited
			// and saved by the caller.
			foreach (var addedDevice in result.AddedDevices.Union(result.ReplacedDevices))
				addedDevice.EditingState.EditedAndSavedBy(BusinessUserId);

			// The network's display name falls back to the coordinate text when the hierarchy has
			// no named node for it.
			var networkName = hierarchy[coordinates]?.Name ?? coordinates.ToString();

			UserActivityAddOrReplaceEquipment(result, networkName);

			// Added and replaced devices are reported together. Each error entry pairs the
			// coordinates (Item1) with the reason text (Item2).
			var response = new LeanDevicesAddResponseDto
			{
				DevicesAdded = result.AddedDevices.Union(result.ReplacedDevices).Select(d => new LeanDeviceResponseValidAddressDto
				{
					Address = d.Coordinates.DeviceId.Address,
					Coordinates = d.Coordinates.ToString()
				}).ToList(),

				AddressesNotAdded = result.CoordinatesWithErrors.Select(c => new LeanDeviceResponseInvalidAddressDto
				{
					Address = c.Item1.DeviceId.Address,
					Coordinates = c.Item1.ToString(),
					Message = c.Item2
				}).ToList()
			};
			return Success(response);
		}

		/// <summary>
		/// Removes devices by their coordinate strings and reports which were removed and which
		/// were not.
		/// </summary>
		[HttpDelete]
		[Route("devices/delete")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		public HttpResponseMessage DevicesDelete(LeanRequest<LeanDeviceListRequestDto> request)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			var data = request?.Data;
			if (data == null)
				return FailureInvalidData();

			if (data.Coordinates == null)
				return FailureInvalidParameter("coordinates");

			var deviceCoordinates = data.Coordinates.Select(DeviceCoordinates.Parse).ToList();

			// A single unparsable coordinate rejects the whole request before any device is
			// removed.
			if (deviceCoordinates.Any(p => p == null))
				return Failure(Failures.ERROR_DEVICE_COORDINATES_ARE_INVALID, Translate(I18N.Api.SomeDeviceCoordinatesAreNotValid));

			// Removal can partly fail. Failures come back in CoordinatesWithErrors and do not stop
			// the others.
			var result = TheSupervisor.Instance.Lean.RemoveDevices(deviceCoordinates);

			UserActivityRemoveEquipment(result);

			var numberOfFailures = result.CoordinatesWithErrors.Count;
			// A summary message is produced only when at least one removal failed; for example, 2
			// failures give the translated text with 2.
			var message = numberOfFailures > 0 ? Translate(I18N.Api.SomeDeviceCouldNotBeRemoved, numberOfFailures) : null;

			var response = new LeanDevicesDeleteResponseDto
			{
				Message = message,
				DevicesDeleted = result.RemovedDevices.Select(d => new LeanDeviceResponseValidAddressDto
				{
					Address = d.Coordinates.DeviceId.Address,
					Coordinates = d.Coordinates.ToString()
				}).ToList(),

				AddressesNotDeleted = result.CoordinatesWithErrors.Select(c => new LeanDeviceResponseInvalidAddressDto
				{
					Address = c.Item1.DeviceId.Address,
					Coordinates = c.Item1.ToString(),
					Message = c.Item2
				}).ToList()
			};
			return Success(response);
		}

		/// <summary>
		/// Turns maintenance mode on or off for a list of devices. The response body is the
		/// resulting mode.
		/// </summary>
		[HttpPut]
		[Route("devices/maintenance")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_ENTER_IN_MAINTENANCE_MODE)]
		public HttpResponseMessage DevicesPutInMaintenanceMode(LeanRequest<LeanDeviceMaintenanceRequestDto> request)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			var data = request?.Data;
			if (data == null)
				return FailureInvalidData();

			if (data.Coordinates == null)
				return FailureInvalidParameter("coordinates");

			var deviceCoordinates = data.Coordinates.Select(DeviceCoordinates.Parse).ToList();

			if (deviceCoordinates.Any(p => p == null))
				return Failure(Failures.ERROR_DEVICE_COORDINATES_ARE_INVALID, Translate(I18N.Api.SomeDeviceCoordinatesAreNotValid));

			// Maintenance is on only for an expiration later than the current UTC time. A null or
			// past expiration turns it off, and the expiration is still passed through.
			var isInMaintenance = data.Expiration.HasValue && data.Expiration.Value > DateTime.UtcNow;
			var removeAcqReg = TheSupervisor.Instance.Lean.SetMaintenanceMode(deviceCoordinates, isInMaintenance, data.Expiration, BusinessUser);

			return Success(isInMaintenance);
		}

		/// <summary>
		/// Applies an uploaded template package to several devices. The multipart request carries
		/// one non-file part with the JSON request and one file part with the package.
		/// </summary>
		[HttpPost]
		[Route("devices/template")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		public async System.Threading.Tasks.Task<HttpResponseMessage> DevicesTemplatePackageUpdate()
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			var contents = await MultipartContentHelper.ProcessMultipart(Request);
			var partRequest = contents.FirstOrDefault(p => !p.IsFile);
			if (partRequest == null)
				return FailureInvalidParameter("request");

			var data = partRequest.GetValue<LeanRequest<LeanDeviceListRequestDto>>()?.Data;
			if (data == null)
				return FailureInvalidData();

			if (data.Coordinates == null)
				return FailureInvalidParameter("coordinates");

			var coordinatesList = data.Coordinates.Select(DeviceCoordinates.Parse).ToList();
			if(coordinatesList.Any(p => p == null))
				return Failure(Failures.ERROR_DEVICE_COORDINATES_ARE_INVALID, Translate(I18N.Api.SomeDeviceCoordinatesAreNotValid));

			// An empty coordinate list succeeds before the file part is even examined.
			if (coordinatesList.Count == 0)
				return Success();

			var partFile = contents.FirstOrDefault(p => p.IsFile);
			if (partFile == null)
				return FailureInvalidParameter("file");

			if (partFile.IsError)
				return ErrorUnexpected(Translate(I18N.Api.ErrorWhileProcessingTheFile));

			var filePath = partFile.ValueOrFilePath;

			try
			{
				// Stores the package and extracts its template, document and image paths. A
				// non-null return is the error response to send.
				var error = GetUploadedTemplatePackageComponents(filePath, out var template, out var documentPath, out var imagePath);
				if (error != null)
					return error;

				var response = LeanDevicesApplyTemplatePackage(coordinatesList, template, documentPath, imagePath);

				// Not-found is returned only when no listed device exists. If some exist, the
				// response lists the missing ones alongside the updated ones.
				if (response.AddressesNotUpdated.Count == coordinatesList.Count)
					return NotFoundMessage(Failures.ERROR_DEVICE_NOT_FOUND, Translate(I18N.Api.NoDeviceFoundAmongAListOfCoordinates, StringHelper.Listing(coordinatesList)));

				return Success(response);
			}
			catch (HttpResponseException ex)
			{
				return ErrorOnException(ex);
			}
		}

		/// <summary>
		/// Updates a device's header fields and may move the device to another interface or address
		/// taken from the body.
		/// </summary>
		[HttpPut]
		[Route("{deviceId}")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission(ProfileParameters.MANUAL_CONFIG_EDIT)]
		public HttpResponseMessage DeviceUpdateHeader(string deviceId, LeanRequest<LeanDeviceHeaderDto> request)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse, BusinessFunctions.NetworkDiscovery))
				return deniedResponse;

			// Unlike the other editors, the body is checked before the device lookup.
			var data = request?.Data;
			if (data == null)
				return FailureInvalidData();

			deviceId = UnEscape(deviceId);

			var device = FindDevice(deviceId, out var errorResponse);
			if (device == null)
				return errorResponse!;

			var interfaceCoordinates = InterfaceCoordinates.TryParse(data.InterfaceId);
			if (interfaceCoordinates == null)
				return FailureInvalidParameter("interfaceId");

			// A link URL is validated only when one is given, so a null URL clears the link
			// without validation.
			if (data.Link?.Url != null && !new LeanDeviceLinkManager().ValidateLink(data.Link.Url))
				return FailureInvalidParameter("link.url");

			var deviceIdParsed = new DeviceId(data.Address);
			var destinationCoordinates = new DeviceCoordinates(interfaceCoordinates, deviceIdParsed);

			// MoveDevice does nothing when the coordinates are unchanged. Otherwise it creates the
			// device at the destination and removes the original.
			var moveDeviceResult = MoveDevice(device, destinationCoordinates);

			if (!moveDeviceResult.Success)
			{
				var message = Translate(I18N.Api.DeviceCouldNotBeMovedFromSourceToDestinationWithReasons, device.Coordinates, destinationCoordinates, StringHelper.Listing(moveDeviceResult.BlockingProblems));
				return Failure(4, message);
			}

			// After a move the original object is gone from the equipment, so the header writes
			// below must target the device found at the destination.
			device = moveDeviceResult.DeviceAfterMove;

			// Every field is overwritten from the body, so a field omitted by the client is
			// cleared rather than kept.
			device.Template.Alias = data.Alias;
			device.Template.ApplianceSerialNumber = data.ApplianceSerialNumber;
			device.Template.ApplianceModel = data.ApplianceModel;
			device.Template.ChartTimeInterval = data.ChartTimeInterval;
			device.Template.FileLabel = data.File?.Label;
			device.Template.LinkLabel = data.Link?.Label;
			device.Template.LinkUrl = data.Link?.Url;
			device.Template.ModbusTcpAddress = data.ModbusTcpAddress;
			device.Template.ModbusTcpName = data.ModbusTcpName;
			device.Template.QrCode = data.QrCode;
			device.Template.SetCustomTags(data.Tags);
			device.EditingState.EditedBy(BusinessUserId);
			UserActivityEquipmentModified(device);

			return Success();
		}

		/// <summary>
		/// Lists every device in the runtime equipment as a minimal DTO.
		/// </summary>
		[HttpGet]
		[Route("")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission]
		public HttpResponseMessage EquipmentGetMinimal()
		{
			if (IsBusinessFunctionDenied(out var deniedResponse))
				return deniedResponse;

			var result = GetLeanEquipmentDevicesMinimalDto();
			return Success(result);
		}

		/// <summary>
		/// Returns the points of the selected devices, filtered by flags and kind, grouped in one
		/// container per device.
		/// </summary>
		[HttpGet]
		[Route("points")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission]
		public HttpResponseMessage PointsGet(string deviceIds, string kind = "", string flags = "", string extended = "0")
		{
			if (IsBusinessFunctionDenied(out var deniedResponse))
				return deniedResponse;

			// The helpers turn the query strings into predicates over resources. A null predicate
			// means the string could not be understood.
			var flagsPredicate = ComputeFlags(flags);
			if (flagsPredicate == null)
				return FailureInvalidParameter("flags");

			var kindPredicate = ComputeResourceType(kind);
			if (kindPredicate == null)
				return FailureInvalidParameter("kind");

			// Only "0" or "false", after trimming and lower-casing, disable extended output. For
			// example, " False " gives false, while "yes", "1" and a null value all give true.
			extended = extended?.Trim().ToLowerInvariant();
			var isExtended = extended != "0" && extended != "false";

			var devices = new List<LeanDevice>();

			// With no device ids, every device in the runtime equipment is used.
			if (string.IsNullOrEmpty(deviceIds))
			{
				devices.AddRange(TheSupervisor.Instance.Lean.Runtime.Equipment.GetDevices());
			}
			else
			{
				var coordinates = GetCoordinates(deviceIds).ToList();
				foreach (var c in coordinates)
				{
					var uc = UnEscape(c);
					var device = FindDevice(uc, out var errorResponse);
					// A bad-request result means malformed coordinates and aborts the whole
					// request. A null status means the device was found. Any other error skips
					// that coordinate.
					switch (errorResponse?.StatusCode)
					{
						case HttpStatusCode.BadRequest:
							return Failure(3, Translate(I18N.Api.RequestParameterHasANonValidDeviceCoordinates, uc, nameof(deviceIds)));
						case null:
							devices.Add(device);
							break;
						default:
							continue;
					}
				}

				// Not-found is returned only when none of the listed coordinates resolved to a
				// device.
				if (devices.Count == 0)
					return NotFoundMessage(Failures.ERROR_DEVICE_NOT_FOUND, Translate(I18N.Api.NoDeviceFoundAmongAListOfCoordinates, StringHelper.Listing(coordinates)));
			}

			var containers = new List<LeanDeviceContainerDto>();
			var mapper = new LeanResourceMapper();

			foreach (var device in devices)
			{
				// Reading can normalize the stored order. When that changes something, the device
				// is marked as edited by the caller.
				if (device.Template.NormalizeOrder())
					device.EditingState.EditedBy(BusinessUserId);

				var points = device.Template.GetResources()
					.Where(r => flagsPredicate(r) && kindPredicate(r))
					.Select(r => mapper.Map(r, device.Coordinates, isExtended, Culture));

				var container = new LeanDeviceContainerDto
				{
					Coordinates = device.Coordinates.ToString(),
					Points = points.ToArray()
				};

				containers.Add(container);
			}

			return Success(containers);
		}

		/// <summary>
		/// Returns the custom tags of resources, either across all equipment when no ids are given
		/// or across the listed devices only. Device ids are resolved with the same rules as in
		/// PointsGet.
		/// </summary>
		[HttpGet]
		[Route("points/groups")]
		[BusinessFunction(BusinessFunctionConstants.NO_BUSINESS_FUNCTION)]
		[Culture]
		[SupervisorStatusOutputFilter]
		[GenericSettingsOutputFilter]
		[UserPermission]
		public HttpResponseMessage PointsGetGroups(string deviceIds)
		{
			if (IsBusinessFunctionDenied(out var deniedResponse))
				return deniedResponse;

			Wallet<string> retainedTags;

			var devices = new List<LeanDevice>();

			if (string.IsNullOrEmpty(deviceIds))
			{
				retainedTags = TheSupervisor.Instance.Lean.Runtime.Equipment.GetAllResourceCustomTags();
			}
			else
			{
				var coordinates = GetCoordinates(deviceIds).ToList();
				foreach (var c in coordinates)
				{
					var uc = UnEscape(c);
					var device = FindDevice(uc, out var errorResponse);
					switch (errorResponse?.StatusCode)
					{
						case HttpStatusCode.BadRequest:
							return Failure(3, Translate(I18N.Api.RequestParameterHasANonValidDeviceCoordinates, uc, nameof(deviceIds)));
						case null:
							devices.Add(device);
							break;
						default:
							continue;
					}
				}

				if (devices.Count == 0)
					return NotFoundMessage(Failures.ERROR_DEVICE_NOT_FOUND, Translate(I18N.Api.NoDeviceFoundAmongAListOfCoordinates, StringHelper.Listing(coordinates)));

				retainedTags = TheSupervisor.Instance.Lean.Runtime.Equipment.GetAllResourceCustomTagsOfDevices(devices);
			}

			return Success(retainedTags.ToArray());
		}

		#region Utilities

		/// <summary>
		/// Maps a tri-state flag to text: null stays null, true gives "active" and false gives
		/// "inactive".
		/// </summary>
		private static string? BooleanValue(bool? b)
		{
			if (!b.HasValue)
				return null;

			return b.Value ? "active" : "inactive";
		}

		/// <summary>
		/// Builds the appliance-state DTO from runtime info. The alarm's internal state goes
		/// through the resource mapper, and each on/off component goes through BooleanValue.
		/// </summary>
		private static LeanDeviceApplianceStateDto GetDeviceApplianceState(ApplianceState state)
		{
			var deviceState = new LeanDeviceApplianceStateDto
			{
				Alarm = LeanResourceMapper.Map(state.Alarm.AsInternalState),
				Compressor = BooleanValue(state.Compressor),
				Defrost = BooleanValue(state.Defrost),
				Door = BooleanValue(state.Door),
				Fan = BooleanValue(state.Fan),
			};

			return deviceState;
		}

		/// <summary>
		/// Moves the listed resources, in the listed order, so they occupy a block starting at
		/// Position. It gives them fractional order indexes between whole ones and then
		/// renormalizes the template.
		/// </summary>
		private HttpResponseMessage ChangePointOrder(LeanDevice device, LeanPointOrderDto order)
		{
			if (device == null)
				return FailureInvalidData();

			if (order?.ResourceIds == null)
				return FailureInvalidParameter("ids");

			// An empty list changes nothing and succeeds without normalizing the template.
			if (order.ResourceIds.Count == 0)
				return Success();

			// The count of identifiers sets the decimal step used to slot the moved points between
			// whole order indexes. floor(log10(count)) + 1 is the digit count, so 1 to 9 identifiers
			// give 0.1 and 10 to 99 give 0.01. The step is 10^-orderLength; 25 identifiers give
			// orderLength 2 and a step of 0.01.
			var orderLength = (Math.Floor(Math.Log10(order.ResourceIds.Count)) + 1).NoLessThan(1);
			// orderLength exceeds 7 only from 10,000,000 identifiers upward, which is refused
			// before any index is touched.
			if (orderLength > 7)
				return Failure(Failures.ERROR_TOO_MANY_RESOURCE_IDENTIFIERS, Translate(I18N.Api.TooManyResourceIdentifiers));

			var separator = Convert.ToDecimal(Math.Pow(10, -orderLength));

			// Normalizing first makes the index comparisons below work on the template's
			// normalized order.
			device.Template.NormalizeOrder();

			var orderOffset = order.Position.Between(0, device.Template.GetResources().Count);
			var orderOffsetDelta = 0;
			var ordered = new List<LeanResourceDescriptor>();

			var parsingErrors = new List<string>();
			var nonExistingResources = new List<string>();
			foreach (var r in order.ResourceIds)
			{
				var decodedResourceId = UnEscape(r);
				var resourceId = ResourceId.TryParse(decodedResourceId);
				if (resourceId == null)
				{
					parsingErrors.Add("'" + r + "'");
					continue;
				}

				var theResource = device.Template.GetResources().FirstOrDefault(descriptor => descriptor.Id == resourceId);
				if (theResource == null)
				{
					nonExistingResources.Add("'" + r + "'");
					continue;
				}

				ordered.Add(theResource);
				// Counts the moved points that currently sit before the target, which shifts the
				// offset by that many. For example, with Position 3 and two moved points, one at
				// index 1, the offset becomes 4, and the points get 3.1 and 3.2 before
				// renormalizing.
				if (theResource.OrderIndex < orderOffset)
					orderOffsetDelta++;
			}

			var numberOfParsingErrors = parsingErrors.Count;
			var numberOfNonExisting = nonExistingResources.Count;
			// Every identifier is checked before any index is written, so one bad or unknown
			// identifier fails with code 10 and no moved point gets a new index.
			if (numberOfParsingErrors > 0 || numberOfNonExisting > 0)
			{
				var partA = numberOfParsingErrors > 0
					? Translate(I18N.Api.TheseResourceIdentifiersAreNotValid, StringHelper.Listing(parsingErrors)) + "."
					: "";

				var partB = numberOfNonExisting > 0
					? Translate(I18N.Api.DeviceAtCoordinatesDoesNotContainSpecificResourceIdentifiers, device.Coordinates, StringHelper.Listing(nonExistingResources)) + "."
					: "";

				// Joining with a space and trimming avoids a stray space when only one of the two
				// parts is present.
				var message = (partA + " " + partB).Trim();

				return Failure(10, message);
			}

			orderOffset = orderOffset + orderOffsetDelta;
			var orderIndex = (decimal)(orderOffset - 1) + separator;
			foreach (var descriptor in ordered)
			{
				descriptor.OrderIndex = orderIndex;
				orderIndex += separator;
			}

			// Renormalizing turns the fractional indexes back into the template's normal sequence.
			device.Template.NormalizeOrder();
			device.EditingState.EditedBy(BusinessUserId);

			return Success();
		}

		/// <summary>
		/// Builds the detected-model label. For example, model "M", mask 12, no poly, firmware 3
		/// and not offline give "M [12/??? v.3]". With no model name the firmware is dropped,
		/// giving "12/???". A missing mask gives "???" whatever the poly. Offline appends the
		/// translated driver note in brackets.
		/// </summary>
		private string? ComputeDetectionInfo(string? modelName, int? mask, int? poly, int? fwVersion, bool showAsOffline)
		{
			var missingDriverSuffix = showAsOffline
				? " [" + Translate(I18N.Api.DriverOfflineOrMissing) + "]"
				: "";

			var polyPart = poly.HasValue ? poly.Value.ToString() : "???";
			var coreMaskPolyInfo = mask.HasValue ? $"{mask.Value}/{polyPart}" : "???";
			var firmwarePart = fwVersion.HasValue ? " v." + fwVersion.Value : "";
			var initialPart = modelName == null ? coreMaskPolyInfo : modelName + " [" + coreMaskPolyInfo + firmwarePart + "]";

			return initialPart + missingDriverSuffix;
		}

		/// <summary>
		/// Extends the minimal device DTO with the template's header fields and the runtime
		/// maintenance expiration. The file URL comes from the asset manager for the template's
		/// Guid.
		/// </summary>
		private LeanDeviceHeaderDto GetLeanDeviceHeaderDto(LeanDevice d)
		{
			var ri = TheSupervisor.Instance.Lean.Runtime.Register[d.Coordinates];

			var result = new LeanDeviceHeaderDto();

			SetLeanDeviceMinimalDtoProperties(result, d, ri);
			result.Address = d.Coordinates.DeviceId.Address;
			result.ApplianceModel = d.Template.ApplianceModel;
			result.ApplianceSerialNumber = d.Template.ApplianceSerialNumber;
			result.ChartTimeInterval = d.Template.ChartTimeInterval;
			result.Link = new LeanLinkLabelPairDto { Label = d.Template.LinkLabel, Url = d.Template.LinkUrl };
			result.File = new LeanLinkLabelPairDto { Label = d.Template.FileLabel, Url = TheSupervisor.Instance.Lean.AssetManager.GetDeviceDocumentUrl(d.Template.Id.ToString()) };
			result.ModbusTcpAddress = d.Template.ModbusTcpAddress;
			result.ModbusTcpName = d.Template.ModbusTcpName;
			result.MaintenanceModeExpiration = ri.MaintenanceModeExpiration;
			result.OriginalTemplateId = d.OriginalTemplateId;
			result.QrCode = d.Template.QrCode;

			return result;
		}

		/// <summary>
		/// Fills only the shared minimal properties, using the device's runtime info looked up by
		/// its coordinates.
		/// </summary>
		private LeanDeviceMinimalDto GetLeanDeviceMinimalDto(LeanDevice d)
		{
			var ri = TheSupervisor.Instance.Lean.Runtime.Register[d.Coordinates];

			var result = new LeanDeviceMinimalDto();

			SetLeanDeviceMinimalDtoProperties(result, d, ri);

			return result;
		}

		private List<LeanDeviceMinimalDto> GetLeanEquipmentDevicesMinimalDto()
		{
			var result = TheSupervisor.Instance.Lean.Runtime.Equipment
				.GetDevices()
				.Select(GetLeanDeviceMinimalDto)
				.ToList();

			return result;
		}

		/// <summary>
		/// Appends a marker for the auto-discovery stage to the template's model name. In the
		/// Transforming stage the identified temporary name is added. A stage not listed throws.
		/// </summary>
		private string GetModelNameWithAutoDiscoveryInfo(LeanDevice d)
		{
			var modelName = d.Template?.Model?.ModelName;

			return d.AutoDiscoveryInfo.Stage switch
			{
				AutoDiscoveryStage.None => modelName,
				AutoDiscoveryStage.Newborn => modelName + " ⚪",
				AutoDiscoveryStage.Ongoing => modelName + " 🔴",
				AutoDiscoveryStage.Transforming => modelName + " ✅: " + d.AutoDiscoveryInfo.IdentifiedTemporaryName,
				AutoDiscoveryStage.Completed => modelName,
				_ => throw new ArgumentOutOfRangeException()
			};
		}

		/// <summary>
		/// Stores the package through the asset manager, which fills the out values. A locked file
		/// gives an error, any other non-Ok result gives a saving failure, and null means success.
		/// </summary>
		private HttpResponseMessage? GetUploadedTemplatePackageComponents(string filePath, out LeanDeviceTemplate? template, out string? documentPath, out string? imagePath)
		{
			var result = TheSupervisor.Instance.Lean.AssetManager.PutTemplatePackage(filePath, out template, out documentPath, out imagePath);

			if (result == LeanFileSystemAssetManager.UploadFileResult.FileIsInUse)
				return Error(Failures.ERROR_RESOURCE_LOCKED, Translate(result), result);

			if (result != LeanFileSystemAssetManager.UploadFileResult.Ok)
				return Failure(Failures.ERROR_ERROR_WHILE_SAVING_THE_FILE, Translate(result), result);

			return null;
		}

		/// <summary>
		/// Gives each found device its own deep clone of the package template under a new Guid.
		/// Because documents and images are keyed by template id, the files are then stored under
		/// each clone's id. Missing coordinates are collected and reported rather than stopping the
		/// loop.
		/// </summary>
		private LeanDevicesApplyTemplateResponseDto LeanDevicesApplyTemplatePackage(List<DeviceCoordinates> coordinatesList, LeanDeviceTemplate baseTemplate, string? documentPath, string? imagePath)
		{
			var updated = new List<LeanDevice>();
			var notFound = new List<DeviceCoordinates>();

			foreach (var dc in coordinatesList)
			{
				var device = TheSupervisor.Instance.Lean.Runtime.Equipment[dc];
				if (device == null)
				{
					notFound.Add(dc);
					continue;
				}

				updated.Add(device);

				var template = baseTemplate.DeepClone();
				template.Id = Guid.NewGuid();

				TheSupervisor.Instance.Lean.ChangeDeviceTemplate(device, template);
				device.EditingState.EditedBy(BusinessUserId);
				UserActivityEquipmentModified(device);

				if (documentPath != null)
					TheSupervisor.Instance.Lean.AssetManager.PutDocument(template.Id.ToString(), documentPath);

				if (imagePath != null)
					TheSupervisor.Instance.Lean.AssetManager.PutImage(template.Id.ToString(), imagePath);
			}

			var message = notFound.Count > 0 ? $"{notFound.Count} device(s) couldn't be updated." : null;

			var response = new LeanDevicesApplyTemplateResponseDto
			{
				Message = message,

				DevicesUpdated = updated.Select(d => new LeanDeviceResponseValidAddressDto
				{
					Address = d.Coordinates.DeviceId.Address,
					Coordinates = d.Coordinates.ToString()
				}).ToList(),

				AddressesNotUpdated = notFound.Select(c => new LeanDeviceResponseInvalidAddressDto
				{
					Address = c.DeviceId.Address,
					Coordinates = c.ToString(),
					Message = $"no devices found at these coordinates {c}"
				}).ToList()
			};
			return response;
		}

		/// <summary>
		/// Re-creates the device at the destination before removing it from its source, so a failed
		/// creation leaves the original untouched. Blocking and non-blocking problems are copied
		/// into the result.
		/// </summary>
		private LeanMoveDeviceResult MoveDevice(LeanDevice device, DeviceCoordinates toCoordinates)
		{
			var result = new LeanMoveDeviceResult();

			// Unchanged coordinates succeed immediately with the same device object.
			if (device.Coordinates == toCoordinates)
			{
				result.DeviceAfterMove = device;
				return result;
			}

			var deviceAtDestinationCoordinates = TheSupervisor.Instance.Lean.Runtime.Equipment[toCoordinates];
			if (deviceAtDestinationCoordinates != null)
			{
				result.BlockingProblems.Add($"A device at coordinates {toCoordinates} already exists.");
				return result;
			}

			var inputArguments = new CreateAndAddDevicesArguments
			{
				SourceTemplate = device.Template,
				InterfaceCoordinates = toCoordinates.InterfaceCoordinates,
				DeviceIds = DeviceId.GetRange(toCoordinates.DeviceId, toCoordinates.DeviceId, device.Template.Communication.Protocol.ToNetwork()),
				OverriddenCommunication = device.Template.Communication
			};

			var creationResult = TheSupervisor.Instance.Lean.CreateAndAddDevices(inputArguments);
			if (!creationResult.Success)
			{
				result.BlockingProblems.AddRange(creationResult.BlockingProblems);
				result.NonBlockingProblems.AddRange(creationResult.NonBlockingProblems);
				return result;
			}

			TheSupervisor.Instance.Lean.RemoveDevices(device.Coordinates.Singleton());

			// The device at the destination is fetched again because the moved device is a new
			// object.
			result.DeviceAfterMove = TheSupervisor.Instance.Lean.Runtime.Equipment[toCoordinates];
			return result;
		}

		/// <summary>
		/// Fills the fields shared by minimal and header DTOs. The model name is resolved from the
		/// last detected mask and poly. The device is shown as offline when that model is unknown
		/// or its driver is missing.
		/// </summary>
		private void SetLeanDeviceMinimalDtoProperties(LeanDeviceMinimalDto result, LeanDevice d, LeanDeviceRuntimeInfo ri)
		{
			var modelPoly = ri.LastDetectedPoly;
			var modelMask = ri.LastDetectedMask;
			var fwVersion = ri.LastDetectedFirmwareVersion;

			var dc = TheSupervisor.Instance.Lean.DataAcquisitionContainer;
			var (modelName, isUnknownModel) = dc.GetModelName(modelMask == null ? null : (uint)modelMask, modelPoly == null ? null : (uint)modelPoly);
			var showAsOffline = isUnknownModel || ri.MissingDriver;

			result.Address = d.Coordinates.DeviceId.Address;
			result.Alias = d.Template?.Alias;
			result.ApplianceState = GetDeviceApplianceState(ri.ApplianceState);
			result.Coordinates = d.Coordinates.ToString();
			result.DetectedInfo = ComputeDetectionInfo(modelName, modelMask, modelPoly, fwVersion, showAsOffline);
			result.DetectedMask = modelMask;
			result.DetectedPoly = modelPoly;
			result.DeviceIdentificationStatus = ri.MissingDriver ? DeviceIdentificationStatus.DriverNotFound.Map() : ri.IdentificationStatus.Map();
			result.DeviceCommunicationProblems = ri.PossibleCommunicationProblems;
			result.ImageUrl = d.Template == null ? null : TheSupervisor.Instance.Lean.AssetManager.GetDeviceImageUrl(d.Template.Id.ToString());
			result.InterfaceId = d.Coordinates.InterfaceCoordinates.Id.ToString();
			result.Maintenance = ri.IsInMaintenanceMode;
			result.Mask = d.Template?.Model?.MaskId;
			result.ModelName = GetModelNameWithAutoDiscoveryInfo(d);
			result.Poly = d.Template?.Model?.PolyId;
			// With no template or communication, the protocol defaults to Micronet. With no
			// template or tags, the tags default to an empty array.
			result.Protocol = d.Template?.Communication?.Protocol.ToString() ?? DeviceProtocol.Micronet.ToString();
			result.Tags = d.Template?.CustomTags?.ToArray() ?? Array.Empty<string>();
		}

		/// <summary>
		/// Turns an asset-manager result into a message in the request culture. Extension and size
		/// cases embed the allowed extensions or the size limit from the asset manager, and an
		/// unlisted result throws.
		/// </summary>
		private string Translate(LeanFileSystemAssetManager.UploadFileResult result)
		{
			var ci = Culture;

			switch (result)
			{
				case LeanFileSystemAssetManager.UploadFileResult.Ok:
					return DictionaryConstants.OK[ci];

				case LeanFileSystemAssetManager.UploadFileResult.UnexpectedError:
					return DictionaryConstants.UNEXPECTED[ci];

				case LeanFileSystemAssetManager.UploadFileResult.NoFileSelected:
					return DictionaryConstants.SELECT_A_FILE[ci];

				case LeanFileSystemAssetManager.UploadFileResult.InvalidPackageExtension:
					return string.Format(TranslationEntry.Invariant("Extension not supported. Supported file types: {0}")[ci],
						StringHelper.Listing(TheSupervisor.Instance.Lean.AssetManager.TemplatePackageExtensions));

				case LeanFileSystemAssetManager.UploadFileResult.PackageFileTooLarge:
					return string.Format(TranslationEntry.Invariant("Template package file is too large: maximum allowed size: {0}.")[ci], Translation.Bytes(ci, TheSupervisor.Instance.Lean.AssetManager.MaximumTemplatePackageFileSize, bytesPrecision: 2));

				case LeanFileSystemAssetManager.UploadFileResult.InvalidPackageFile:
					return TranslationEntry.Invariant("Template package file is not valid.")[ci];

				case LeanFileSystemAssetManager.UploadFileResult.InvalidTemplateFile:
					return TranslationEntry.Invariant("Template file is not valid.")[ci];

				case LeanFileSystemAssetManager.UploadFileResult.InvalidImageExtension:
					return string.Format(TranslationEntry.Invariant("Extension not supported. Supported file types: {0}")[ci], StringHelper.Listing(TheSupervisor.Instance.Lean.AssetManager.ImageExtensions));

				case LeanFileSystemAssetManager.UploadFileResult.ImageFileTooLarge:
					return string.Format(TranslationEntry.Invariant("Image file is too large: maximum allowed size: {0}.")[ci], Translation.Bytes(ci, TheSupervisor.Instance.Lean.AssetManager.MaximumImageFileSize, bytesPrecision: 2));

				case LeanFileSystemAssetManager.UploadFileResult.InvalidDocumentExtension:
					return string.Format(TranslationEntry.Invariant("Extension not supported. Supported file types: {0}")[ci], StringHelper.Listing(TheSupervisor.Instance.Lean.AssetManager.DocumentExtensions));

				case LeanFileSystemAssetManager.UploadFileResult.DocumentFileTooLarge:
					return string.Format(TranslationEntry.Invariant("Document file is too large: maximum allowed size: {0}.")[ci], Translation.Bytes(ci, TheSupervisor.Instance.Lean.AssetManager.MaximumDocumentFileSize, bytesPrecision: 2));

				case LeanFileSystemAssetManager.UploadFileResult.FileIsInUse:
					return TranslationEntry.Invariant("The given resource is currently in use; please retry later.")[ci];

				default:
					throw new ArgumentOutOfRangeException(nameof(result), result, null);
			}
		}

		/// <summary>
		/// Replaced devices are traced as a removal and then again as an addition. Each group is
		/// sorted by coordinates, so a replaced device appears in both loops.
		/// </summary>
		private void UserActivityAddOrReplaceEquipment(LeanAddDevicesResult result, string networkName)
		{
			var removedDevices = result.ReplacedDevices.OrderBy(d => d.Coordinates);
			var addedDevices = result.AddedDevices.Union(result.ReplacedDevices).OrderBy(d => d.Coordinates);

			foreach (var device in removedDevices)
			{
				var desc = new UserActivityRemoveEquipment(device.Template.ComputedName, device.Coordinates.DeviceId, networkName);
				var ua = UserAction.Instance;
				ua.Trace(BusinessUser, desc);
			}
			foreach (var device in addedDevices)
			{
				var desc = new UserActivityAddEquipment(device.Template.ComputedName, device.Coordinates.DeviceId, networkName);
				var ua = UserAction.Instance;
				ua.Trace(BusinessUser, desc);
			}
		}

		/// <summary>
		/// Traces one edit entry. The network name comes from the equipment's interface node,
		/// falling back to the coordinate text.
		/// </summary>
		private void UserActivityEquipmentModified(LeanDevice device)
		{
			var hierarchy = TheSupervisor.Instance.Lean.Runtime.Equipment;
			var networkName = hierarchy[device.Coordinates.InterfaceCoordinates]?.Name ?? device.Coordinates.InterfaceCoordinates.ToString();

			var desc = new UserActivityEditEquipment(device.Template.ComputedName, device.Coordinates.DeviceId, networkName);
			var ua = UserAction.Instance;
			ua.Trace(BusinessUser, desc);
		}

		/// <summary>
		/// Traces one removal entry per removed device in coordinate order. Each entry is named
		/// after the device's interface as in the edit trace.
		/// </summary>
		private void UserActivityRemoveEquipment(LeanRemoveDevicesResult result)
		{
			var ordered = result.RemovedDevices.OrderBy(d => d.Coordinates);

			foreach (var device in ordered)
			{
				var hierarchy = TheSupervisor.Instance.Lean.Runtime.Equipment;
				var networkName = hierarchy[device.Coordinates.InterfaceCoordinates]?.Name ?? device.Coordinates.InterfaceCoordinates.ToString();

				var desc = new UserActivityRemoveEquipment(device.Template.ComputedName, device.Coordinates.DeviceId, networkName);
				var ua = UserAction.Instance;
				ua.Trace(BusinessUser, desc);
			}
		}

		#endregion
	}
}
