using System.ComponentModel;
using System.Drawing;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Slider Data Attribute interface
    /// </summary>
     internal interface ISliderData
    {

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        [Slider_Category("Slider")]
        [SliderMinValue_Description("Min Value of graduated scale of Slider")]
        [SliderMinValue_DisplayName("Min Value")]
        [Browsable(true)]
        int MinValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        [Slider_Category("Slider")]
        [SliderMaxValue_Description("Max Value of graduated scale of Slider")]
        [SliderMaxValue_DisplayName("Max Value")]
        [Browsable(true)]
        int MaxValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is horizontal.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is horizontal; otherwise, <c>false</c>.
        /// </value>
        [Slider_Category("Slider")]
        [SliderIsHorizontal_Description("Horizontal view of Slider if true, otherwise (false) vertical view")]
        [SliderIsHorizontal_DisplayName("Horizontal display")]
        [Browsable(true)]
        bool IsHorizontal { get; set; }

        /// <summary>
        /// Gets or sets the color of the slider filling.
        /// </summary>
        /// <value>
        /// The color of the slider filling.
        /// </value>
        [Slider_Category("Slider")]
        [SliderFillingColor_Description("Filling Color of Slider")]
        [SliderFillingColor_DisplayName("Filling Color")]
        [Browsable(true)]
        Color SliderFillingColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the slider background.
        /// </summary>
        /// <value>
        /// The color of the slider background.
        /// </value>
        [Slider_Category("Slider")]
        [SliderBackgroundColor_Description("Background Color of Slider")]
        [SliderBackgroundColor_DisplayName("Background Color")]
        [Browsable(true)]
        Color SliderBackgroundColor { get; set; }

    }
}
