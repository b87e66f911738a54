using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// An encapsulation of compute semantics for the Lean methods AddDevice and ForecastAddDevice.
    /// This encapsulation is needed because supervised operation has side effects that requires coordination.
    /// </summary>
    internal sealed class AddDevicesSession
    {
        /// <summary>
        /// This list is used to remove
        /// those devices from the forecast.
        /// Note that they will stay in the 'Equipment'
        /// runtime.
        /// </summary>
        private readonly List<LeanDevice> _erroneousDevices = new List<LeanDevice>();

        /// <summary>
        /// Constructs a new forecast session.
        /// </summary>
        /// <param name="oldDam">An instance of the current Dam.</param>
        /// <param name="leanRuntime">An instance of the LeanRuntime.</param>
        public AddDevicesSession(IDataAcquisitionModule oldDam, LeanRuntime leanRuntime, LeanFileSystemAssetManager assetManager)
        {
            OldDam = oldDam;
            Runtime = leanRuntime;
            AssetManager = assetManager;
        }

        public LeanFileSystemAssetManager AssetManager { get; set; }

        /// <summary>
        /// Performs a bunch of action on a request.
        /// </summary>
        /// <param name="devices">A collection of devices.</param>
        /// <returns>The computed result.</returns>
        public LeanAddDevicesResult Compute(List<LeanDevice> devices)
        {
            // Forecast has to run first because it sets Result; every later step reads
            // Result.AddedDevices or Result.ReplacedDevices and fails on a null Result if Runtime
            // was null.
            Forecast(devices);

            // Replacements run before additions and without keeping metadata, since a plain device
            // list carries no replacement options.
            ManageDeviceReplacement(maintainMetadata: false);

            ManageDeviceAddition();

            // Cleaning comes last so that devices flagged as erroneous by either step are removed
            // from both result lists.
            CleanResults();

            return Result;
        }

        /// <summary>
        /// Performs a bunch of action on a request.
        /// </summary>
        /// <param name="arguments">A CreateAndAddDevicesArguments instance.</param>
        /// <returns>The computed result.</returns>
        public LeanAddDevicesResult Compute(CreateAndAddDevicesArguments arguments)
        {
            Forecast(arguments);

            // The caller's MaintainMetadataOnReplacement flag is passed here, so the old device's
            // metadata is copied onto the new one before it is registered.
            ManageDeviceReplacement(arguments.MaintainMetadataOnReplacement);

            ManageDeviceAddition();

            CleanResults();

            return Result;
        }

        /// <summary>
        /// Gets the result of the request.
        /// </summary>
        public LeanAddDevicesResult Result { get; private set; }

        /// <summary>
        /// Gets the current DAM.
        /// </summary>
        private IDataAcquisitionModule OldDam { get; }

        /// <summary>
        /// Gets the runtime.
        /// </summary>
        private LeanRuntime Runtime { get; }

        /// <summary>
        /// Adds an error while processing the structure results.
        /// </summary>
        /// <param name="device">The device that caused the error.</param>
        /// <param name="compactError">The error description.</param>
        private void AddError(LeanDevice device, string compactError, IEnumerable<string> nonBlockingErrors = null, IEnumerable<string> blockingErrors = null)
        {
            // The device is recorded before the problem is added so that CleanResults drops it
            // from the added and replaced lists, while it stays in the Equipment runtime.
            _erroneousDevices.Add(device);
            Result.AddProblem(device.Coordinates, compactError, nonBlockingErrors, blockingErrors);
        }

        /// <summary>
        /// Removes the erroneous devices from the results.
        /// </summary>
        private void CleanResults()
        {
            if (Result == null)
            {
                return;
            }

            // Matching goes by List.Contains, which uses the device's equality, so a device equal
            // to an erroneous one is removed as well.
            Result.AddedDevices.RemoveAll(d => _erroneousDevices.Contains(d));
            Result.ReplacedDevices.RemoveAll(d => _erroneousDevices.Contains(d));
        }

        /// <summary>
        /// Performs a forecast on the forecast request.
        /// </summary>
        /// <param name="devices">A collection of devices.</param>
        private void Forecast(List<LeanDevice> devices)
        {
            // With no runtime, Result stays null; Compute then fails at the next step, and
            // CleanResults alone returns early on a null Result.
            if (Runtime == null)
            {
                return;
            }
            
            Result = Runtime.Equipment.ForecastAddDevices(devices);
        }

        /// <summary>
        /// Performs a forecast on the forecast request.
        /// </summary>
        /// <param name="arguments">A forecast request.</param>
        private void Forecast(CreateAndAddDevicesArguments arguments)
        {
            if (Runtime == null)
            {
                return;
            }

            Result = Runtime.Equipment.ForecastAddDevices(arguments);
        }

        /// <summary>
        /// Manages added devices from a result
        /// and writes new devices to the DAM or the Field.
        /// </summary>
        private void ManageDeviceAddition()
        {
            // Each added device goes through RegisterInDam, which first removes whatever sits at
            // the same coordinates.
            Runtime.PerformActionOnDevices(Result.AddedDevices, d => RegisterInDam(d));
        }

        /// <summary>
        /// Manages replaced devices from a result
        /// and rewrites new devices to the DAM or the Field.
        /// </summary>
        private void ManageDeviceReplacement(bool maintainMetadata)
        {
            // Each replaced device goes through TryReplaceDevice, which validates the interface
            // and puts the old device back if registration fails.
            Runtime.PerformActionOnDevices(Result.ReplacedDevices, d => TryReplaceDevice(d, maintainMetadata));
        }

        /// <summary>
        /// Registers a device to the DAM.
        /// </summary>
        private bool RegisterInDam(LeanDevice leanDevice)
        {
            // Remove device
            Runtime.Field.RemoveDevice(leanDevice.Coordinates);

            // Register
            var result = Runtime.Field.RegisterDevice(leanDevice.Coordinates, leanDevice.Template.Model, leanDevice.Template.Communication, false);
            // Resources are registered only after the field accepted the device, so a failed
            // registration leaves no resources behind.
            if (result.Success)
            {
                Runtime.RegisterResources(leanDevice);
                return true;
            }

            // Something bad happened
            var registerDetails = result.Details.ToList();
            // Only the first detail code sets the summary message; all detail codes still go into
            // the blocking errors below.
            var detailMessage = "unknown";
            if (registerDetails.Count > 0 && registerDetails[0] == NewDaAPIResultDetails.IncompatibleProtocol)
            {
                detailMessage = "incompatible protocol";
            }

            if (registerDetails.Count > 0 && registerDetails[0] == NewDaAPIResultDetails.DeviceAlreadyInUse)
            {
                detailMessage = "there is already a device registered at that address";
            }

            if (registerDetails.Count > 0 && registerDetails[0] == NewDaAPIResultDetails.DriverNotFoundForThisModel)
            {
                // A missing driver also raises IsDriverMissing on the whole result, not just on
                // this device's problem entry.
                Result.IsDriverMissing = true;
                detailMessage = "no driver found for the requested model";
            }

            // Error in the result
            _erroneousDevices.Add(leanDevice);
            // This records the error directly instead of calling AddError because it also passes
            // the detail list as blocking errors.
            Result.AddProblem(leanDevice.Coordinates, $"Couldn't register device at '{leanDevice.Coordinates}': {detailMessage}.", null, registerDetails.Select(p => $"Dam registration for '{leanDevice.Coordinates}': {p}"));

            // Trace as error
            Tracer.Trace(LeanSupervisor.TraceError, $"Couldn't register {leanDevice}, because: {Dalvato.Go.Common.Helpers.StringHelper.Listing(result.Details, " ")}.");
            // Returning false lets TryReplaceDevice decide to restore the previous device.
            return false;
        }

        /// <summary>
        /// Replaces the device in the dam to add a new one.
        /// </summary>
        private void TryReplaceDevice(LeanDevice leanDevice, bool maintainMetadata)
        {
            var coordinates = leanDevice.Coordinates;

            // Check if the interface exists
            if (!OldDam.GetNetworkInterfaces().TryGetValue((uint)coordinates.InterfaceCoordinates.Id, out IDaNetworkInterface existingInterface))
            {
                // The id is cast to uint to match the key type of the network interface map; with
                // no matching interface nothing is removed from the field.
                AddError(leanDevice, $"Dam replacement of device at '{coordinates}' cannot be done because no interface with id '{coordinates.InterfaceCoordinates}' is defined.");
                return;
            }

            // Check if interface protocol is compatible with device
            if (!Business.DataAcquisition.DataAcquisitionConversion.IsCompatible(existingInterface, leanDevice.Template.Communication.Protocol))
            {
                AddError(leanDevice, $"Dam replacement of device at '{coordinates}' cannot be done because the interface protocol ({existingInterface.InterfaceSettings.NetworkProtocol}) is not compatible with the new device's one ({leanDevice.Template.Communication.Protocol}).");
                return;
            }

            // Get the current device in Dam
            // Make a copy of its metadata, clone model Info, etc.
            var previousDevice = Runtime.Equipment[coordinates]?.DeepClone();
            // A null here means the equipment runtime has no device at these coordinates, which is
            // reported as an application error.
            if (previousDevice == null)
            {
                AddError(leanDevice, $"Replacement of device at '{coordinates}' cannot be done because of an application error.");
                return;
            }

            // Remove existing device
            // In case it fails, we will allow re-registering a new device
            if (!Runtime.Field.RemoveDevice(coordinates))
            {
                // A failed removal is reported as non-blocking; registration is still tried, and
                // RegisterInDam removes the device again anyway.
                Result.NonBlockingProblems.Add($"Dam removal of device at '{coordinates}' failed. Try adding new device anyway.");
            }

            // Keep existing metadata if needed
            if (maintainMetadata)
            {
                // Metadata is copied before registration so the new device is registered and its
                // resources are created with the preserved data; the model itself is not copied.
                leanDevice.UpdateMetadataFrom(previousDevice.Template, LeanDeviceChanges.AllButModel, AssetManager);
            }

            // Register new device
            if (RegisterInDam(leanDevice))
            {
                return;
            }

            // Restore old device, in case of failing
            var restorationRes = Runtime.Field.RegisterDevice(previousDevice.Coordinates, previousDevice.Template.Model, previousDevice.Template.Communication, false);
            var restorationMessage = restorationRes.Success ? "The previous one has been maintained." : "The previous one couldn't be restored.";

            // The new device is always marked erroneous here, whether or not the restoration
            // worked; only the message differs.
            AddError(leanDevice, $"Dam removal of device at '{coordinates}' failed. The new device couldn't be added. {restorationMessage}");
        }
    }
}
