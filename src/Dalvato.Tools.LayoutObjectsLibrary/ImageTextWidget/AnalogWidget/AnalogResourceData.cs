/*
 * Data object for the analog control, adding three string properties to AnalogResourceDataBase.
 * DefaultProperty makes IsHorizontal the property first selected in a property grid.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

using Dalvato.Go.BusinessObjects.Xml;

using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget
{
    /// <summary>
    /// Dati associati all'unità grafica Analogica
    /// </summary>
    [TypeConverter(typeof(UniversalTypeConverter<AnalogResourceData>))]
    [DefaultProperty("IsHorizontal")]
    public class AnalogResourceData : AnalogResourceDataBase, ITextData
    {
        /// <summary>
        /// Browsable(false) hides these from the grid, and CloneAnalogResourceProperties copies
        /// them only when evaluateOnlyVisible is false.
        /// </summary>
        [Browsable(false)]
        public string LinkRef { get; set; }


        [Browsable(false)]
        public string TextParameter { get; set; }


        [Browsable(false)]
        public string TextCommand { get; set; }
    }
}
