/*
 * Property-grid data for a plain text box. It adds hidden command and parameter strings to
 * TextBoxDataBase. The caption position is fixed at Top, because its setter ignores every
 * assignment.
 */
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    [TypeConverter(typeof(UniversalTypeConverter<TextBoxData>))]
    [DefaultProperty("Text")]
    public class TextBoxData : TextBoxDataBase, ITextData
    {
        [Browsable(false)]
        public CaptionPosition TextPosition
        {
            get { return CaptionPosition.Top; }
            set { }
        }

        [Browsable(false)]
        public string TextCommand { get; set; }

        [Browsable(false)]
        public string TextParameter { get; set; }
    }
}
