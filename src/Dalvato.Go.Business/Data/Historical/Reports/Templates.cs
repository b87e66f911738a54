/*
 * Loads the historical and real-time report templates from an XML file, and falls back to a
 * default set when the file is missing, unreadable, empty or does not deserialize. A
 * ReportTemplate owns a custom header, a footer, a table header, table rows and a list of custom
 * values. Each of these children gets a Parent link back to the template, which lets a child's
 * font take empty attributes from the template's font. The links are set by property setters, by
 * lazy getters and, for the list, on every read, so objects built by the XML serializer end up
 * wired the same way as objects built in code.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Serialization;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Data.Historical.Reports
{
    [XmlType(AnonymousType = true)]
    [XmlRoot("reportTemplates", Namespace = "", IsNullable = false)]
    public class ReportTemplates
    {
        #region Members

        private static ReportTemplates current;

        private ReportTemplate _historical;

        private ReportTemplate _realTime;

        /// <summary>
        /// Loads the templates on first access and caches them in the static field; Load replaces
        /// the cached value.
        /// </summary>
        public static ReportTemplates Current => current ?? (current = LoadOrDefault());

        public static ReportTemplates Default
        {
            get
            {
                // A new instance is built on every call, so callers can modify the result without
                // affecting other callers.
                var result = new ReportTemplates();
                result.Historical.AddDefaultGlyphs();
                result.RealTime.AddDefaultGlyphs();
                return result;
            }
        }

        /// <summary>
        /// Historical report template.
        /// </summary>
        [XmlElement("historical")]
        public ReportTemplate Historical
        {
            get => _historical ?? (_historical = new ReportTemplate());
            set => _historical = value;
        }

        /// <summary>
        /// Real time report template.
        /// </summary>
        [XmlElement("realTime")]
        public ReportTemplate RealTime
        {
            // Real-time templates default to portrait, while historical ones keep the landscape
            // value set by the ReportTemplate constructor.
            get => _realTime ?? (_realTime = new ReportTemplate { Orientation = Orientation.Vertical });
            set => _realTime = value;
        }

        #endregion

        public static void Load()
        {
            // The initialization step is recorded before loading, so it appears even when loading
            // falls back to defaults.
            InitializationMonitor.Instance.Append(Init.LoadReportTemplates);
            current = LoadOrDefault();
        }

        #region Functions

        private static ReportTemplates LoadOrDefault()
        {
            ReportTemplates result = null;

            if (File.Exists(Paths.ReportTemplatePath))
            {
                string text;
                try
                {
                    // A read failure such as a locked file is treated like an empty file and leads
                    // to the default path below.
                    text = File.ReadAllText(Paths.ReportTemplatePath);
                }
                catch
                {
                    text = null;
                }

                // The deserializer's result can still be null, which is handled by the check
                // below.
                if (!string.IsNullOrEmpty(text))
                    result = GenericSerializerXml.Deserialize<ReportTemplates>(text);
            }

            if (result != null)
                return result;

            // Whatever file failed to produce templates is removed, then a fresh default file is
            // written in its place.
            FileSystemHelper.SafeDelete(Paths.ReportTemplatePath);

            if (!Directory.Exists(Paths.ReportTemplateCustomizationFolder))
                Directory.CreateDirectory(Paths.ReportTemplateCustomizationFolder);

            // Default is evaluated twice, so the written object and the returned object are
            // separate instances with equal content.
            GenericSerializerXml.Write(Default, Paths.ReportTemplatePath);

            return Default;
        }

        #endregion
    }

    [XmlType(AnonymousType = true)]
    public class TableRows : IFontProvider
    {
        /// <summary>
        /// Alternating row background colours for even and odd rows.
        /// </summary>
        public const string DefaultEvenColor = "#C8C8C8";

        public const string DefaultOddColor = "#FFFFFF";

        [XmlAttribute("dateFormat")]
        public string DateFormat { get; set; } = "dd/MM";

        [XmlAttribute("even")]
        public string Even { get; set; } = DefaultEvenColor;

        [XmlAttribute("odd")]
        public string Odd { get; set; } = DefaultOddColor;

        [XmlAttribute("timeFormat")]
        public string TimeFormat { get; set; } = "HH:mm:ss";

        private ReportFont _font;

        [XmlElement("font")]
        public ReportFont Font
        {
            // If Parent is still null here, the font's FallBack getter substitutes its built-in
            // default provider.
            get => _font ?? (_font = new ReportFont { FallBack = Parent });
            set => _font = value;
        }

        private ReportTemplate _parent;

        [XmlIgnore]
        public ReportTemplate Parent
        {
            get => _parent;
            set
            {
                _parent = value;
                // Reassigning Parent also retargets the fallback of a font that the serializer
                // assigned before Parent was set.
                Font.FallBack = _parent;
            }
        }
    }

    [XmlType(AnonymousType = true)]
    public class ReportTemplate : IDeepCloneable<ReportTemplate>, IFontProvider
    {
        public ReportTemplate()
        {
            Orientation = Orientation.Horizontal;
            Gap = 5;
            Margin = 20;
        }

        private CustomHeader _customHeader;

        [XmlElement("customHeader")]
        public CustomHeader CustomHeader
        {
            // A header created lazily is linked to this template immediately; an assigned null is
            // kept as null until the next read recreates it.
            get => _customHeader ?? (_customHeader = new CustomHeader { Parent = this });
            set
            {
                _customHeader = value;
                if (_customHeader != null) _customHeader.Parent = this;
            }
        }

        private List<CustomValue> _customValues;

        [XmlArray("customValues")]
        [XmlArrayItem("customValue", typeof(CustomValue), IsNullable = false)]
        public List<CustomValue> CustomValues
        {
            get
            {
                // Parents are reapplied on every read because items can be added to the list
                // directly without passing through any setter.
                if (_customValues == null)
                    _customValues = new List<CustomValue>();
                else
                    UpdateCustomValuesParents();

                return _customValues;
            }
            set => _customValues = value;
        }

        private ReportFont _font;
        [XmlElement("font")]
        public ReportFont Font
        {
            // The template font has no explicit FallBack, so its empty attributes come from the
            // built-in defaults (black, size 8, normal style).
            get => _font ?? (Font = new ReportFont());
            set => _font = value;
        }
        [XmlIgnore]
        public IEnumerable<string> FontFamilies
        {
            get
            {
                // The set removes duplicates. Family is lowercased and never empty, so "Arial" and
                // "arial" count once; the header and footer fonts are not collected.
                Set<string> families = new Set<string>
                {
                    Font.Family,
                    TableHeader.Font.Family,
                    TableRows.Font.Family
                };

                foreach (var customValue in CustomValues)
                    families.Add(customValue.Font.Family);

                return families;
            }
        }

        private Footer _footer;

        [XmlElement("footer")]
        public Footer Footer
        {
            get => _footer ?? (_footer = new Footer { Parent = this });
            set
            {
                _footer = value;
                if (_footer != null) _footer.Parent = this;
            }
        }

        [XmlAttribute("gap")]
        public int Gap { get; set; }

        [XmlAttribute("margin")]
        public int Margin { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlIgnore]
        public Orientation Orientation
        {
            get
            {
                // The check ignores case: "Landscape" or "horizontal" gives Horizontal, while
                // "portrait" or any other text gives Vertical.
                var orientation = OrientationAsString.ToLowerInvariant();
                switch (orientation)
                {
                    case "landscape":
                    case "horizontal":
                        return Orientation.Horizontal;
                }
                return Orientation.Vertical;
            }
            // Only the landscape/portrait spellings are ever written back.
            set => OrientationAsString = value == Orientation.Horizontal ? "landscape" : "portrait";
        }

        /// <summary>
        /// With this DefaultValue, XmlSerializer leaves out the attribute when the value is
        /// "landscape", and the constructor restores it on read.
        /// </summary>
        [XmlAttribute("orientation")]
        [System.ComponentModel.DefaultValue("landscape")]
        public string OrientationAsString { get; set; }

        private TableHeader _tableHeader;

        [XmlElement("tableHeader")]
        public TableHeader TableHeader
        {
            get => _tableHeader ?? (_tableHeader = new TableHeader { Parent = this });
            set
            {
                _tableHeader = value;
                if (_tableHeader != null)
                    _tableHeader.Parent = this;
            }
        }

        private TableRows _tableRows;

        [XmlElement("tableRows")]
        public TableRows TableRows
        {
            get => _tableRows ?? (_tableRows = new TableRows
            {
                Parent = this
            });
            set
            {
                _tableRows = value;
                if (_tableRows != null)
                    _tableRows.Parent = this;
            }
        }

        #region Functions

        public void AddDefaultGlyphs()
        {
            // One font instance is shared by all three glyphs, so changing the size of one changes
            // all of them.
            var biggerFont = new ReportFont { Size = 10 };
            CustomValues.Add(new CustomValue { Font = biggerFont, Original = "Active", Substitute = "1"});
            CustomValues.Add(new CustomValue { Font = biggerFont, Original = "Acknowledged", Substitute = "1" });
            CustomValues.Add(new CustomValue { Font = biggerFont, Original = "Sleeping", Substitute = "0" });
        }

        public CustomValue CheckCustomValue(string text)
        {
            if (text == null)
                return null;
            // Returns the first entry in list order whose Original is a case-sensitive substring
            // of the text. For example, "Inactive" contains "Active" and therefore maps to "1".
            return CustomValues.FirstOrDefault(customValue => text.Contains(customValue.Original));
        }

        /// <summary>
        /// Deep clone ReportTemplate object.
        /// </summary>
        public ReportTemplate DeepClone()
        {
            // The clone is made by an XML round trip, so members marked XmlIgnore are not copied,
            // and parent links are rebuilt by the setters during deserialization.
            var xml = GenericSerializerXml.Serialize(this);
            var reportTemplate = GenericSerializerXml.Deserialize<ReportTemplate>(xml);
            return reportTemplate;
        }

        private void UpdateCustomValuesParents()
        {
            if (_customValues == null)
                return;

            // Reassigning Parent on every item is harmless, because the same template is set each
            // time.
            foreach (var value in _customValues)
                value.Parent = this;
        }

        #endregion
    }
}
