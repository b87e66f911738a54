using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    ///     Class will serialize and deserialize XML style documents using reflection.
    ///     Each member of the instance that should be serialized must have both the
    ///     Get and Set accessors.
    /// </summary>
    public static class GenericSerializerXml
    {
        private static XmlSerializerNamespaces emptyNamespace;

        // Serializers built with a custom root are not cached by the framework, so they are kept
        // here per type and root name.
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> rootSerializers =
            new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();

        #region Public Methods

        public static T Deserialize<T>(string xml, string root = null)
        {
            XmlSerializer xmlSerializer = new XmlSerializer( typeof ( T ) );
            T deserialized = default( T );
            // Only an exact empty string short-circuits; null goes on to the serializer.
            if ( xml == string.Empty )
            {
                return deserialized;
            }

            if ( !String.IsNullOrEmpty( root ) )
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml( xml );
                    // Renames the document's root element to root by text replacement.
                    string originalRoot = doc.DocumentElement.Name;
                    xml = xml.Replace( "<" + originalRoot + " ", "<" + root + " " ).Replace(
                                       "<" + originalRoot + ">", "<" + root + ">" ).Replace(
                                       "<" + originalRoot + "/>", "<" + root + "/>" ).Replace(
                                       "</" + originalRoot + ">",
                                       "</" + root + ">" );
                }
                    // ReSharper disable once EmptyGeneralCatchClause
                    // ReSharper disable once ExceptionNotDocumented
                    // We may wish to know something went wrong in this case
                catch
                {
                    return deserialized;
                }
            }

            try
            {
                // Any deserialization error leaves the default value in place and is not reported.
                deserialized = (T) xmlSerializer.Deserialize( new StringReader( xml ) );
            }
                // ReSharper disable once EmptyGeneralCatchClause
                // ReSharper disable once ExceptionNotDocumented
                // We may wish to know something in case of failure.
            catch ( Exception )
            {
            }

            return deserialized;
        }

        public static bool LoadFromFile<T>(string filePath, out T result)
        {
            FileStream stream = null;
            try
            {
                stream = File.Open( filePath, FileMode.Open );
                // Uses DataContractSerializer, so these files are in a format that Deserialize and
                // Read, which use XmlSerializer, cannot read.
                DataContractSerializer cereal = new DataContractSerializer( typeof ( T ) );
                object entity = cereal.ReadObject( stream );
                if ( entity is T )
                {
                    result = (T) entity;
                    return true;
                }

                result = default( T );
                return false;
            }
                // ReSharper disable once EmptyGeneralCatchClause
                // ReSharper disable once ExceptionNotDocumented
                // We already fail if the cast fails and that's enough information.
            catch
            {
                result = default( T );
                return false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        public static bool Read<T>(string filePath, out T deserialized)
        {
            if ( !File.Exists( filePath ) )
            {
                deserialized = default( T );
                return false;
            }

            try
            {
                using ( StreamReader reader = new StreamReader( filePath ) )
                {
                    string serializationText = reader.ReadToEnd();
                    // Returns true even when Deserialize gives a default after a parse failure;
                    // the result only means the file could be read.
                    deserialized = Deserialize<T>( serializationText );
                    return true;
                }
            }
                // ReSharper disable once EmptyGeneralCatchClause
                // ReSharper disable once ExceptionNotDocumented
            catch ( Exception )
            {
                deserialized = default( T );
                return false;
            }
        }

        /// <summary>
        ///     Returns the deserialized type or the default if it fails
        /// </summary>
        public static T Read<T>(string filePath)
        {
            T result;
            return Read( filePath, out result ) ? result : default( T );
        }

        public static bool SaveToFile<T>(T instance, string filePath)
        {
            MemoryStream stream = null;
            try
            {
                bool writeSuccessful;
                DataContractSerializer cereal = new DataContractSerializer( typeof ( T ) );
                stream = new MemoryStream();
                cereal.WriteObject( stream, instance );
                // The stream is not rewound after writing; the result depends on what
                // SaveMemoryStream does with the position.
                writeSuccessful = FileSystemHelper.SaveMemoryStream( stream, filePath );
                return writeSuccessful;
            }
                // ReSharper disable once EmptyGeneralCatchClause
                // ReSharper disable once ExceptionNotDocumented
                // We may wish to know something in case of failure.
            catch ( Exception )
            {
                return false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        ///     Turns the target instance into an XML string with the desired root element.  If the root element is null then the
        ///     type name of T is used instead.
        /// </summary>
        public static string Serialize<T>(T instance, string alternativeRoot = null, bool omitXmlRoot = false)
        {
            // On failure the exception is dumped and an empty string is returned.
            string result = string.Empty;
            try
            {
                StringBuilder buffer = new StringBuilder();
                // IsNullable on the alternative root allows a null instance to be written as
                // xsi:nil.
                XmlRootAttribute root = new XmlRootAttribute( alternativeRoot ) {IsNullable = true};
                XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = omitXmlRoot, Indent = true };
                using ( XmlWriter writer = XmlWriter.Create( buffer, settings ) )
                {
                    XmlSerializer xmlSerializer = !string.IsNullOrEmpty( alternativeRoot )
                                                      ? rootSerializers.GetOrAdd( Tuple.Create( typeof ( T ), alternativeRoot ), key => new XmlSerializer( key.Item1, root ) )
                                                      : new XmlSerializer( typeof ( T ) );
                    xmlSerializer.Serialize( writer, instance, EmptyNamespace );
                }

                result = buffer.ToString();
            }
            catch ( Exception x )
            {
                FileSystemHelper.DumpException( x );
            }

            return result;
        }

        public static bool Write<T>(T instance, string filePath)
        {
            try
            {
                // The old file is deleted before serializing, so a serialization failure leaves no
                // file at all and never a mixed one.
                FileSystemHelper.SafeDelete( filePath );
                FileSystemHelper.EnsureExists( Path.GetDirectoryName( filePath ) );
                string serialized = Serialize( instance );
                if ( string.IsNullOrEmpty( serialized ) )
                {
                    return false;
                }

                using ( StreamWriter w = new StreamWriter( filePath, false, Encoding.UTF8 ) )
                {
                    w.Write( serialized );
                }

                return true;
            }
            catch ( Exception e )
            {
                FileSystemHelper.DumpException( e );
            }

            return false;
        }

        #endregion

        private static XmlSerializerNamespaces EmptyNamespace
        {
            get
            {
                // Cached lazily without locking; racing threads each build an equal instance,
                // which is harmless.
                if (emptyNamespace != null)
                {
                    return emptyNamespace;
                }

                emptyNamespace = new XmlSerializerNamespaces();
                emptyNamespace.Add( "", "" );
                return emptyNamespace;
            }
        }
    }
}
