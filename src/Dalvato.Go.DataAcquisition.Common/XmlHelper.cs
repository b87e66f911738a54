using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Common
{
    /// <summary>
    /// Static helpers that turn objects into XML text and back with XmlSerializer, reporting any
    /// failure as null instead of throwing.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Metodo per serializzare un oggetto generico in XML.
        /// </summary>
        /// <param name="toBeSerialized">oggetto da serializzare.</param>
        /// <returns>stringa che contiene l'oggetto serializzato.</returns>
        public static string Serialize<T>(T toBeSerialized)
        {
            // The serializer is built per call from the static type T, so a derived instance
            // passed as a base T must be known to the serializer or the call fails and returns
            // null.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    serializer.Serialize(ms, toBeSerialized);
                    byte[] bytes = ms.ToArray();
                    // The bytes are decoded as UTF-8, which matches XmlSerializer's default stream
                    // encoding; the string may start with a byte order mark character.
                    return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                }
                catch
                {
                    // Every serialization failure is swallowed, so callers must treat null as the
                    // only error signal.
                    return null;
                }
                finally
                {
                    ms.Close();
                }
            }
        }

        /// <summary>
        /// Method to deserialize an element, given its serialized version (within an array of bytes).
        /// </summary>
        /// <param name="serialized">the array of bytes to be deserialized.</param>
        /// <returns>the element or null if not found.</returns>
        public static T Deserialize<T>(byte[] serialized) where T : class
        {
            // Decoding happens inside the try so that a null array throws and is turned into a
            // null result.
            try
            {
                string toBeDeserializedAsString = Encoding.UTF8.GetString(serialized, 0, serialized.Length);
                return Deserialize<T>(toBeDeserializedAsString);
            }
            catch
            {
                // Returns null for a null array, undecodable bytes or XML that does not match T.
                return default(T);
            }
        }

        /// <summary>
        /// Method to deserialize an element, given its serialized version.
        /// </summary>
        /// <param name="serialized">the serialized element to be deserialized.</param>
        /// <returns>the element or null if not found.</returns>
        public static T Deserialize<T>(string serialized) where T : class
        {
            // T is constrained to a class, so the "as" cast and default(T) both yield null on
            // failure.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader sr = new StringReader(serialized))
            {
                try
                {
                    // XML that parses but holds an object not assignable to T also ends up as null
                    // through the "as" cast.
                    return serializer.Deserialize(sr) as T;
                }
                catch (Exception)
                {
                    return default(T);
                }
                finally {
                    sr.Close();
                }
            }
        }
    }
}
