using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// DataAcquisition entry point: manages connected devices and read/write commands.
	/// </summary>
	public interface INewDataAcquisition
		: INewDaDriverAnthology
		, INewDaParadigmChanger
	{
		/// <summary>
		/// Registers a device.
		/// To be called by Lean.
		///
		/// NB: This function only initialize the communication between Lean and the DataAcquisition.
		///     To get the identification of a device you have to use <see cref="DemandDeviceDataAcquisition" />.
		///     Likewise, to get values about the device you also have to use <see cref="DemandDeviceDataAcquisition" />.
		/// </summary>
		/// <param name="deviceCoordinates">Coordinates of the device</param>
		/// <param name="modelIdentification">Model identification informations (mask ID, poly ID and model name)</param>
		/// <param name="communicationInformation">Information about the protocol used to communication the to device (Modbus or EasyPlus), the protocol should be retrieved by the hardware</param>
		/// <param name="everConnected">True if and only if this device is recognized as existent and connected (test already made); false by default</param>
		INewDaRegisterDeviceResult RegisterDevice(DeviceCoordinates deviceCoordinates, INewDaModelIdentification modelIdentification, INewDaCommunicationInformation communicationInformation, bool everConnected);

		/// <summary>
		/// Removes a device.
		/// To be called by Lean.
		/// </summary>
		/// <param name="deviceCoordinates">Coordinates of the device</param>
		/// <returns>True if and only if the operation was successfully performed, see Debug for any issue</returns>
		bool RemoveDevice(DeviceCoordinates deviceCoordinates);

		/// <summary>
		/// Demands to update the value of some resources of a device.
		/// To be called by Lean.
		/// </summary>
		///
		/// <param name="deviceCoordinates">Coordinates of the device</param>
		/// <param name="demand">Demand to acquire additional automatic resources</param>
		/// <returns>new auto-acquisitions obtained following this demand</returns>
		INewDaDemandDeviceDataAcquisitionResult DemandDeviceDataAcquisition(DeviceCoordinates deviceCoordinates, INewDaDemandDeviceAutoAcquisition demand);

		/// <summary>
		/// Gets a device identification status (status of the driver management AND values from the device related resource IDs configured by the driver).
		/// Can be seen as the counterpart of the function <see cref="DemandDeviceDataAcquisition" /> for the supported and different resource IDs in the previous function.
		/// To be called by Lean.
		/// </summary>
		/// <param name="deviceCoordinates">Coordinates of the device</param>
		/// <param name="info">Identification Information</param>
		/// <returns>True if and only if operation has been correctly performed (otherwise, see Debug for any issue)</returns>
		bool GetDeviceIdentificationStatus(DeviceCoordinates deviceCoordinates, out DeviceIdentificationInfo info);

		/// <summary>
		/// Asks for a final device identification
		/// (i.e.: replaces the provisional identification computed just by <see cref="RegisterDevice" /> with a stronger identification analysis, does absolutely nothing if no provisional configuration have been set).
		/// Used when Lean does not get a correct device identification from the device.
		/// The token acquired by a call to this function is to be used in the next call (one only call) of the function <see cref="DemandDeviceDataAcquisition" />.
		/// When the resulting (identification, not value!) acquisition data will be triggered by a further call to <see cref="DemandDeviceDataAcquisition" />,
		/// Lean will be warned by the function <see cref="INewDaRegisterDeviceResult.ResourceIdentificationCompleted" />.
		/// </summary>
		/// <param name="deviceCoordinates">Coordinates of the device</param>
		/// <returns>token to use for the resource identification.</returns>
		ResourceIdentificationToken StartActualResourceIdentification(DeviceCoordinates deviceCoordinates);

		/// <summary>
		/// Gets an object used to designate and access a command of a device.
		/// The returned object have to be used to trigger a read or a write command, see the output value interface: <see cref="IDaNetworkCommand" />.
		/// </summary>
		/// <param name="deviceCoordinates">Coordinates of the device</param>
		/// <param name="commandId">Command ID</param>
		/// <returns>The communication object</returns>
		IDaNetworkCommand GetCommand(DeviceCoordinates deviceCoordinates, ResourceId commandId);

		/// <summary>
		/// Gets an object used to designate a group of actions to request for write and read resources of a device.
		/// To be called only after requesting a Read or Write on a resource.
		/// To be called only by Lean.
		/// </summary>
		/// <param name="deviceCoordinates">Coordinates of the device</param>
		/// <param name="parametersReadingLevel">level to read asked resources values</param>
		/// <param name="parametersWritingLevel">level to write asked resources values</param>
		/// <param name="opId">OpID given by lean</param>
		/// <returns>The communication object</returns>
		IParameterOperationHandler GetParameterOperationHandler(DeviceCoordinates deviceCoordinates, int parametersReadingLevel, int parametersWritingLevel, int opId);
	}
}
