/*
 * A Dictionary that serializes itself to XML through IXmlSerializable. Inside a Dictionary
 * element, each pair is written as an Item element that holds the key and then the value. Each of
 * the two is written by an XmlSerializer for its own type. ReadXml expects the same layout and
 * adds every pair back to this dictionary.
 */
namespace Dalvato.Go.DataAcquisition.Common
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region Constants

        private const string DICTIONARY_START_ELEMENT = "Dictionary";
        private const string ITEM_START_ELEMENT = "Item";

        #endregion

        #region Constructors and Destructor

        public SerializableDictionary()
        {
        }

        public SerializableDictionary(int capacity)
            : base(capacity)
        {
        }

        #endregion

        #region Implemented Interfaces

        #region IXmlSerializable

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // No schema is supplied, which is the usual return for IXmlSerializable
            // implementations.
            return null;
        }

        public void ReadXml(XmlReader xmlReader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // The reader starts on the wrapper element that encloses this object; this steps
            // inside it, and the final ReadEndElement consumes its end tag.
            xmlReader.Read();

            xmlReader.ReadStartElement(DICTIONARY_START_ELEMENT);
            // WriteXml uses WriteFullEndElement, so even an empty dictionary has a separate end
            // tag for this loop to stop on, giving zero iterations.
            while (xmlReader.NodeType != XmlNodeType.EndElement)
            {
                xmlReader.ReadStartElement(ITEM_START_ELEMENT);

                TKey key = (TKey)keySerializer.Deserialize(xmlReader);
                TValue value = (TValue)valueSerializer.Deserialize(xmlReader);
                // Add throws on a duplicate key, so XML with a repeated key fails to load.
                Add(key, value);

                xmlReader.ReadEndElement();
                // This skips whitespace so that the NodeType test sees either the next Item or the
                // Dictionary end tag.
                xmlReader.MoveToContent();
            }

            // The first call closes Dictionary and the second closes the wrapper element entered
            // by Read above.
            xmlReader.ReadEndElement();
            xmlReader.ReadEndElement();
        }

        public void WriteXml(XmlWriter xmlWriter)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            xmlWriter.WriteStartElement(DICTIONARY_START_ELEMENT);
            var dictionaryEnumerator = (System.Collections.IDictionaryEnumerator)this.GetEnumerator();
            while (dictionaryEnumerator.MoveNext())
            {
                xmlWriter.WriteStartElement(ITEM_START_ELEMENT);
                keySerializer.Serialize(xmlWriter, dictionaryEnumerator.Key);
                valueSerializer.Serialize(xmlWriter, dictionaryEnumerator.Value);
                xmlWriter.WriteFullEndElement();
            }

            xmlWriter.WriteFullEndElement();
        }

        #endregion

        #endregion
    }
}
