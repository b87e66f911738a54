namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    using System.Collections.Generic;

    using Dalvato.Go.Common;
    using Dalvato.Go.Common.DataTypes;

    /// <summary>
    /// Network related informations that will arrive to be processed by the Backend upon settings validation.
    /// </summary>
    public sealed class NetworkGridPostedNetworkInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkGridPostedNetworkInfo" /> class.
        /// </summary>
        public NetworkGridPostedNetworkInfo()
        {
            // Both lists start empty so that the counts and flattening in the site info can run
            // without null checks. FamilyAddressPairs stays publicly settable, so it can still be
            // replaced with null.
            this.PostedDevices = new List<NetworkGridPostedDeviceInfo>();
            this.FamilyAddressPairs = new List<Pair<short, short>>();
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the field bus.
        /// </summary>
        /// <value>The field bus.</value>
        public FieldBusCommunicationSettings FieldBus { get; set; }

        /// <summary>
        /// Gets or sets the selected.
        /// </summary>
        /// <value>The selected.</value>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets the start family.
        /// </summary>
        /// <value>The start family.</value>
        public short StartFamily { get; set; }

        /// <summary>
        /// Gets or sets the end family.
        /// </summary>
        /// <value>The end family.</value>
        public short EndFamily { get; set; }

        /// <summary>
        /// Gets or sets the start address.
        /// </summary>
        /// <value>The start address.</value>
        public short StartAddress { get; set; }

        /// <summary>
        /// Gets or sets the end address.
        /// </summary>
        /// <value>The end address.</value>
        public short EndAddress { get; set; }

        /// <summary>
        /// Gets or sets the start family and start address pairs.
        /// </summary>
        /// <value>The start family and start address pairs.</value>
        public List<Pair<short, short>> FamilyAddressPairs { get; set; }

        /// <summary>
        /// Gets the posted devices.
        /// </summary>
        /// <value>The posted devices.</value>
        public List<NetworkGridPostedDeviceInfo> PostedDevices { get; private set; }

        #endregion Public Properties
    }
}
