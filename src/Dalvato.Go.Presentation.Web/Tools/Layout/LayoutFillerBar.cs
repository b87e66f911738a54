/*
 * Renders an analog resource value as a filled bar, with a min/max scale under or beside it.
 * PreRender puts the configured bounds in ascending order. Render then sizes the bar and the scale
 * from the widget's thickness across its orientation, and fills the bar to Percent, the resource
 * value mapped onto 0 to 100. Percent also serves as the numeric variant, and any failure while
 * computing it yields 0.
 */
using System;
using System.Text;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    public class LayoutFillerBar : LayoutWidget
    {
        /// <summary>
        /// The share of the thickness given to the scale strip.
        /// </summary>
        static readonly decimal ScalePart = new decimal(0.3);

        public override void PreRender()
        {
            base.PreRender();

            // Swaps reversed bounds, e.g. Min 100 and Max 0 become Min 0 and Max 100, so Percent
            // and the scale labels see an ascending range; the swap changes the configuration
            // object itself.
            if (Specific.Max >= Specific.Min)
                return;

            var swap = Specific.Min;
            Specific.Min = Specific.Max;
            Specific.Max = swap;
        }

        public override void Render(StringBuilder b, System.Globalization.CultureInfo info)
        {
            var style = string.Format(
                "{0} z-index:{1};", GetBoundsStyle(), ReBiasedZIndex);

            var quirks = new Quirks();
            TooltipQuirk(quirks);
            quirks.AddClass("analog");
            quirks.AddClass(OrientationClass);

            b.Append("<div " +
                     "class=\"" + quirks.Classes + "\" " +
                     quirks.Attributes + " " +
                     "style=\"" + style + "\">");
            

            // The scale strip gets 30% of the thickness, clamped to 0..20 px, and its font is one
            // pixel smaller; the bar takes the rest minus 2 px. For example, thickness 40 gives
            // 12, 11 and 26, and thickness 100 gives 20, 19 and 78.
            int notchHeight = Convert.ToInt32(Utilities.Between(Convert.ToInt32(ScalePart*Thickness), 0, 20));
            int fontSize = notchHeight - 1;
            int barHeight = Convert.ToInt32(Thickness - notchHeight) - 2;

            switch (Specific.Orientation)
            {
                case AnalogSliderOrientation.Horizontal:
                    // Horizontal: the bar shows the background colour, and the inner fill covers
                    // Percent of the width from the left in slider colour.
                    b.Append(
                        string.Format(
                            "<div class=\"bar\" style=\"height:{0}px; background-color:{1};\">",
                            barHeight, Specific.BackgroundColor) +
                        string.Format(
                            "<div id=\"lon{0}\" class=\"fill horizontal\" style=\"width:{1}%; background-color:{2}\"></div>",
                            Key, Percent, Specific.SliderColor) +
                        "</div>" );

                    // Four notch cells divide the scale, with Min at the left end and Max at the
                    // right.
                    b.Append(
                        string.Format(
                            "<div class=\"scaleBox\" style=\"height:{0}px; font-size:{1}px;\">",
                            notchHeight, fontSize) +
                        "<table class=\"notches\"><tr><td/><td/><td/><td/></tr></table>" +
                        string.Format(
                            "<table class=\"scale\"><tr><td class=\"min\">{0}</td><td class=\"max\">{1}</td></tr></table>",
                            Specific.Min, Specific.Max) +
                        "</div>");
                    break;
                case AnalogSliderOrientation.Vertical:
                    // Vertical: the colours are reversed. The bar is slider colour and the inner
                    // div covers the top 100 - Percent of the height in background colour, so the
                    // slider colour left showing at the bottom equals Percent.
                    b.Append(
                        string.Format(
                            "<div class=\"bar\" style=\"width:{0}px; background-color:{1};\">",
                            barHeight, Specific.SliderColor) +
                        string.Format(
                            "<div id=\"lon{0}\" class=\"fill vertical\" style=\"height:{1}%; background-color:{2}\"></div>",
                            Key, 100-Percent, Specific.BackgroundColor) +
                        "</div>");

                    // Max is listed above Min, matching a bar that reads from the bottom.
                    b.Append(
                        string.Format(
                            "<div class=\"scaleBox\" style=\"width:{0}px; font-size:{1}px;\">",
                            notchHeight, fontSize) +
                        "<table class=\"notches\"><tr><td/></tr><tr><td/></tr><tr><td/></tr><tr><td/></tr></table>" +
                        string.Format(
                            "<table class=\"scale\"><tr><td class=\"max\">{0}</td></tr><tr><td class=\"min\">{1}</td></tr></table>",
                            Specific.Max, Specific.Min) +
                        "</div>");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            b.Append("</div>");
            RenderCaption(b);
        }

        public override string VariantNumeric
        {
            get
            {
                return Percent.ToString();
            }
        }

        protected override bool IsSupposedToHaveDevice
        {
            get { return true; }
        }

        protected override bool IsSupposedToHaveResource
        {
            get { return true; }
        }

        private string OrientationClass
        {
            get 
            { 
                switch(Specific.Orientation)
                {
                    case AnalogSliderOrientation.Vertical:
                        return "vertical";
                    default:
                        return "horizontal";
                }
            }
        }

        private int Percent
        {
            get
            {
                // Returns zero when there is no resource, the range is empty, the device is not
                // online, or any step throws, e.g. a value that cannot be converted to decimal.
                if (Resource == null)
                {
                    return 0;
                }
                try
                {
                    if (Specific.Max - Specific.Min == 0)
                        return 0;

                    if (Resource.Device.Status != Business.DeviceStatus.Online)
                        return 0;

                    // The value is clamped into the range first. For example, Min 10, Max 50 and
                    // value 30 give 20 / 40 = 0.5, so 50; value 70 is clamped to 50 and gives 100.
                    decimal resourceValue = Utilities.Between(Convert.ToDecimal(Resource.CurrentValue.AsObject), Specific.Min, Specific.Max);

                    decimal percent = (resourceValue - Specific.Min) / (Specific.Max - Specific.Min);

                    // Math.Round on a decimal rounds halves to even, so 12.5 becomes 12.
                    return Utilities.Between(Convert.ToInt32(Math.Round(percent * 100)), 0, 100);
                }
                catch
                {
                    return 0;
                }
            }
        }

        private ResourceAnalog Specific
        {
            get { return Widget.Specific.Item as ResourceAnalog; }
        }

        /// <summary>
        /// The dimension across the bar: width when vertical, height otherwise.
        /// </summary>
        int Thickness
        {
            get
            {
                switch (Specific.Orientation)
                {
                    case AnalogSliderOrientation.Vertical:
                        return ReBiasedBound.Width;
                    default:
                        return ReBiasedBound.Height;
                }
            }
        }
    }
}
