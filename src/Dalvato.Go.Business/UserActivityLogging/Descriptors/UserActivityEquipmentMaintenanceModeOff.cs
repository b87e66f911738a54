namespace Dalvato.Go.Business.UserActivityLogging.Descriptors
{
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Constants;

    /// <summary>
    /// Represents an user activity removing an equipment from maintenance mode.
    /// </summary>
    public sealed class UserActivityEquipmentMaintenanceModeOff : UserActivityOperationOnEquipment
    {
        /// <summary>
        /// Creates a new instance of <see cref="UserActivityEquipmentMaintenanceModeOff"/> class.
        /// </summary>
        /// <param name="deviceName">Name of the equipment.</param>
        /// <param name="deviceAddress">Serial address of the equipment.</param>
        /// <param name="networkName">Network where is the equipment.</param>
        public UserActivityEquipmentMaintenanceModeOff(string deviceName, DeviceId deviceAddress, string networkName) : base(deviceName, deviceAddress, networkName)
        {
        }

        /// <summary>
        /// Gets the translation entry to use to translate this descriptor.
        /// </summary>
        public override TranslationEntry Entry => DictionaryConstants.UserActivityEquipmentXAtYRemovedFromMaintenanceMode;
    }
}
