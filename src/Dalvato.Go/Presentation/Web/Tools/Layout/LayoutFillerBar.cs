/*
 * Renders an analog resource value as a filled bar with a min/max scale box along it. PreRender
 * swaps Min and Max when they are inverted, so Percent and the scale labels can assume Min <= Max.
 * Percent maps the current value onto 0–100, and the element lon{Key} uses it for the fill size.
 * The bar's thickness is split between the bar itself and a scale box sized from 30% of that
 * thickness.
 */
using System;
using System.Globalization;
using System.Text;
using Dalvato.Go.Business;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
	/// <summary>
	///     Specifies an analog filler bar.
	/// </summary>
	public class LayoutFillerBar : LayoutWidget
	{
		private static readonly decimal ScalePart= 0.3m; // must match css .scale

		#region Overrides of LayoutHandler

		public override void PreRender()
		{
			base.PreRender();

			// Example: Min 100 and Max 0 become Min 0 and Max 100.
			if (Specific.Max < Specific.Min)
			{
				decimal min = Specific.Min;
				Specific.Min = Specific.Max;
				Specific.Max = min;
			}
		}

		/// <summary>
		///     Renders the query.
		/// </summary>
		/// <param name="b"> string builder. </param>
		public override void Render(StringBuilder b, CultureInfo info)
		{
			string strStyle = $"{GetBoundsStyle()} z-index:{ReBiasedZIndex};";

			// div
			var quirks = new Quirks();
			TooltipQuirk(quirks);
			quirks.AddClass("analog");
			quirks.AddClass(OrientationClass);

			b.Append($"<div class=\"{quirks.Classes}\" {quirks.Attributes} style=\"{strStyle}\">");

			// Example: thickness 40 gives 0.3 × 40 = 12, so fontSize is 12 and padding 11;
			// thickness 100 gives 30, clamped to 20.
			int fontSize = Convert.ToInt32(Utilities.Between(Convert.ToInt32(ScalePart * Thickness), 0, 20));
			int padding = fontSize - 1;

			// With thickness 40 and fontSize 12, the bar gets 40 − 12 − 2 = 26 px.
			int thicknessContent = Convert.ToInt32(Thickness - fontSize)-2;// don't know why...

			switch (Specific.Orientation)
			{
				case AnalogSliderOrientation.Horizontal:

					b.Append($"<div class=\"bar\" style=\"height:{thicknessContent}px; background-color:{Specific.BackgroundColor};\">");
					// fill
					b.Append($"<div id=\"lon{Key}\" class=\"fill horizontal\" style=\"width:{Percent}%; background-color:{Specific.SliderColor}\"></div>");
					b.Append("</div>");
					b.Append($"<div class=\"scaleBox\" style=\"height:{fontSize}px; font-size:{padding}px;\">");
					b.Append("<table class=\"notches\"><tr><td/><td/><td/><td/></tr></table>");
					b.Append($"<table class=\"scale\"><tr><td class=\"min\">{Specific.Min}</td><td class=\"max\">{Specific.Max}</td></tr></table>");
					b.Append($"</div>");
					break;
				case AnalogSliderOrientation.Vertical:
					// In vertical mode the colors are swapped: the bar is painted in the slider
					// color and the fill uses the background color at (100 − Percent)%, so Percent
					// 30 gives a 70% fill.
					b.Append($"<div class=\"bar\" style=\"width:{thicknessContent}px; background-color:{Specific.SliderColor};\">");
					// fill
					b.Append($"<div id=\"lon{Key}\" class=\"fill vertical\" style=\"height:{(100 - Percent)}%; background-color:{Specific.BackgroundColor}\"></div>");
					b.Append("</div>");
					b.Append($"<div class=\"scaleBox\" style=\"width:{fontSize}px; font-size:{padding}px;\">");
					b.Append("<table class=\"notches\"><tr><td/></tr><tr><td/></tr><tr><td/></tr><tr><td/></tr></table>");
					// The vertical scale lists Max above Min.
					b.Append($"<table class=\"scale\"><tr><td class=\"max\">{Specific.Max}</td></tr><tr><td class=\"min\">{Specific.Min}</td></tr></table>");
					b.Append($"</div>");
					break;
				default:
					// Render handles only Horizontal and Vertical, but OrientationClass maps any
					// other value to "horizontal".
					throw new ArgumentOutOfRangeException();
			}

			b.Append("</div>");
			RenderCaption(b);
		}

		public override string VariantNumeric => Percent.ToString();

		#endregion

		#region Protected Members

		protected override bool IsSupposedToHaveDevice => true;

		protected override bool IsSupposedToHaveResource => true;

		#endregion

		#region Private Members

		private string OrientationClass => Specific.Orientation == AnalogSliderOrientation.Vertical ? "vertical" : "horizontal";

		private int Percent
		{
			get
			{
				// Percent is 0 when there is no resource, the range is zero, the device is not
				// online, or the value cannot be converted.
				if (Resource == null)
				{
					return 0;
				}

				try
				{
					if (Specific.Max - Specific.Min == 0)
					{
						return 0;
					}

					if (Resource.Device.Status != DeviceStatus.Online)
					{
						return 0;
					}

					// Example: Min 0, Max 200 and value 50 give (50 − 0) / 200 = 0.25, so 25. A
					// value of 250 is first clamped to 200, giving 100.
					return Utilities.Between(
						Convert.ToInt32(
							Math.Round(
								100m
								* (
									(
										Utilities.Between(Convert.ToDecimal(Resource.CurrentValue.AsObject), Specific.Min, Specific.Max)
										- Specific.Min
									) / (Specific.Max - Specific.Min)
								)
							)
						)
						,
						0, 100);
				}
				catch
				{
					return 0;
				}
			}
		}

		private ResourceAnalog Specific => Widget.Specific.Item as ResourceAnalog;

		/// <summary>
		/// The thickness is measured across the bar: width when vertical, height when horizontal.
		/// </summary>
		private int Thickness => Specific.Orientation == AnalogSliderOrientation.Vertical ? ReBiasedBound.Width : ReBiasedBound.Height;

		#endregion
	}
}
