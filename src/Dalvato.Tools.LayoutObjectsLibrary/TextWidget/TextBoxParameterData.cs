/*
 * Property-grid data for a parameter text box. It adds hidden link, resource and command strings
 * to TextBoxDataBase. TextPosition always reads Top, because its setter discards the value.
 */
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    [TypeConverter(typeof(UniversalTypeConverter<TextBoxParameterData>))]
    [DefaultProperty("Text")]
    public class TextBoxParameterData : TextBoxDataBase, ITextData
    {
        [Browsable(false)]
        public string LinkRef { get; set; }

        [Browsable(false)]
        public CaptionPosition TextPosition
        {
            get { return CaptionPosition.Top; }
            set { }
        }

        [Browsable(false)]
        public string TextResource { get; set; }

        [Browsable(false)]
        public string TextCommand { get; set; }
    }
}
