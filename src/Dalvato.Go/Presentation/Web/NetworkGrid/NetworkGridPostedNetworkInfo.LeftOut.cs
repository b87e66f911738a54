using System.Collections.Generic;
using Dalvato.Go.Common;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Classe di supporto utilizzata nel deserializzatore Json del componente NetworkGrid.js
    /// </summary>
    public sealed class NetworkGridPostedNetworkInfo
    {
        /// <summary>
        /// Id della network.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// tipo di fieldbus che si sta utilizzando.
        /// </summary>
        public FieldBusCommunicationSettings FieldBus { get; set; }

        /// <summary>
        /// Indica se la rete è selezionata.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Family di partenza nel campo "scan range".
        /// </summary>
        public short StartFamily { get; set; }

        /// <summary>
        /// Family di arrivo nel campo "scan range".
        /// </summary>
        public short EndFamily { get; set; }

        /// <summary>
        /// Address di partenza nel campo "scan range".
        /// </summary>
        public short StartAddress { get; set; }

        /// <summary>
        /// Address di arrivo nel campo "scan range".
        /// </summary>
        public short EndAddress { get; set; }
        
        /// <summary>
        /// Coppie Family/Address.
        /// </summary>
        public List<KeyValuePair<short, short>> FamilyAddressPairs { get; set; }
        
        /// <summary>
        /// Devices posted for this network; the private setter keeps the list non-null and owned by
        /// this instance.
        /// </summary>
        public List<NetworkGridPostedDeviceInfo> PostedDevices { get; private set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public NetworkGridPostedNetworkInfo()
        {
            // Both lists start empty so selection counts and lookups work when the posted JSON
            // omits them.
            PostedDevices = new List<NetworkGridPostedDeviceInfo>();
            // An empty list means this network contributes zero to
            // SelectedAddressesOnSelectedNetworksCount.
            FamilyAddressPairs = new List<KeyValuePair<short, short>>();
        }
    }
}
