using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;
using System.ComponentModel;
using System.Drawing.Design;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Digital Data Attribute interface
    /// </summary>
    internal interface IMultistateData
    {

        /// <summary>
        /// Gets or sets the image pattern.
        /// </summary>
        /// <value>
        /// The image pattern.
        /// </value>
        [Multivalue_Category("Multivalues")]
        [DigitalImagePattern_Description("Pattern")]
        [DigitalImagePattern_DisplayName("Pattern")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        string ImagePattern { get; set; }

        /// <summary>
        /// Gets or sets the pattern.
        /// </summary>
        /// <value>
        /// The pattern.
        /// </value>
        [Multivalue_Category("Multivalues")]
        [DigitalPattern_Description("Pattern")]
        [DigitalPattern_DisplayName("Pattern")]
        [Browsable(true)]
        [Editor(typeof(PatternEditor), typeof(UITypeEditor))]
        string Pattern { get; set; }

        /// <summary>
        /// Gets or sets the state of the multi.
        /// </summary>
        /// <value>
        /// The state of the multi.
        /// </value>
        [Multivalue_Category("Multivalues")]
        [DigitalMultiState_Description("MultiState")]
        [DigitalMultistate_DisplayName("MultiState")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        ListMultiStateData MultiState { get; set; }

        /// <summary>
        /// Gets or sets the default image.
        /// </summary>
        /// <value>
        /// The default image.
        /// </value>
        [Multivalue_Category("Multivalues")]
        [DigitalDefaultImage_Description("Default Image")]
        [DigitalDefaultImage_DisplayName("Default Image")]
        [DefaultValue(typeof(System.Drawing.Image), "null")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        System.Drawing.Image DefaultImage { get; set; }

        /// <summary>
        /// Gets or sets the name of the default image.
        /// </summary>
        /// <value>
        /// The name of the default image.
        /// </value>
        [Multivalue_Category("Multivalues")]
        [DigitalDefaultImageName_Description("Default Image Name")]
        [DigitalDefaultImageName_DisplayName("Default Image Name")]
        [Browsable(true)]
        [Editor(typeof(PatternEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        string DefaultImageName { get; set; }
    }
}
