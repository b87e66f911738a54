using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Dalvato.Go.BusinessObjects.Xml
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    [XmlRoot(Namespace = "http://schemas.example/Televis/GraphicalDataViewer", IsNullable = false)]
    public class Layout
    {
        private ImageToExport backgroundField;
        private Title titleField;
        private List<Widget> widgetsField;
        private List<Aggregator> aggregatorsField;
        private string refreshField;
        private string canvasField;
        private string backgroundColorField;
        private ImageSizeMode backgroundSizeModeField;
        private string permissionField;
        private bool isDeviceScopedField;

        /// <remarks/>
        [XmlIgnore]
        public bool HasBackgoundBinary
        {
            get { return HasBackground && Background.Binary != null && Background.Binary.Length > 0; }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool HasBackground
        {
            get { return Background != null && !string.IsNullOrEmpty(Background.Source); }
        }

        /// <remarks/>
        [XmlIgnore]
        public RangeSet<int> Indexes
        {
            get { return new RangeSet<int>(Widgets.Select(w => w.NumericId), i => i + 1); }
        }

        /// <remarks/>
        [XmlIgnore]
        public int PollChevron
        {
            get
            {
                var vector = Refresh.Split('|');
                if (vector.Length < 2) return 0;
                return int.Parse(vector[1]);
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public int PollTime
        {
            get
            {
                var time = Refresh.Split('|');
                if (time[0].EndsWith("s")) // es. 5s
                {
                    return StringHelper.Right(time[0], 2).ToLowerInvariant() != "ms" 
                        ? 1*1000*int.Parse(StringHelper.ChopRight(time[0], 1)) 
                        : int.Parse(StringHelper.ChopRight(time[0], 2));
                }

                return 1000*int.Parse(time[0]);
            }
        }

        private readonly object _synch = new object();

        /// <remarks/>
        public Layout()
        {
            aggregatorsField = new List<Aggregator>();
            widgetsField = new List<Widget>();
            titleField = new Title();
            backgroundField = new ImageToExport();

            refreshField = "5s";
            backgroundColorField = "#FFFFFF";
            backgroundSizeModeField = ImageSizeMode.Center;
            permissionField = "1";
            isDeviceScopedField = false;

        }

        /// <remarks/>
        [XmlElement(Order = 0)]
        public ImageToExport Background
        {
            get { return backgroundField; }
            set { backgroundField = value; }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public Title Title
        {
            get { return titleField; }
            set { titleField = value; }
        }

        /// <remarks/>
        [XmlArray(Order = 2)]
        [XmlArrayItem(IsNullable = false)]
        public List<Widget> Widgets
        {
            get { return widgetsField; }
            set { widgetsField = value; }
        }

        /// <remarks/>
        [XmlArray(Order = 3)]
        [XmlArrayItem(typeof(Aggregator), IsNullable = false)]
        public List<Aggregator> Aggregators
        {
            get { return aggregatorsField; }
            set { aggregatorsField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue("5s")]
        public string Refresh
        {
            get { return refreshField; }
            set { refreshField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        public string Canvas
        {
            get { return canvasField; }
            set { canvasField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue("#FFFFFF")]
        public string BackgroundColor
        {
            get { return backgroundColorField; }
            set { backgroundColorField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(ImageSizeMode.Center)]
        public ImageSizeMode BackgroundSizeMode
        {
            get { return backgroundSizeModeField; }
            set { backgroundSizeModeField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue("1")]
        public string Permission
        {
            get { return permissionField; }
            set { permissionField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool IsDeviceScoped
        {
            get { return isDeviceScopedField; }
            set { isDeviceScopedField = value; }
        }

        private static System.Xml.Serialization.XmlSerializer serializer;

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(Layout));
                }
                return serializer;
            }
        }


        public virtual string Serialize()
        {
            using (var memory = new MemoryStream())
            using (var reader = new StreamReader(memory))
            {
                try
                {
                    Serializer.Serialize(memory, this);
                    memory.Seek(0, System.IO.SeekOrigin.Begin);
                    return reader.ReadToEnd();
                }
                finally
                {
                    if (reader != null) reader.Dispose();
                    if (memory != null) memory.Dispose();
                }
            }
        }

        public static bool Deserialize(string xml, out Layout obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out Layout obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static Layout Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                return ((Layout)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }

        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName)
        {
            StreamWriter sw = null;
            try
            {
                var xml = Serialize();

                var info = new System.IO.FileInfo(fileName);

                sw = info.CreateText();
                sw.WriteLine(xml);
                sw.Close();
            }
            finally
            {
                if (sw != null) sw.Dispose();
            }

            GC.GetTotalMemory(false);
            GC.Collect();
            GC.GetTotalMemory(true);
        }

        public virtual void SaveToFileSavingMemory(string fileName)
        {
            using (var memory = new MemoryStream())
            {
                Serializer.Serialize(memory, this);
                using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    memory.WriteTo(fs);
                    fs.Close();
                }
                memory.Close();
            }

            GC.GetTotalMemory(false);
            GC.Collect();
            GC.GetTotalMemory(true);
        }

        public static bool LoadFromFile(string fileName, out Layout obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out Layout obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static Layout LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                var xml = sr.ReadToEnd();
                sr.Close();

                file.Close();

                return Deserialize(xml);
            }
            finally
            {
                if (file != null) file.Dispose();
                if (sr != null) sr.Dispose();
            }
        }
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlRoot(Namespace = "http://schemas.example/Televis/GraphicalDataViewer", IsNullable = true)]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class Widget
    {
        private Caption captionField;
        private WidgetType specificField;
        private string deviceField;
        private string resourceField;
        private string parameterField;
        private string idField;
        private string positionField;
        private string sizeField;
        private string zIndexField;
        private string tooltipField;
        private string linkField;

        /// <remarks/>
        [XmlIgnore]
        public Rectangle Bounds
        {
            get
            {
                var result = false;
                var position = Position.Split(';');
                var size = Size.Split(';');
                var x = TryParseExtension.TryParse(position[0], 0, ref result);
                var y = TryParseExtension.TryParse(position[1], 0, ref result);

                var width = TryParseExtension.TryParse(size[0], 40, ref result);
                var height = TryParseExtension.TryParse(size[1], 20, ref result);

                return new Rectangle(x, y, width, height);
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public Rectangle CaptionBounds
        {
            get
            {
                if (Specific.Item is Label) return Bounds;

                var image = Specific.Item as Image;
                var bounds = Bounds;
                var caption = Caption.Size.Split(';');
                var result = false;
                var width = TryParseExtension.TryParse(caption[0], 40, ref result);
                var height = TryParseExtension.TryParse(caption[1], 20, ref result);

                var border = image != null ? image.NumericBorderWidth : 0;

                int left;
                switch (Caption.Position)
                {
                    case CaptionPosition.Left:
                        left = bounds.Left - width;
                        break;
                    case CaptionPosition.Right:
                        left = bounds.Right + 2 * border;
                        break;
                    case CaptionPosition.Top:
                    case CaptionPosition.Bottom:
                        left = bounds.Left + border + (bounds.Width - width) / 2;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                int top;
                switch (Caption.Position)
                {
                    case CaptionPosition.Top:
                        top = bounds.Top - height;
                        break;
                    case CaptionPosition.Left:
                    case CaptionPosition.Right:
                        top = bounds.Top + border + (bounds.Height - height) / 2;
                        break;
                    case CaptionPosition.Bottom:
                        top = bounds.Bottom + 2 * border;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                return new Rectangle(left, top, width, height);
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public Rectangle ContainerBounds
        {
            get
            {
                var device = Bounds;
                var caption = CaptionBounds;
                var left = Math.Min(device.Left, caption.Left);
                var top = Math.Min(device.Top, caption.Top);
                var right = Math.Max(device.Right, caption.Right);
                var bottom = Math.Max(device.Bottom, caption.Bottom);

                return new Rectangle(left, top, right - left, bottom - top);
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool HasNullCaption
        {
            get { return CaptionBounds.Width == 0 || CaptionBounds.Height == 0; }
        }

        /// <remarks/>
        [XmlIgnore]
        public int NumericId
        {
            get { return Convert.ToInt32(Id); }
            set { Id = value.ToString(); }
        }

        /// <remarks/>
        [XmlIgnore]
        public int NumericZIndex
        {
            get { return Convert.ToInt32(ZIndex); }
            set { ZIndex = value.ToString(); }
        }

        [XmlIgnore] 
        public object Tag { get; set; }

        /// <remarks/>
        public Widget()
        {
            specificField = new WidgetType();
            captionField = new Caption();

            // default values
            positionField = "0;0";
            sizeField = "80;20";
            zIndexField = "0";
        }

        /// <remarks/>
        [XmlElement(Order = 0)]
        public Caption Caption
        {
            get { return captionField; }
            set { captionField = value; }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public WidgetType Specific
        {
            get { return specificField; }
            set { specificField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        public string Device
        {
            get { return deviceField; }
            set { deviceField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        public string Resource
        {
            get { return resourceField; }
            set { resourceField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        public string Parameter
        {
            get { return parameterField; }
            set { parameterField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "nonNegativeInteger")]
        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue("0;0")]
        public string Position
        {
            get { return positionField; }
            set { positionField = value; }
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue("80;20")]
        public string Size
        {
            get { return sizeField; }
            set { sizeField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "integer")]
        [DefaultValue("0")]
        public string ZIndex
        {
            get { return zIndexField; }
            set { zIndexField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        public string Tooltip
        {
            get { return tooltipField; }
            set { tooltipField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        public string Link
        {
            get { return linkField; }
            set { linkField = value; }
        }


        private static System.Xml.Serialization.XmlSerializer serializer;

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(Widget));
                }
                return serializer;
            }
        }


        public virtual string Serialize()
        {
            StreamReader sr = null;
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                Serializer.Serialize(ms, this); 
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                sr = new StreamReader(ms);
                return sr.ReadToEnd();
            }
            finally
            {
                if (sr != null) sr.Dispose();
                if (ms != null) ms.Dispose();
            }
        }

        public static bool Deserialize(string xml, out Widget obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out Widget obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static Widget Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                return ((Widget)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }

        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName)
        {
            StreamWriter sw = null;
            try
            {
                var xml = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                sw = xmlFile.CreateText();
                sw.WriteLine(xml);
                sw.Close();
            }
            finally
            {
                if (sw != null) sw.Dispose();
            }
        }

        public static bool LoadFromFile(string fileName, out Widget obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out Widget obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static Widget LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xml = sr.ReadToEnd();
                sr.Close();

                file.Close();

                return Deserialize(xml);
            }
            finally
            {
                if (file != null) file.Dispose();
                if (sr != null) sr.Dispose();
            }
        }
    }


}
