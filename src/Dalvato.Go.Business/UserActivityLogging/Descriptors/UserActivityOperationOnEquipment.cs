namespace Dalvato.Go.Business.UserActivityLogging.Descriptors
{
    using System.Globalization;

    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Constants;

    /// <summary>
    /// Represents a common operation on equipment.
    /// </summary>
    public abstract class UserActivityOperationOnEquipment : UserActivityDescriptor
    {
        /// <summary>
        /// Creates a new instance of <see cref="UserActivityOperationOnEquipment"/> class.
        /// </summary>
        /// <param name="deviceName">Name of the equipment.</param>
        /// <param name="deviceAddress">Serial address of the equipment.</param>
        /// <param name="networkName">Network where is the equipment.</param>
        protected UserActivityOperationOnEquipment(string deviceName, DeviceId deviceAddress, string networkName)
        {
            // The descriptor only keeps these values and does not check them, so a null name or
            // network gives empty text in the translation.
            this.DeviceName = deviceName;
            this.DeviceAddress = deviceAddress;
            this.NetworkName = networkName;
        }

        /// <summary>
        /// Gets or set the serial address of the equipment.
        /// </summary>
        public DeviceId DeviceAddress { get; set; }

        /// <summary>
        /// Gets a text describing the <see cref="DeviceId"/> and network of the equipment.
        /// </summary>
        public string DeviceInfo => $"{this.DeviceAddress.Address:D3} ({this.DeviceAddress})@{this.NetworkName}";

        /// <summary>
        /// Gets or sets the name of the equipment.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the network where is the equipment.
        /// </summary>
        public string NetworkName { get; set; }

        /// <inheritdoc/>
        public override string Translate(CultureInfo culture)
        {
            // Every entry used through this base method must hold exactly {0} for the name and {1}
            // for the device info; a placeholder above {1} makes string.Format throw
            // FormatException.
            return string.Format(this.Entry[culture], this.DeviceName, this.DeviceInfo);
        }
    }
}
