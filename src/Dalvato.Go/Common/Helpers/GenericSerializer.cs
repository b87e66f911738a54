/*
 * Converts objects to and from XML text with XmlSerializer, giving default(T) or an empty string
 * on any failure instead of throwing. Both directions can rename the root element, and Serialize
 * caches the serializers it builds for a custom root.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Dalvato.Go.Common.Helpers
{
	public static class GenericSerializer
	{
		private static XmlSerializerNamespaces _emptyNamespace;

		private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> _rootSerializers =
			new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();

		private static XmlSerializer GetRootSerializer(Type type, XmlRootAttribute xmlRoot)
		{
			// The key holds only the type and element name, so the first caller's XmlRootAttribute
			// is kept; Serialize always passes IsNullable true and no namespace, so the cached
			// entries agree.
			return _rootSerializers.GetOrAdd(Tuple.Create(type, xmlRoot.ElementName),
				key => new XmlSerializer(key.Item1, xmlRoot));
		}

		private static XmlSerializerNamespaces EmptyNamespace
		{
			get
			{
				if (_emptyNamespace != null)
					return _emptyNamespace;

				_emptyNamespace = new XmlSerializerNamespaces();
				// Mapping the empty prefix to the empty namespace stops xmlns:xsi and xmlns:xsd
				// from being written on the root.
				_emptyNamespace.Add("", "");
				return _emptyNamespace;
			}
		}

		public static T Deserialize<T>(string xml, string root = null)
		{
			var serializer = new XmlSerializer(typeof(T));
			var result = default(T);
			// Only the exact empty string returns here; a null input fails inside one of the try
			// blocks below and also ends as default(T).
			if (xml == string.Empty)
				return result;

			if (!string.IsNullOrEmpty(root))
			{
				try
				{
					var xmlDoc = new XmlDocument();
					// Loading only reads the root name, e.g. with root "Item", <Device
					// id="1"></Device> becomes <Item id="1"></Item>; invalid XML returns
					// default(T).
					xmlDoc.LoadXml(xml);
					// Takes the name of the root element.
					var oldRoot = xmlDoc.DocumentElement.Name;
					// Plain text replacement: it also renames any nested element with the same name.
					xml = xml.Replace("<" + oldRoot + " ", "<" + root + " ")
							 .Replace("<" + oldRoot + ">", "<" + root + ">")
							 .Replace("<" + oldRoot + "/>", "<" + root + "/>")
							 .Replace("</" + oldRoot + ">", "</" + root + ">");
				}
				catch
				{
					return result;
				}
			}
			try
			{
				result = (T)serializer.Deserialize(new StringReader(xml)); }
			catch (Exception)
			{
			}

			return result;
		}

		public static string Serialize<T>(T instance, string alternativeRoot = null, bool omitXmlRoot = false)
		{

			string result = string.Empty;

			try
			{
				var xmlOutput = new StringBuilder();

				var xmlRoot = new XmlRootAttribute(alternativeRoot)
				{
					IsNullable = true
				};

                // omitXmlRoot controls only the XML declaration; the root element is still
                // written.
                using (var xmlWriter = XmlWriter.Create(xmlOutput,
                    new XmlWriterSettings()
                    {
                        OmitXmlDeclaration = omitXmlRoot,
                        Indent = true,
                    }))
                {
                    // XmlSerializer objects built with a custom root are not cached by the
                    // framework, so they are kept here per type and root name.
                    var serializer = !string.IsNullOrEmpty(alternativeRoot)
						? GetRootSerializer(typeof(T), xmlRoot)
						: new XmlSerializer(typeof(T));

					serializer.Serialize(xmlWriter, instance, EmptyNamespace);
				}

				result = xmlOutput.ToString();
			}
			catch (Exception)
			{

			}

			return result;
		}
	}
}
