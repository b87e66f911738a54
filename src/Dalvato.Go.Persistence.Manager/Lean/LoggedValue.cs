/*
 * Holds one logged value with short JSON keys: timestamp, resource coordinates, a bounded decimal,
 * a text fallback and metadata flags.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Dalvato.Go.Persistence.Manager.Lean
{
    [DataContract]
    public class LoggedValue
    {
        #region Properties

        /// <summary>
        /// LoggedValueConverter builds its range limits from this and DecimalScale, and a number
        /// beyond them goes into ExtendedValue instead of Value.
        /// </summary>
        public const int DecimalPrecision = 9;

        public const int DecimalScale = 3;

        [JsonProperty(PropertyName = "res")]
        [JsonConverter(typeof(ResourceCoordinates.JsonConverter))]
        public ResourceCoordinates Coordinates { get; set; }

        [JsonProperty(PropertyName = "ext")]
        public string ExtendedValue { get; set; }

        /// <summary>
        /// Has no JsonProperty, so under the DataContract opt-in it is not written itself;
        /// MetadataAsString carries it as "meta".
        /// </summary>
        public LoggedValueMetadata Metadata { get; set; }

        [JsonProperty(PropertyName = "meta", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string MetadataAsString
        {
            get => Metadata?.Serialize();
            set => Metadata = LoggedValueMetadata.Parse(value);
        }

        [JsonProperty(PropertyName = "ts")]
        public DateTime Timestamp { get; set; }

        [JsonProperty(PropertyName = "val")]
        public decimal? Value { get; set; }

        #endregion Properties
    }
}
