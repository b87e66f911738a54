/*
 * Contract for a control's container settings as shown in the property grid: name, location, size,
 * back colour, layout-area width and height, and link target. Its attributes set the display name,
 * description and category through the project's localizing attribute classes. Name and back
 * colour are hidden from the grid, and the other members are shown. AggregateControl.RefreshData
 * matches notifications by these exact property names, so renaming one here needs the matching
 * string changed there.
 */
using System.Drawing;

using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;

using System.Drawing.Design;
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    public interface IContainerData
    {
        #region Properties
        [Browsable(false)]
        [ContainerName_DisplayName("Container Name")]
        [ContainerName_Description("Name of the Layout Area")]
        [Container_Category("Container")]
        string ContainerName { get; set; }

        [Browsable(true)]
        [ContainerLocation_DisplayName("Container Location")]
        [ContainerLocation_Description("Location of control's container")]
        [Container_Category("Container")]
        Point ContainerLocation { get; set; }

        [Browsable(true)]
        [ContainerSize_DisplayName("Container Size")]
        [ContainerSize_Description("Size of control's container")]
        [Container_Category("Container")]
        Size ContainerSize { get; set; }

        [Browsable(false)]
        [ContainerBackcolor_DisplayName("Container BackColor")]
        [ContainerBackcolor_Description("Backcolor of container")]
        [Container_Category("Container")]
        Color ContainerBackColor { get; set; }

        /// <summary>
        /// Width and height share the AreaEditor for editing in the grid and are explicitly marked
        /// for designer code serialization.
        /// </summary>
        [Browsable(true)]
        [ContainerAreaWidth_DisplayName("Layout Area Width")]
        [ContainerAreaWidth_Description("Width of the Layout Area")]
        [Editor(typeof(AreaEditor), typeof(UITypeEditor))]
        [Container_Category("Container")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        int ContainerAreaWidth { get; set; }

        [Browsable(true)]
        [ContainerAreaHeight_DisplayName("Layout Area Height")]
        [ContainerAreaHeight_Description("Height of the Layout Area")]
        [Editor(typeof(AreaEditor), typeof(UITypeEditor))]
        [Container_Category("Container")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        int ContainerAreaHeight { get; set; }

        //Link
        [Browsable(true)]
        [Link_DisplayName("Link")]
        [Link_Description("Layout Page to Link")]
        [Editor(typeof(LinkEditor), typeof(UITypeEditor))]
        [Link_Category("Link")]
        string LinkRef { get; set; }
        #endregion
    }
}
