/*
 * Renders a layout widget as an HTML button bound to one device command, found by comparing the
 * widget's Command id with each descriptor id in string form. DeviceCommandDescriptor repeats that
 * lookup on every access, and Render and the tooltip read it several times. The button gets an id
 * only when the command is found and the device is online, and a sendCommand click handler only if
 * layout write operations are also granted. RenderCaption is empty here, so the caption appears
 * only as the label inside the button.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using Dalvato.Go.Backend.Api;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
	/// <summary>
	///     Specifies a device commanding button.
	/// </summary>
	public class LayoutCommandButton : LayoutWidget
	{
		#region Public Members

		public override bool DoesSupportDevice(IGeneralDevice device)
		{
			// Matching is done on the string form of the id, so a Specific.Id of "5" matches a
			// descriptor whose id is 5.
			return device.GetCommandDescriptors().Any(d => d.Id.ToString().Equals(Specific.Id));
		}

		/// <summary>
		///     Renders the query.
		/// </summary>
		/// <param name="b"> string buidler. </param>
		public override void Render(StringBuilder b, CultureInfo info)
		{
			string strStyle = $"{GetBoundsStyle()} {GetCaptionTextStyle()} z-index:{ReBiasedZIndex}; background-color:{Widget.Caption.BackgroundColor};";

			var quirks = new Quirks();
			TooltipQuirk(quirks);
			quirks.AddAttribute("type", "button");

			// Without the id and the onclick handler the button is still rendered, but client
			// script cannot address it or send the command.
			if (DeviceCommandDescriptor != null && Device.IsOnline)
			{
				quirks.AddAttribute("id", $"loc{Key}");
				if (Handler.AreLayoutWriteOperationsGranted)
				{
					quirks.AddAttribute("onclick", $"sendCommand({Key})");
				}
			}

			b.Append($"<button class=\"{quirks.Classes}\" {quirks.Attributes} style=\"{strStyle}\" src=\"{Handler.WebImagePath(VariantImage)}\">");
			string strStyleText = GetCaptionTextStyle() + ";";
			// Caption order: "CMD ERR" when no descriptor is found, then the widget's caption
			// text, then the translated descriptor description when that text is empty.
			string caption = DeviceCommandDescriptor == null
				? "CMD ERR"
				: string.IsNullOrEmpty(Widget.Caption.Text)
					? Translation.TranslatableDescription(Culture, DeviceCommandDescriptor.Description)
					: Widget.Caption.Text;
			b.Append($"<label style=\"{strStyleText}\">{SanitizationHelper.Sanitize(caption)}</label>");
			b.AppendFormat($"</button>");

			// The feedback is placed at the button's top-left corner.
			RenderFeedbackAt(b, new Point(ReBiasedBound.Left, ReBiasedBound.Top));
			RenderCaption(b); // in button !
		}

		#endregion

		#region Properties

		public DeviceCommandDescriptor DeviceCommandDescriptor
		{
			get
			{
				if (Device == null)
				{
					return null;
				}

				string commandId = Specific.Id;
				return Device.GetCommandDescriptors().FirstOrDefault(d => d.Id.ToString() == commandId);
			}
		}

		#endregion

		#region LayoutWidget Overrides

		public override bool IsTrivial => false;

		#endregion

		#region Protected & Private Members

		protected override IEnumerable<string> AdditionalTooltipQuirks(Quirks quirks)
		{
			yield return GetTooltipCommandLine();
			yield return GetTooltipWriteOperationsAccessLine();
		}

		private string GetTooltipCommandLine()
		{
			if (DeviceCommandDescriptor != null)
			{
				// The offline word is lower-cased with the widget culture and appended after the
				// command name.
				string strSuffix = Device.IsOnline ? string.Empty : " (" + DictionaryConstants.OFFLINE[Culture].ToLower(Culture) + ")";
				return "<span>" + SanitizationHelper.Sanitize(DictionaryConstants.COMMAND[Culture]) + ":</span> " +
				       SanitizationHelper.Sanitize(CommandFormatter.GetCommandName(Culture, DeviceCommandDescriptor)) +
				       SanitizationHelper.Sanitize(strSuffix) + "<br/>";
			}

			// Reached only when no descriptor matched: with no id the command is shown as not
			// assigned, otherwise the expected id is shown.
			if (string.IsNullOrEmpty(Specific.Id))
			{
				return $"<span>{SanitizationHelper.Sanitize(DictionaryConstants.COMMAND[Culture])}:</span> ??? ({SanitizationHelper.Sanitize(DictionaryConstants.NOT_ASSIGNED[Culture])})<br/>";
			}

			return $"<span>{SanitizationHelper.Sanitize(DictionaryConstants.COMMAND[Culture])}:</span> ??? ({SanitizationHelper.Sanitize(string.Format(DictionaryConstants.EXPECTED_X[Culture], Specific.Id))})<br/>";
		}

		protected override void RenderCaption(StringBuilder b)
		{
		}

		protected override bool IsSupposedToHaveDevice => true;

		/// <summary>
		/// Null when the widget item is not a Command.
		/// </summary>
		private Command Specific => Widget.Specific.Item as Command;

		#endregion
	}
}
