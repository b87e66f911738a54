/*
 * Holds the settings of a command text box for the property grid. It extends TextBoxDataBase with
 * link, content, resource and parameter strings, all hidden from the grid. The caption position is
 * fixed at Top.
 */
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    [TypeConverter(typeof(UniversalTypeConverter<TextBoxCommandData>))]
    [DefaultProperty("Text")]
    public class TextBoxCommandData : TextBoxDataBase, ITextData
    {
        [Browsable(false)]
        public string LinkRef { get; set; }

        [Browsable(false)]
        public CaptionPosition TextPosition
        {
            get { return CaptionPosition.Top; }
            // The setter discards its value, so TextPosition reads Top whatever is assigned.
            set { }
        }

        [Browsable(false)]
        public string TextContent { get; set; }

        [Browsable(false)]
        public string TextResource { get; set; }

        [Browsable(false)]
        public string TextParameter { get; set; }
    }
}
