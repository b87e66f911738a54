/*
 * Wraps Newtonsoft.Json for text and files using two shared settings objects. Reading fills
 * missing members from their default-value attributes, and writing leaves out members that hold
 * default values. All methods but ToText swallow exceptions and report failure through a
 * default(T) result or a false return; only the three-argument LoadFromFile hands back the
 * exception. SaveToFile serializes into a memory stream first and passes it to SaveMemoryStream
 * for the file write.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    ///     Class will serialize and deserialize text using the include Newtonsoft conversion method.
    /// </summary>
    public static class GenericSerializerJson
    {
        /// <summary>
        /// Combined, these flags give members missing from the JSON their DefaultValue attribute
        /// values when reading.
        /// </summary>
        private static readonly JsonSerializerSettings DefaultDeserializationSettings =
            new JsonSerializerSettings
            {
                DefaultValueHandling = DefaultValueHandling.Populate | DefaultValueHandling.Ignore
            };

        /// <summary>
        /// Members equal to their default value, such as 0, null or a DefaultValue attribute value,
        /// are left out of the output.
        /// </summary>
        private static readonly JsonSerializerSettings DefaultSerializationSettings =
            new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore };

        #region Public Methods

        public static T FromText<T>( string json )
        {
            try
            {
                return JsonConvert.DeserializeObject<T>( json, DefaultDeserializationSettings );
            }
                // ReSharper disable once EmptyGeneralCatchClause
                // We may wish to know what happened if we fail
            catch ( Exception )
            {
                // A failed parse looks the same as JSON that decodes to null or to the default
                // value.
                return default( T );
            }
        }

        public static bool LoadFromFile<T>( string filePath, out T result )
        {
            Exception ex;
            // Discards the exception for callers that only need success or failure.
            return LoadFromFile( filePath, out result, out ex );
        }

        public static bool LoadFromFile<T>( string filePath, out T result, out Exception error )
        {
            error = null;
            try
            {
                // A missing file, a read error and malformed JSON all land in the catch below. The
                // text "null" parses without error, so true can come with a null result.
                T t = JsonConvert.DeserializeObject<T>( File.ReadAllText( filePath ), DefaultDeserializationSettings );
                result = t;
                return true;
            }
                // ReSharper disable once EmptyGeneralCatchClause
                // We may wish to know what happened if we fail
            catch ( Exception e )
            {
                error = e;
                result = default( T );
                return false;
            }
        }

        public static bool SaveToFile<T>( T instance, string filePath )
        {
            MemoryStream memoryStream = null;
            try
            {
                string json = JsonConvert.SerializeObject(
                    instance,
                    Formatting.Indented,
                    DefaultSerializationSettings );
                memoryStream = new MemoryStream();
                // The writer is flushed but not disposed, because disposing a StreamWriter also
                // closes its stream, and memoryStream is still needed for the file write.
                StreamWriter sw = new StreamWriter( memoryStream );
                sw.Write( json );
                sw.Flush();
                memoryStream.Position = 0;
                return SaveMemoryStream( memoryStream, filePath );
            }
                // ReSharper disable once EmptyGeneralCatchClause
                // We may wish to know something in case of failure.
            catch ( Exception )
            {
                return false;
            }
            finally
            {
                if ( memoryStream != null )
                {
                    memoryStream.Close();
                }
            }
        }

        /// <summary>
        /// Unlike the other methods, serialization errors reach the caller here. A supplied
        /// settings object replaces the defaults entirely, so whether default values are omitted
        /// then depends on that object.
        /// </summary>
        public static string ToText<T>( T instance, bool indented = true, JsonSerializerSettings settings = null )
        {
            return JsonConvert.SerializeObject(
                instance,
                indented ? Formatting.Indented : Formatting.None,
                settings ?? DefaultSerializationSettings );
        }

        #endregion

        #region Private Methods

        private static bool SaveMemoryStream( MemoryStream memoryStream, string filePath )
        {
            FileStream fileStream = null;
            try
            {
                // File.Create overwrites an existing file, and WriteTo copies the stream's whole
                // content regardless of its Position.
                fileStream = File.Create( filePath );
                memoryStream.WriteTo( fileStream );
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if ( fileStream != null )
                {
                    fileStream.Close();
                }
            }
        }

        #endregion
    }
}
