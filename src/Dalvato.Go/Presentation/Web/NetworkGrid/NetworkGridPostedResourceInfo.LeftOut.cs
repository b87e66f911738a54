namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Classe di supporto utilizzate nel deserializzatore Json del componente NetworkGrid.js
    /// </summary>
    public sealed class NetworkGridPostedResourceInfo
    {
        /// <summary>
        /// Questo Id unisce a quello del Device: NetworkId, FamilyId, AddressId, ResourceId { "NetworkId": "n0ID", "FamilyId": 100, "AddressId": 1, "ResourceId":"analog_inputs_01" }
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Indica se la risorsa è selezionata.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// ResourceId PKEY corrisponde al LayoutId della risorsa.
        /// </summary>
        public string ResourceId { get; set; }

        /// <summary>
        /// Full description of the resource, as opposed to ShortName.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Descrizione breve della risorsa.
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// Ritardo dell'allarme. 0 è un valore valido per specificare un ritardo nullo.
        /// </summary>
        public int Delay { get; set; }

        /// <summary>
        /// valore in Hex che rappresenta il colore della risorsa esposta sui grafici.
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// soglia minima di allarme impostata dall'utente.
        /// </summary>
        public decimal? UserDefinedAlarmThresholdLow { get; set; }

        /// <summary>
        /// soglia massima di allarme impostata dall'utente.
        /// </summary>
        public decimal? UserDefinedAlarmThresholdHigh { get; set; }
    }
}
