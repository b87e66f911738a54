using System;
using Newtonsoft.Json;

namespace Dalvato.Go.BusinessObjects.Ids
{
    /// <summary>
    /// Base of the coordinates' nested JsonConverter classes: the value travels as its text form.
    /// </summary>
    public abstract class CoordinatesJsonConverter<T> : Newtonsoft.Json.JsonConverter where T : class
    {
        private readonly Func<string, T> _parse;

        protected CoordinatesJsonConverter(Func<string, T> parse)
        {
            _parse = parse;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(T);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            return _parse(Convert.ToString(reader.Value, System.Globalization.CultureInfo.InvariantCulture));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null) writer.WriteNull();
            else writer.WriteValue(value.ToString());
        }
    }
}
