/*
 * Holds the saved state of a digital resource widget as an object XmlSerializer can write:
 * container geometry, the text box's place, content, font and colours, the picture box's geometry,
 * image and border, and the multi-state list with its default image. Font, Color, Image and the
 * multi-state list are marked XmlIgnore and paired with string properties that convert them on
 * each get and set. The multi-state list is stored as base64 of a BinaryFormatter payload. Reading
 * it back goes through a nested binder that limits which types may be created.
 */
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using System;
using System.ComponentModel;
using System.Drawing;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget
{
    /// <summary>
    /// The XmlElement names form the stored format, including the TexBox spellings. Renaming a C#
    /// property is harmless, but changing an element name makes earlier saved layouts load with
    /// that value left at its default, because XmlSerializer skips elements it does not recognise.
    /// </summary>
    [XmlRoot("DigitalResourceDataSerializable")]
    public class DigitalResourceDataSerializable : ControlSerializable<DigitalResourceDataSerializable>, IContainerDataSerializable, ITextDataSerializable, IPictureDataSerializable, IMultiStateDataSerializable
    {
        #region Container XmlSerializable

        [XmlElement("ContainerLocation")]
        public Point ContainerLocation { get; set; }

        [XmlElement("ContainerSize")]
        public Size ContainerSize { get; set; }

        #endregion

        #region Text XmlSerializable

        [XmlElement("TexBoxLocation")]
        public Point TexBoxLocation { get; set; }

        [XmlElement("TexBoxPosition")]
        public CaptionPosition TexBoxPosition { get; set; }

        [XmlElement("TexBoxText")]
        public string TexBoxText { get; set; }

        [XmlElement("TextBoxContent")]
        public CaptionContent TextBoxContent { get; set; }

        [XmlElement("TextBoxContentAlign")]
        public HorizontalAlignment TextBoxContentAlign { get; set; }

        [XmlIgnore]
        public Font TextBoxFont { get; set; }

        /// <summary>
        /// A null font writes no element. Otherwise the converter's parameterless overloads format
        /// and parse with the current culture, so a layout saved under one culture's list separator
        /// may not parse the same way under another.
        /// </summary>
        [XmlElement("TextBoxFontSerializable")]
        public string FontSerializable
        {
            get
            {
                if (this.TextBoxFont == null)
                    return null;
                return TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(this.TextBoxFont);
            }
            set
            {
                if (value == null)
                {
                    this.TextBoxFont = null;
                    return;
                }

                TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(Font));
                this.TextBoxFont = (Font)fontConverter.ConvertFromString(value);
            }
        }

        [XmlIgnore]
        public Color TextBoxColor { get; set; }

        /// <summary>
        /// Getter and setter must stay on the same LayoutHelper conversion pair so a colour read
        /// back matches the one written.
        /// </summary>
        [XmlElement("TextBoxColorSerializable")]
        public string ColorSerializable
        {
            get
            {
                return LayoutHelper.ConvertColorToHtmlColor(this.TextBoxColor);
            }
            set
            {
                this.TextBoxColor = LayoutHelper.ConvertColorFromHtmlColor(value);
            }
        }

        [XmlElement("TexBoxSize")]
        public Size TexBoxSize { get; set; }

        [XmlIgnore]
        public Color TextBoxBackgroundColor { get; set; }

        [XmlElement("TextBoxBackgroundColorSerializable")]
        public string TextBoxBackgroundColorSerializable
        {
            get
            {
                return LayoutHelper.ConvertColorToHtmlColor(this.TextBoxBackgroundColor);
            }
            set
            {
                this.TextBoxBackgroundColor = LayoutHelper.ConvertColorFromHtmlColor(value);
            }
        }

        [XmlElement("TextTooltip")]
        public string TextTooltip { get; set; }

        [XmlElement("TextBoxDevice")]
        public string TextBoxDevice { get; set; }

        [XmlElement("TextBoxResource")]
        public string TextBoxResource { get; set; }

        [XmlElement("LinkRef")]
        public string LinkRef { get; set; }

        [XmlElement("ParameterLabel")]
        public string ParameterLabel { get; set; }

        [XmlElement("CommandLabel")]
        public string CommandLabel { get; set; } 

        #endregion

        #region Picture XmlSerializable

        //Location

        [XmlElement("PictureBoxLocation")]
        public Point PictureBoxLocation { get; set; }

        //Size

        [XmlElement("PictureBoxSize")]
        public Size PictureBoxSize { get; set; }

        //Picture

        [XmlIgnore]
        public Image Picture { get; set; }

        /// <summary>
        /// Carries Picture as base64 text from LayoutHelper; a null Picture writes no element.
        /// </summary>
        [XmlElement("PictureSerialized")]
        public string PictureSerialized
        {
            get
            {
                if (this.Picture == null)
                    return null;

                return LayoutHelper.SerializeImageToBase64(this.Picture);

            }
            set
            {
                if (value == null)
                    this.Picture = null;

                this.Picture = LayoutHelper.DeserializeImageFromBase64(value);
            }
        }

        //Size

        [XmlElement("PanelSize")]
        public Size PanelSize { get; set; }

        //Size

        [XmlElement("PictureSize")]
        public Size PictureSize { get; set; }

        //Size Mode

        [XmlElement("PictureSizeMode")]
        public PictureBoxSizeMode PictureSizeMode { get; set; }

        //Image name

        [XmlElement("PictureName")]
        public string PictureName { get; set; }

        //BorderSize

        [XmlElement("PictureBorderSize")]
        public int PictureBorderSize { get; set; }

        //BorderColor

        [XmlIgnore]
        public Color PictureBorderColor { get; set; }

        [XmlElement("PictureBorderColorSerializable")]
        public string PictureBorderColorSerializable
        {
            get
            {
                return LayoutHelper.ConvertColorToHtmlColor(this.PictureBorderColor);
            }
            set
            {
                this.PictureBorderColor = LayoutHelper.ConvertColorFromHtmlColor(value);
            }
        }

        //ImagePattern

        [XmlElement("ImagePattern")]
        public string ImagePattern { get; set; }  

        #endregion

        #region MultiState

        [XmlElement("Pattern")]
        public string Pattern { get; set; }
         

        //MultiState

        [XmlIgnore]
        public ListMultiStateData MultiState { get; set; }

        /// <summary>
        /// A null MultiState, a null inner list and an empty list all write nothing. A reloaded
        /// object therefore cannot tell these three apart.
        /// </summary>
        [XmlElement("MultiStateSerializable")]
        public string MultiStateSerializable
        {
            get
            {
                if (this.MultiState == null || this.MultiState.listOfMultiStateData == null || this.MultiState.listOfMultiStateData.Count == 0)
                    return null;

                // Only the inner List<MultiStateData> is serialized, not its ListMultiStateData
                // wrapper; the setter builds a new wrapper around the list it reads.
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                binaryFormatter.Serialize(ms, this.MultiState.listOfMultiStateData);
                return System.Convert.ToBase64String(ms.ToArray());

            }
            set
            {
                if (value == null)
                {
                    this.MultiState = null;
                    return;
                }

                byte[] b = System.Convert.FromBase64String(value);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // The binder must be set before Deserialize runs. Every type named in the payload,
                // including the List<MultiStateData> root, is resolved through it, and a refused
                // type throws SerializationException.
                binaryFormatter.Binder = new MultiStateSerializationBinder();

                MemoryStream ms = new MemoryStream(b);
                this.MultiState = new ListMultiStateData();
                // The cast needs the payload's root to be a List<MultiStateData>; any other root
                // that passes the binder fails here with InvalidCastException.
                this.MultiState.listOfMultiStateData = (System.Collections.Generic.List<MultiStateData>)binaryFormatter.Deserialize(ms);
            }
        }

        //imageDefault

        [XmlIgnore]
        public Image DefaultImage { get; set; }

        /// <summary>
        /// Same base64 scheme, and the same null check in the getter, as PictureSerialized.
        /// </summary>
        [XmlElement("DefaultImageSerializable")]
        public string DefaultImageSerializable
        {
            get
            {
                if (this.DefaultImage == null)
                    return null;

                return LayoutHelper.SerializeImageToBase64(this.DefaultImage);

            }
            set
            {
                if (value == null)
                    this.DefaultImage = null;

                this.DefaultImage = LayoutHelper.DeserializeImageFromBase64(value);
            }
        }

        [XmlElement("DefaultImageName")]
        public string DefaultImageName { get; set; }

        #endregion

        #region Serialization Binder

        /// <summary>
        /// Resolves each type named in a multi-state payload and returns it only if IsAllowed
        /// accepts it.
        /// </summary>
        private sealed class MultiStateSerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes GetType return null for a name it cannot resolve instead of
                // throwing, so unknown and refused types end in the same SerializationException.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }

            /// <summary>
            /// Breaks a type into its parts before judging it. For List&lt;MultiStateData&gt;, the
            /// argument MultiStateData passes by its assembly. The definition List&lt;&gt; then
            /// passes as a core-library type in System.Collections.Generic, so the whole type is
            /// accepted.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, so MultiStateData[] passes and an array
                // of a refused type fails.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());

                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                            return false;
                    }
                    // Once all arguments pass, the open definition is what the rules below check.
                    type = type.GetGenericTypeDefinition();
                }

                // Delegates are refused even when their assembly would be allowed. The holder type
                // is matched by name because it is internal and cannot be named with typeof.
                if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                    return false;

                // Enums and primitives pass from any assembly, since this check comes before the
                // assembly rules.
                if (type.IsEnum || type.IsPrimitive)
                    return true;

                System.Reflection.Assembly assembly = type.Assembly;
                // Both of these assemblies are allowed in full.
                if (assembly == typeof(MultiStateData).Assembly || assembly == typeof(Image).Assembly)
                    return true;

                // From the assembly that defines object, only the System and
                // System.Collections.Generic namespaces pass; any other assembly falls through to
                // false.
                if (assembly == typeof(object).Assembly)
                    return type.Namespace == "System" || type.Namespace == "System.Collections.Generic";

                return false;
            }
        }

        #endregion
    }
}
