/*
 * Data object behind the digital widget: it extends its base with three string properties kept out
 * of the property grid and uses a generic type converter for display in the grid.
 */
using System.ComponentModel;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;

[TypeConverter(typeof(UniversalTypeConverter<DigitalResourceData>))]
[DefaultProperty("Pattern")]
public class DigitalResourceData : DigitalResourceDataBase, ITextData
{
    [Browsable(false)] public string LinkRef { get; set; }

    [Browsable(false)] public string TextParameter { get; set; }

    [Browsable(false)] public string TextCommand { get; set; }
}
