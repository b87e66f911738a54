using System.ComponentModel;
using System.Drawing;
using Font = System.Drawing.Font;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Text Data Attribute interface
    /// </summary>
    public interface ITextData
    {

        /// <summary>
        /// Gets or sets the size of the text area.
        /// </summary>
        /// <value>
        /// The size of the text area.
        /// </value>
        [Text_Category("Textual")]
        [TextSize_Description("Title Size")]
        [TextSize_DisplayName("Title Area Size")]
        [Browsable(true)]
        Size TextAreaSize { get; set; }

        /// <summary>
        /// Gets or sets the text position.
        /// </summary>
        /// <value>
        /// The text position.
        /// </value>
        [Text_Category("Textual")]
        [TextPosition_Description("Title element Position")]
        [TextPosition_DisplayName("Position")]
        [Browsable(true)]
        CaptionPosition TextPosition { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        [Text_Category("Textual")]
        [TextText_Description("Title")]
        [TextText_DisplayName("Title")]
        [Browsable(true)]
        string Text { get; set; }

        /// <summary>
        /// Gets or sets the text content.
        /// </summary>
        /// <value>
        /// The text content.
        /// </value>
        [Text_Category("Textual")]
        [TextContent_Description("Title Content Type information")]
        [TextContent_DisplayName("Content Type")]
        [Browsable(true)]
        CaptionContent TextContent { get; set; }

        /// <summary>
        /// Gets or sets the text content align.
        /// </summary>
        /// <value>
        /// The text content align.
        /// </value>
        [Text_Category("Textual")]
        [TextContentAlign_Description("Title Content align information")]
        [TextContentAlign_DisplayName("Content Align")]
        [Browsable(true)]
        HorizontalAlignment TextContentAlign { get; set; }

        /// <summary>
        /// Gets or sets the text font.
        /// </summary>
        /// <value>
        /// The text font.
        /// </value>
        [Text_Category("Textual")]
        [TextFont_Description("Title Font Settings")]
        [TextFont_DisplayName("Font")]
        [Browsable(true)]
        Font TextFont { get; set; }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>
        /// The color of the text.
        /// </value>
        [Text_Category("Textual")]
        [TextColor_Description("Title Color Settings")]
        [TextColor_DisplayName("Color")]
        [Browsable(true)]
        Color TextColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the text background.
        /// </summary>
        /// <value>
        /// The color of the text background.
        /// </value>
        [Text_Category("Textual")]
        [TextBackgroundColor_Description("Title Background Color Settings")]
        [TextBackgroundColor_DisplayName("Background Color")]
        [Browsable(true)]
        Color TextBackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the text tooltip.
        /// </summary>
        /// <value>
        /// The text tooltip.
        /// </value>
        [Text_Category("Textual")]
        [TextTooltip_Description("Tooltip Associated")]
        [TextTooltip_DisplayName("Tooltip")]
        [Browsable(true)]
        string TextTooltip { get; set; }

        /// <summary>
        /// Gets or sets the text device.
        /// </summary>
        /// <value>
        /// The text device.
        /// </value>
        [Device_Category("Device")]
        [TextDevice_Description("Device Associated")]
        [TextDevice_DisplayName("Device")]
        [Browsable(true)]
        string TextDevice { get; set; }

        /// <summary>
        /// Gets or sets the text resource.
        /// </summary>
        /// <value>
        /// The text resource.
        /// </value>
        [Device_Category("Device")]
        [TextResource_Description("Resource Associated")]
        [TextResource_DisplayName("Resource")]
        [Browsable(true)]
        string TextResource { get; set; }

        /// <summary>
        /// Gets or sets the name of the text parameter label.
        /// </summary>
        /// <value>
        /// The name of the text parameter label.
        /// </value> 
        [Device_Category("Device")]
        [Parameter_Description("Parameter Label")]
        [Parameter_DisplayName("Parameter")]
        [Browsable(true)]
        string TextParameter { get; set; }

        /// <summary>
        /// Gets or sets the name of the text command label.
        /// </summary>
        /// <value>
        /// The name of the text command label.
        /// </value>
        [Device_Category("Device")]
        [Command_Description("Command Label")]
        [Command_DisplayName("Command")]
        [Browsable(true)]
        string TextCommand { get; set; }
    }
}
