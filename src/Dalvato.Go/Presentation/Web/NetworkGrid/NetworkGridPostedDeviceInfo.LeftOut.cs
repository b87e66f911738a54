using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Classe di supporto utilizzata nel deserializzatore Json del componente NetworkGrid.js
    /// </summary>
    public sealed class NetworkGridPostedDeviceInfo
    {
        /// <summary>
        /// Questo Id unisce: NetworkId, FamilyId, AddressId, { "NetworkId": "n0ID", "FamilyId": 100, "AddressId": 1 }
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Indica se il device è selezionato.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Tipo di fieldbus del device.
        /// </summary>
        public int FieldBus { get; set; }

        /// <summary>
        /// Descrizione del device.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Descrizione breve del device.
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// Impostazione PlcPeriod.
        /// </summary>
        public string plcPeriod { get; set; }

        /// <summary>
        /// Risorse del device.
        /// </summary>
        public List<NetworkGridPostedResourceInfo> PostedResources { get; private set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public NetworkGridPostedDeviceInfo()
        {
            // Created here with a private setter so the list is never null; the deserializer fills
            // the existing instance.
            PostedResources = new List<NetworkGridPostedResourceInfo>();
        }
    }
}
