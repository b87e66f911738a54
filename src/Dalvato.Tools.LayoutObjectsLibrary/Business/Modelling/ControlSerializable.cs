using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Replace ControlBase in order to use Serializer generic type of LayoutObjectsLibrary generic
    /// </summary>
    public class ControlSerializable<T> where T : new()
    {
        /// <summary>
        /// Serialize the content of the object in a file of the hard disc
        /// </summary>
        public void Serialize(string filenamePath)
        {
            try
            {
                // Serialize object and save it to a file
                XmlSerializer serializer = new XmlSerializer(this.GetType());

                using (TextWriter writter = new StreamWriter(filenamePath))
                {
                    serializer.Serialize(writter, this);
                    // The using block disposes the writer anyway; this Close only flushes earlier,
                    // and a second close on dispose is harmless.
                    writter.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user as a stack trace and then rethrown, so callers
                // can tell a failed save from a successful one.
                MessageBox.Show(ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Deserializes the content of a xml file
        /// </summary>
        /// <param name="filenamePath"></param>
        /// <returns>of the serializer</returns>
        public T Deserialize(string filenamePath)
        {
            T item;

            try
            {
                XmlSerializer serializer;

                // Deserialize the xml file to support
                using (XmlReader reader = XmlReader.Create(filenamePath))
                {
                    // The runtime type of this instance must match or derive to T, otherwise the
                    // cast on the next line fails and default(T) is returned.
                    serializer = new XmlSerializer(this.GetType());
                    item = (T)serializer.Deserialize(reader);
                }

                return item;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace);
            }

            // Reached only after an error pop-up; for reference types this is null, so callers
            // must check the result.
            return default(T);
        }

        /// <summary>
        /// Deserializes the content of a xml file and execute initialisation of the object
        /// </summary>
        /// <param name="filenamePath">of the serializer</param>
        /// <returns></returns>
        public static T DeserializeAndInitialize(string filenamePath)
        {
            try
            {
                // Test if it exists before deserialize the xml file to support
                if (!File.Exists(filenamePath)) return default(T);

                XmlSerializer serializer;
                using (XmlReader reader = XmlReader.Create(filenamePath))
                {
                    // Unlike the instance methods this uses typeof(T), so the XML root must match
                    // T itself, not a subclass.
                    serializer = new XmlSerializer(typeof(T));
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace);
            }

            return default(T);
        }
    }
}
