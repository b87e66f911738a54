using Newtonsoft.Json;
using System;
using System.Net;

namespace Dalvato.Go.Common.Serialization
{
    /// <summary>
    ///     Implements a <see cref="JsonConverter" /> that converts an <see cref="IPAddress" /> to / from JSON objects.
    /// </summary>
    /// <remarks>
    ///     If you want the conversion with default values (without <see cref="JsonSerializerSettings" />, without <see cref="JsonPropertyAttribute" />, etc)
    ///     include the following attribute:
    ///     <code>[JsonConverter(typeof(JsonIPAddressConverter))]</code> inside the class that uses <see cref="IPAddress" />
    /// </remarks>
    public class JsonIPAddressConverter : JsonConverter
    {
        #region JsonConverter overrides

        /// <summary>
        ///     Checks if the specified object type has a supported converter.
        /// </summary>
        /// <param name="objectType">The type of the object.</param>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IPAddress);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Non-IPAddress or null values are written as a JSON null.
            var IPAddress = value as IPAddress;
            if (IPAddress != null)
            {
                writer.WriteValue(IPAddress.ToString());
            }
            else
            {
                writer.WriteValue((string)null);
            }
        }

        /// <summary>
        /// Empty, missing or unparsable text becomes null, so a bad address in the JSON never
        /// throws here.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var IPAddressString = reader.Value as string;

            if (String.IsNullOrEmpty(IPAddressString))
                return null;

            IPAddress result;
            if (!IPAddress.TryParse(IPAddressString, out result))
                return null;

            return result;
        }        
        #endregion
    }
}
