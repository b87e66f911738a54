/*
 * Converts between objects and JSON, quotes strings as JSON literals, and edits one property of a
 * JObject by path. SetProperty finds the property with FindToken's depth-first search and parses
 * the new text according to the type the property already holds.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;


namespace Dalvato.Go.Common.Helpers
{
    public static class JsonHelper
    {
        public static T Deserialize<T>(string jsonString)
        {
            using (var stringReader = new StringReader(jsonString))
            using (var jsonReader = new JsonTextReader(stringReader))
            {
                var serializer = JsonSerializer.Create();
                return serializer.Deserialize<T>(jsonReader);
            }
        }

        public static string Serialize<T>(T instance)
        {
            // Uses DataContractJsonSerializer rather than Json.NET, so which members are written
            // follows data-contract rules; the bytes are decoded as UTF-8.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, instance);
            string result = Encoding.UTF8.GetString(stream.ToArray());
            stream.Close();
            return result;
        }

        /// <summary>
        /// Set property with path to the specified value.
        /// Accepted types are: int, float, bool, string.
        /// </summary>
        public static bool SetProperty(JObject json, string path, string value)
        {
            // A path naming the root or an array element finds no JProperty, so the call returns
            // false.
            var token = FindToken(json, path) as JProperty;
            if (token == null)
                return false;

            // Once the literal text null is set, the property's type is Null, so any later value
            // is stored as a string.
            if (value == "null")
            {
                token.Value = null;
                return true;
            }

            // The type of the property's current value decides how the new value is parsed;
            // any other type is stored as a string.
            switch (token.Value.Type)
            {
                // float.TryParse uses the current culture; a failed parse leaves the value
                // unchanged and returns false.
                case JTokenType.Float:
                    {
                        float t;
                        if (!float.TryParse(value, out t))
                            return false;

                        token.Value = t;
                        return true;
                    }

                // E.g. {"Count": 5} with "7" becomes 7, while "7.5" fails and keeps 5.
                case JTokenType.Integer:
                    {
                        int t;
                        if (!int.TryParse(value, out t))
                            return false;

                        token.Value = t;
                        return true;
                    }

                case JTokenType.Boolean:
                    {
                        bool t;
                        if (!bool.TryParse(value, out t))
                            return false;

                        token.Value = t;
                        return true;
                    }
            }

            // Every other type, objects and arrays included, is replaced by the text as a JSON
            // string.
            token.Value = value;
            return true;
        }

        public static string ToJsonString(this string text)
        {
            // E.g. a"b becomes the quoted, escaped literal "a\"b".
            return JsonConvert.ToString(text);
        }

        private static JToken FindToken(JToken root, string path)
        {
            if (root.Path == path)
                return root;

            // A JProperty and its value share one Path, so testing each child before descending
            // returns the property first; null means no match.
            foreach (var child in root.Children())
            {
                if (child.Path == path)
                    return child;

                var childContainer = child as JContainer;
                if (childContainer != null)
                {
                    var tok = FindToken(childContainer, path);
                    if (tok != null)
                        return tok;
                }
            }

            return null;
        }
    }
}
