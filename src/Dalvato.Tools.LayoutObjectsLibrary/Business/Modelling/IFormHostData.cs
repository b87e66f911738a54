/*
 * Declares the settings of a designer surface as properties whose attributes drive a property
 * grid: Browsable decides whether a setting is listed, the paired DisplayName, Description and
 * Category attributes set the text shown for it, and Editor attributes plug in custom editors.
 * Most settings sit in the Designer category, while the two layout area sizes sit in Viewer. The
 * Font and Image aliases make those names mean the System.Drawing types, since the imported
 * Dalvato.Go.BusinessObjects.Xml namespace has its own Image type, which the DefaultValue
 * attributes below name in full.
 */
using System.Drawing;
using Font = System.Drawing.Font;
using System.Drawing.Design;
using System.ComponentModel;
using System.Security.AccessControl;

using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;
using Dalvato.Tools.LayoutObjectsLibrary.FormSurface;
using Dalvato.Go.BusinessObjects.Xml;
using Image = System.Drawing.Image;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Property grid contract of the designer surface; the attributes set the label, description
    /// and category each setting shows.
    /// </summary>
    interface IFormHostData
    {
        /// <summary>
        /// Hidden from the grid by Browsable(false), so the designer name can be set only from
        /// code, not by the user.
        /// </summary>
        [Browsable(false)]
        [HostName_DisplayName("Designer Name")]
        [HostName_Description("Name of Designer")]
        [Host_Category("Designer")]
        string HostName { get; set; }

        /// <summary>
        /// Holds the title text only; where it is drawn is set separately by HostTitlePosition.
        /// </summary>
        [Browsable(true)]
        [HostTitle_DisplayName("Title")]
        [HostTitle_Description("Title of Layout")]
        [Host_Category("Designer")]
        string HostTitle { get; set; }
        
        [Browsable(true)]
        [HostTitlePosition_DisplayName("Title Location")]
        [HostTitlePosition_Description("Title Location of Layout")]
        [Host_Category("Designer")]
        TitlePosition HostTitlePosition { get; set; }

        /// <summary>
        /// The member is named BackColor without the Host prefix, though its display attributes
        /// still use the HostBackColor naming.
        /// </summary>
        [Browsable(true)]
        [HostBackColor_DisplayName("Backcolor")]
        [HostBackColor_Description("Backcolor of Layout")]
        [Host_Category("Designer")]
        Color BackColor { get; set; }

        /// <summary>
        /// The image itself is hidden; users choose it by name through PatternEditor.
        /// </summary>
        [Browsable(false)]
        [HostBackgroundImage_DisplayName("Background Image")]
        [HostBackgroundImage_Description("Background image of Layout")]
        [Host_Category("Designer")]
        [DefaultValue(typeof(Dalvato.Go.BusinessObjects.Xml.Image), "null")]
        Image HostBackgroundImage { get; set; }

        /// <summary>
        /// The Editor attribute makes the grid open PatternEditor for this string, so the hidden
        /// HostBackgroundImage is chosen through its name here.
        /// </summary>
        [Browsable(true)]
        [HostBackgroundImageName_DisplayName("Background Image Name")]
        [HostBackgroundImageName_Description("Background image name of Layout")]
        [Editor(typeof(PatternEditor), typeof(UITypeEditor))]
        [Host_Category("Designer")]
        [DefaultValue(typeof(Dalvato.Go.BusinessObjects.Xml.Image), "null")]
        string HostBackgroundImageName { get; set; }

        /// <summary>
        /// As an enum, ImageLayoutValues is offered in the grid as a drop-down of its values.
        /// </summary>
        [Browsable(true)]
        [HostBackgroundImageDisplay_DisplayName("Background Image Display")]
        [HostBackgroundImageDisplay_Description("Background Image display of Layout")]
        [Host_Category("Designer")]
        ImageLayoutValues HostBackgroundImageDisplay { get; set; }

        /// <summary>
        /// Font carries no colour, so the text colour is kept apart in HostFontColor.
        /// </summary>
        [Browsable(true)]
        [HostFontSettings_DisplayName("Font Settings")]
        [HostFontSettings_Description("Font settings of Layout")]
        [Host_Category("Designer")]
        Font HostFontSettings { get; set; }

        [Browsable(true)]
        [HostFontColor_DisplayName("Font Color")]
        [HostFontColor_Description("Font Color of Layout")]
        [Host_Category("Designer")]
        Color HostFontColor { get; set; }

        /// <summary>
        /// A Size value is shown in the grid as an expandable Width and Height pair.
        /// </summary>
        [Browsable(true)]
        [HostSurfaceSize_DisplayName("Designer Size")]
        [HostSurfaceSize_Description("Size of Designer")]
        [Host_Category("Designer")]
        Size SurfaceSize { get; set; }

        /// <summary>
        /// The UserLevelAccess enum is offered as a drop-down of its values.
        /// </summary>
        [Browsable(true)]
        [HostLayoutAccessLevel_DisplayName("Access Level")]
        [HostLayoutAccessLevel_Description("Access Level of Layout")]
        [Host_Category("Designer")]
        UserLevelAccess LayoutAccessLevel { get; set; }

        /// <summary>
        /// The value is shown as a bare int with no unit set here.
        /// </summary>
        [Browsable(true)]
        [HostLayoutRefreshFrequency_DisplayName("Refresh Frequency")]
        [HostLayoutRefreshFrequency_Description("Refresh Frequency of Layout")]
        [Host_Category("Designer")]
        int LayoutRefreshFrequency { get; set; }

        /// <summary>
        /// A bool is offered in the grid as a True or False choice.
        /// </summary>
        [Browsable(true)]
        [ParametricLayout_DisplayName("Parametric Layout")]
        [ParametricLayout_Description("Parametric Layout")]
        [Host_Category("Designer")]
        bool ParametricLayout { get; set; }
        
        /// <summary>
        /// Placed in the Viewer category, unlike the Container category used for the same
        /// properties in IContainerData.
        /// </summary>
        [Browsable(true)]
        [ContainerAreaWidth_DisplayName("Layout Area Width")]
        [ContainerAreaWidth_Description("Width of the Layout Area")]
        [Editor(typeof(AreaEditor), typeof(UITypeEditor))]
        [Viewer_Category("Viewer")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        int ContainerAreaWidth { get; set; }

        /// <summary>
        /// Set up like ContainerAreaWidth: the same AreaEditor, the Viewer category and Content
        /// serialization visibility, so the two area sizes are edited and grouped as a pair.
        /// </summary>
        [Browsable(true)]
        [ContainerAreaHeight_DisplayName("Layout Area Height")]
        [ContainerAreaHeight_Description("Height of the Layout Area")]
        [Editor(typeof(AreaEditor), typeof(UITypeEditor))]
        [Viewer_Category("Viewer")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        int ContainerAreaHeight { get; set; }
    }
}
