using Newtonsoft.Json;
using System;
using System.Drawing;

namespace Dalvato.Go.Common.Serialization
{
    /// <summary>
    ///     Implements a <see cref="JsonConverter" /> that converts an <see cref="Color" /> to / from JSON objects.
    /// </summary>
    /// <remarks>
    ///     If you want the conversion with default values (without <see cref="JsonSerializerSettings" />, without <see cref="JsonPropertyAttribute" />, etc)
    ///     include the following attribute:
    ///     <code>[JsonConverter(typeof(JsonHtmlColorConverter))]</code> inside the class that uses <see cref="Color" />
    /// </remarks>
    public class JsonHtmlColorConverter : JsonConverter
    {
        #region JsonConverter overrides

        /// <summary>
        ///     Checks if the specified object type has a supported converter.
        /// </summary>
        /// <param name="objectType">The type of the object.</param>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Color);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The cast assumes the value is a Color, which CanConvert restricts.
            writer.WriteValue(ColorConversion.ToHtml((Color)value));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null or a non-string token gives a null string, so the result is Color.Empty
            // rather than an exception.
            return ColorConversion.FromHtml(reader.Value as string);
        }        
        #endregion
    }
}
