namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Defines more details on the result of an operation in the DataAcquisition API (new paradigm).
	/// </summary>
	public enum NewDaAPIResultDetails
	{
		/// <summary>
		/// Operation succeed in every way.
		/// </summary>
		Ok,

		/// <summary>
		/// Null argument was given to the API function.
		/// </summary>
		NullArgumentNotAllowed,

		/// <summary>
		/// The specified network interface does not exists.
		/// </summary>
		NetworkInterfaceDoesNotExists,

		/// <summary>
		/// The driver was not found during initialization of the device for this model.
		/// </summary>
		DriverNotFoundForThisModel,

		/// <summary>
		/// The network address is out of the range allowed by the protocol used to communicate.
		/// </summary>
		NetworkAddressOutOfRange,

		/// <summary>
		/// Issue directly said by the driver management in hand.
		/// </summary>
		DriverIssue,

		/// <summary>
		/// A forbidden mixed use of old and new devices was detected (one old device and one new one set up on the same serial com line). There is no plan to support both in the same time, the device is not registered.
		/// </summary>
		ForbiddenMixedUseOfOldAndNewDevices,

		/// <summary>
		/// The resource ID was found in both resources and parameters.
		/// </summary>
		ResourceIdWasFoundInBothResourcesAndParameters,

		/// <summary>
		/// The resource ID was not found.
		/// </summary>
		ResourceIdNotFound,

		/// <summary>
		/// The device was not found.
		/// </summary>
		DeviceNotFound,

		/// <summary>
		/// The device is already in use.
		/// </summary>
		DeviceAlreadyInUse,

		/// <summary>
		/// The protocol is incompatible with the device.
		/// </summary>
		IncompatibleProtocol,

        // The names the module's interface handler gives the same outcomes.
        OperationOk = Ok,
        OperationIdNotSpecified = NullArgumentNotAllowed,
        OperationIdNotExistent = NetworkInterfaceDoesNotExists,
        RegistrationAddressInvalid = NetworkAddressOutOfRange,
        RegistrationAddressAlreadyIn = DeviceAlreadyInUse,
        RegistrationProtocolMismatch = IncompatibleProtocol,
        RegistrationDriverNotValid = DriverIssue,
        RegistrationDeviceNotExistent = DeviceNotFound,
        RegistrationDeviceOldModeNotCompatible = ForbiddenMixedUseOfOldAndNewDevices,
        RegistrationAutoAcquisitionsSomeNotResolved = ResourceIdWasFoundInBothResourcesAndParameters,
        RegistrationAutoAcquisitionsSomeNotDeclared = ResourceIdNotFound
	}
}
