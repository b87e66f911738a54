namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    using System.Collections.Generic;

    /// <summary>
    /// Device related informations that will arrive to be processed by the Backend upon the settings validation.
    /// </summary>
    public sealed class NetworkGridPostedDeviceInfo
    {
        /// <summary>
        /// PostedResources starts empty and is only settable inside the class, so code that walks
        /// the resources never meets a null list.
        /// </summary>
        public NetworkGridPostedDeviceInfo()
        {
            this.PostedResources = new List<NetworkGridPostedResourceInfo>();
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the selected.
        /// </summary>
        /// <value>The selected.</value>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets the field bus.
        /// </summary>
        /// <value>The field bus.</value>
        public int FieldBus { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="string"/>.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="string"/>.
        /// </summary>
        /// <value>The short name.</value>
        public string ShortName { get; set; }

        /// <summary>
        /// Gets or sets the cycle period. Used only in PLC network scans.
        /// </summary>
        /// <value>The cycle period.</value>
        public string plcPeriod { get; set; }

        /// <summary>
        /// Gets or sets the resource related informations to apply to each resources of this device.
        /// </summary>
        /// <value>The posted resources.</value>
        public List<NetworkGridPostedResourceInfo> PostedResources { get; private set; }
    }
}
