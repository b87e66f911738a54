namespace Dalvato.Go.Business.UserActivityLogging.Descriptors
{
    using System;
    using System.Globalization;

    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;

    /// <summary>
    /// Represents an user activity putting an equipment in maintenance mode.
    /// </summary>
    public sealed class UserActivityEquipmentMaintenanceModeOn : UserActivityOperationOnEquipment
    {
        /// <summary>
        /// Creates a new instance of <see cref="UserActivityEquipmentMaintenanceModeOn"/> class.
        /// </summary>
        /// <param name="deviceName">Name of the equipment.</param>
        /// <param name="deviceAddress">Serial address of the equipment.</param>
        /// <param name="networkName">Network where is the equipment.</param>
        /// <param name="until">Expiration time of the maintenance.</param>
        public UserActivityEquipmentMaintenanceModeOn(string deviceName, DeviceId deviceAddress, string networkName, DateTime? until) : base(deviceName, deviceAddress, networkName)
        {
            // Null means the maintenance has no expiration time, and Translate then renders the
            // localized "never" text in brackets instead of a date.
            this.Until = until;
        }

        /// <summary>
        /// Gets the expiration time of the maintenance.
        /// </summary>
        public DateTime? Until { get; }

        /// <summary>
        /// Gets the translation entry to translate this descriptor.
        /// </summary>
        public override TranslationEntry Entry => DictionaryConstants.UserActivityEquipmentXAtYPutInMaintenanceModeUntilZ;

        /// <inheritdoc/>
        public override string Translate(CultureInfo culture)
        {
            // The entry takes three placeholders: {0} the device name, {1} the address and network
            // text, {2} the end time. The date goes through ToLexicographic rather than the
            // culture, so only the "never" text changes with the language.
            return string.Format(this.Entry[culture], this.DeviceName, this.DeviceInfo, this.Until.HasValue ? this.Until.Value.ToLexicographic() : string.Format("[{0}]", DictionaryConstants.Never[culture]));
        }
    }
}
