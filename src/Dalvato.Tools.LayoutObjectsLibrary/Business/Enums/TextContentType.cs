/*
 * Kinds of content a text element can show, each carrying a Description with its readable label.
 */
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Enums
{
    public enum TextContentType
    {
        [Description("Value")]
        Value = 0,

        [Description("Measure Unit")]
        MeasureUnit = 1,

        [Description("ID")]
        Id = 2,

        [Description("Name")]
        Name = 3
    }
}
