using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;

namespace Dalvato.Tools.LayoutDesigner.Serialization
{
    /// <summary>
    /// Loads and saves a design surface as XML. A new surface starts from a root component of the
    /// given type; an opened one is rebuilt from its file. The file holds one Object element per
    /// component (type and site name), its Property elements, and the child controls' Objects. A
    /// property shown as Content (the widgets' Attributes) nests its own Properties; values are
    /// written with their type converter in the invariant culture, images and other serializable
    /// values as base64 (Binary). A file whose root is not an Object leaves the surface without a
    /// root component, which the designer reports as not being a layout.
    /// </summary>
    public class BasicLayoutXMLLoader : BasicDesignerLoader
    {
        private const string ObjectElement = "Object";
        private const string PropertyElement = "Property";
        private const string BinaryElement = "Binary";
        private readonly Type _rootComponentType;
        private readonly string _fileName;

        public BasicLayoutXMLLoader(Type rootComponentType)
        {
            _rootComponentType = rootComponentType;
        }

        public BasicLayoutXMLLoader(string fileName)
        {
            _fileName = fileName;
        }

        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            if (_fileName == null)
            {
                LoaderHost.CreateComponent(_rootComponentType);
                return;
            }

            XmlDocument document = new XmlDocument();
            document.Load(_fileName);
            XmlElement root = document.DocumentElement;
            if (root != null && root.Name == ObjectElement)
            {
                ReadObject(root, null);
            }
        }

        protected override void PerformFlush(IDesignerSerializationManager serializationManager)
        {
        }

        /// <summary>
        /// Writes the surface, from its root component down, to fileName.
        /// </summary>
        public void Save(string fileName, bool overwrite)
        {
            if (!overwrite && File.Exists(fileName))
            {
                throw new IOException(string.Format("{0} already exists", fileName));
            }
            XmlDocument document = new XmlDocument();
            document.AppendChild(WriteObject(document, LoaderHost.RootComponent));
            document.Save(fileName);
        }

        #region Writing
        private XmlElement WriteObject(XmlDocument document, IComponent component)
        {
            XmlElement node = document.CreateElement(ObjectElement);
            node.SetAttribute("type", component.GetType().AssemblyQualifiedName);
            node.SetAttribute("name", component.Site.Name);
            WriteProperties(document, node, component);

            Control control = component as Control;
            if (control != null)
            {
                foreach (Control child in control.Controls)
                {
                    if (child.Site != null && child.Site.Container == LoaderHost.Container)
                    {
                        node.AppendChild(WriteObject(document, child));
                    }
                }
            }
            return node;
        }

        private void WriteProperties(XmlDocument document, XmlElement parent, object value)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(value, new Attribute[] { DesignOnlyAttribute.No }))
            {
                if (property.Name == "Controls" || property.SerializationVisibility == DesignerSerializationVisibility.Hidden)
                {
                    continue;
                }

                object propertyValue = property.GetValue(value);
                if (propertyValue == null || propertyValue is IComponent)
                {
                    continue;
                }

                XmlElement node = document.CreateElement(PropertyElement);
                node.SetAttribute("name", property.Name);
                if (property.SerializationVisibility == DesignerSerializationVisibility.Content)
                {
                    WriteProperties(document, node, propertyValue);
                }
                else
                {
                    if (property.IsReadOnly || !property.ShouldSerializeValue(value))
                    {
                        continue;
                    }
                    if (!WriteValue(document, node, propertyValue))
                    {
                        continue;
                    }
                }
                parent.AppendChild(node);
            }
        }

        private static bool WriteValue(XmlDocument document, XmlElement node, object value)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(value);
            if (!(value is Image) && converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)))
            {
                node.InnerText = converter.ConvertToInvariantString(value);
                return true;
            }
            if (value.GetType().IsSerializable)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, value);
                    XmlElement binary = document.CreateElement(BinaryElement);
                    binary.InnerText = Convert.ToBase64String(stream.ToArray());
                    node.AppendChild(binary);
                }
                return true;
            }
            return false;
        }
        #endregion

        #region Reading
        private void ReadObject(XmlElement node, Control parent)
        {
            Type type = FindType(node.GetAttribute("type"));
            IComponent component = LoaderHost.CreateComponent(type, node.GetAttribute("name"));
            Control control = component as Control;
            if (parent != null && control != null)
            {
                parent.Controls.Add(control);
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                XmlElement element = child as XmlElement;
                if (element == null)
                {
                    continue;
                }
                if (element.Name == PropertyElement)
                {
                    ReadProperty(element, component);
                }
                else if (element.Name == ObjectElement)
                {
                    ReadObject(element, control);
                }
            }
        }

        private static void ReadProperty(XmlElement node, object instance)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(instance)[node.GetAttribute("name")];
            if (property == null)
            {
                return;
            }

            if (property.SerializationVisibility == DesignerSerializationVisibility.Content)
            {
                object content = property.GetValue(instance);
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child is XmlElement element && element.Name == PropertyElement && content != null)
                    {
                        ReadProperty(element, content);
                    }
                }
                return;
            }

            object value;
            XmlElement binary = node[BinaryElement];
            if (binary != null)
            {
                using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(binary.InnerText)))
                {
                    value = new BinaryFormatter().Deserialize(stream);
                }
            }
            else
            {
                value = property.Converter.ConvertFromInvariantString(node.InnerText);
            }
            property.SetValue(instance, value);
        }

        private static Type FindType(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type != null)
            {
                return type;
            }
            // A type saved by another version of its assembly is looked up by its full name.
            string fullName = typeName.Split(',')[0].Trim();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException(typeName);
        }
        #endregion
    }
}
