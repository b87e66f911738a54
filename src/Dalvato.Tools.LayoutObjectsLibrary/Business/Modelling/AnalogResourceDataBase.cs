/*
 * Holds the settings of a slider drawn beside a caption: a whole-number scale range, the
 * orientation, and a filling and a background colour, on top of the text box data it inherits.
 * Each setter ignores a value equal to the current one; otherwise it stores the value and calls
 * OnPropertyChanged with the LayoutHelper key for that setting. The constructor only sets
 * NeedDesignInitialization. Caption layout, font and colour change only when InitializeDefaults is
 * called separately.
 */
using Font = System.Drawing.Font;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Base class for using inside slider object
    /// </summary>
    public class AnalogResourceDataBase : TextBoxDataBase, ISliderData
    {
        /// <summary>
        /// A new instance starts with a white background, a blue fill and a horizontal layout.
        /// </summary>
        private Color _backgroundColor = System.Drawing.Color.White;
        private Color _fillingColor = Color.Blue;
        private bool _isHorizontal = true;
        /// <summary>
        /// The default scale runs from -50 to 50, a span of 100 units centred on zero.
        /// </summary>
        private int _minValue = -50;
        private int _maxValue = 50;

        /// <summary>
        /// Constructor
        /// </summary>
        public AnalogResourceDataBase()
        {
            // Every new instance starts with this flag set. InitializeDefaults is not called here,
            // so the caption keeps its inherited settings until that call.
            NeedDesignInitialization = true;
        }

        #region Slider Properties (ISliderData Interface)
        /// <summary>
        /// Min Value of Gradued scale
        /// </summary>
        [Browsable(true)]
        [Slider_Category("Slider")]
        [SliderMinValue_DisplayName("Min Value")]
        [SliderMinValue_Description("Min Value of graduated scale of Slider")]
        [PropertyGridOrder(400)]
        public int MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                // Setting the current value raises no notification. For example, setting MinValue
                // to -50 on a new instance leaves the field unchanged and does not call
                // OnPropertyChanged.
                if (_minValue == value) return;

                _minValue = value;
                // Each slider property passes its own LayoutHelper key, so a listener can tell
                // which setting changed.
                OnPropertyChanged(LayoutHelper.PROPERTY_SLIDER_MINVALUE);
            }
        }

        /// <summary>
        /// Max Value of Gradued scale
        /// </summary>
        [Browsable(true)]
        [Slider_Category("Slider")]
        [SliderMaxValue_DisplayName("Max Value")]
        [SliderMaxValue_Description("Max Value of graduated scale of Slider")]
        [PropertyGridOrder(410)]
        public int MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                if (_maxValue == value) return;

                _maxValue = value;
                OnPropertyChanged(LayoutHelper.PROPERTY_SLIDER_MAXVALUE);
            }
        }

        /// <summary>
        /// Is display horizontal
        /// </summary>
        [Browsable(true)]
        [Slider_Category("Slider")]
        [SliderIsHorizontal_DisplayName("Horizontal display")]
        [SliderIsHorizontal_Description("Horizontal view of Slider if true, otherwise (false) vertical view")]
        [PropertyGridOrder(420)]
        public bool IsHorizontal
        {
            get
            {
                return _isHorizontal;
            }
            set
            {
                if (_isHorizontal == value) return;

                _isHorizontal = value;
                OnPropertyChanged(LayoutHelper.PROPERTY_SLIDER_ISHORIZONTAL);
            }
        }

        /// <summary>
        /// Slider Filling Color
        /// </summary>
        [Browsable(true)]
        [Slider_Category("Slider")]
        [SliderFillingColor_DisplayName("Filling Color")]
        [SliderFillingColor_Description("Filling Color of Slider")]
        [PropertyGridOrder(430)]
        public Color SliderFillingColor
        {
            get
            {
                return _fillingColor;
            }
            set
            {
                // Color equality compares more than the ARGB value. Color.FromArgb(255, 0, 0, 255)
                // is not equal to the named Color.Blue, so assigning it still stores the value and
                // raises the change.
                if (_fillingColor == value) return;

                _fillingColor = value;
                OnPropertyChanged(LayoutHelper.PROPERTY_SLIDER_FILLING_COLOR);
            }
        }

        /// <summary>
        /// Slider Background Color
        /// </summary>
        [Browsable(true)]
        [Slider_Category("Slider")]
        [SliderBackgroundColor_DisplayName("Background Color")]
        [SliderBackgroundColor_Description("Background Color of Slider")]
        [PropertyGridOrder(440)]
        public Color SliderBackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                if (_backgroundColor == value) return;

                _backgroundColor = value;
                OnPropertyChanged(LayoutHelper.PROPERTY_SLIDER_BACKGROUND_COLOR);
            }
        }
        #endregion

        /// <summary>
        /// Initializes default values 
        /// </summary>
        public void InitializeDefaults()
        {
            // Puts the caption to the right of the slider.
            TextPosition = CaptionPosition.Right;

            // Each call creates a new 8-point regular font in the generic sans-serif family.
            TextFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
            TextColor = Color.Black;
        }
    }
}
