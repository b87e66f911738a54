using Newtonsoft.Json;

namespace System.Web.Script.Serialization
{
    /// <summary>
    /// JSON for the pages, done by Newtonsoft.Json; dates are written as "\/Date(ms)\/" as this
    /// serializer always wrote them.
    /// </summary>
    public class JavaScriptSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.MicrosoftDateFormat
        };

        public string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }

        public T Deserialize<T>(string input)
        {
            return JsonConvert.DeserializeObject<T>(input, Settings);
        }

        public object DeserializeObject(string input)
        {
            return JsonConvert.DeserializeObject(input, Settings);
        }
    }
}
