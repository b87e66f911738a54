namespace Dalvato.Go.Business.UserActivityLogging.Descriptors
{
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Constants;

    /// <summary>
    /// Represents an add equipment user activity.
    /// </summary>
    public sealed class UserActivityAddEquipment : UserActivityOperationOnEquipment
    {
        /// <summary>
        /// Creates a new instance of <see cref="UserActivityAddEquipment"/> class.
        /// </summary>
        /// <param name="deviceName">Name of the equipment.</param>
        /// <param name="deviceAddress">Serial address of the equipment.</param>
        /// <param name="networkName">Network where the equipment is.</param>
        public UserActivityAddEquipment(string deviceName, DeviceId deviceAddress, string networkName) : base(deviceName, deviceAddress, networkName)
        {
        }

        /// <summary>
        /// Gets the translation entry to translate this descriptor.
        /// </summary>
        public override TranslationEntry Entry => DictionaryConstants.UserActivityEquipmentXAddedAtY;
    }
}
