/*
 * Renders a layout widget as an HTML button that sends a device command, and describes that
 * command in its tooltip. The command is found by matching the widget's configured id against the
 * string form of each descriptor id the device exposes. DoesSupportDevice, Render and the tooltip
 * all use that same lookup. The button becomes clickable only when the command exists, the device
 * is online and the layout grants write operations.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Trace;
using BX = Dalvato.Go.BusinessObjects.Xml;
using DictionaryConstants = Dalvato.Go.Constants.DictionaryConstants;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    public class LayoutCommandButton : LayoutWidget
    {
        public override bool DoesSupportDevice(Business.Network.IGeneralDevice device)
        {
            // A device qualifies if any of its command descriptors has an id whose string form
            // equals the configured id.
            return device.GetCommandDescriptors().Any(
                d => d.Id.ToString().Equals(Specific.Id));
        }

        public override void Render(StringBuilder b, CultureInfo info)
        {
            string divStyle = string.Format(
                "{0} {1} z-index:{2}; background-color:{3};",
                GetBoundsStyle(),
                GetCaptionTextStyle(),
                ReBiasedZIndex,
                Widget.Caption.BackgroundColor);

            var quirks = new Quirks();
            TooltipQuirk(quirks);
            quirks.AddAttribute("type", "button");

            // Without a known command on an online device, the button gets neither an id nor a
            // click handler, so it renders inert.
            if (DeviceCommandDescriptor != null && Device.IsOnline)
            {
                quirks.AddAttribute("id", String.Format("loc{0}", Key));
                if (Handler.AreLayoutWriteOperationsGranted)
                {
                    // The script receives the widget key, the same value used in the element id.
                    quirks.AddAttribute("onclick", String.Format("sendCommand({0})", Key));
                }
            }

            b.Append(
                "<button " +
                    "class=\"" + quirks.Classes + "\" " +
                    quirks.Attributes + " " +
                    "style=\"" + divStyle + "\" " +
                    "src=\"" + VariantImage + "\">");

            string textStyle = GetCaptionTextStyle() + ";";
            // The text falls back in order: "CMD ERR" when no command matches, then the caption
            // text when set, otherwise the translated command description.
            string text = DeviceCommandDescriptor == null
                ? "CMD ERR"
                : string.IsNullOrEmpty(Widget.Caption.Text)
                    ? Translation.TranslatableDescription(
                        Culture, DeviceCommandDescriptor.Description)
                    : Widget.Caption.Text;

            b.Append("<label style=\"" + textStyle + "\">" +
                     SanitizationHelper.Sanitize(text) + "</label>");

            b.AppendFormat("</button>");

            // Feedback is placed at the widget's top-left corner, in rebiased coordinates.
            RenderFeedbackAt(b, new Point(ReBiasedBound.Left, ReBiasedBound.Top));
            RenderCaption(b);
        }

        public DeviceCommandDescriptor DeviceCommandDescriptor
        {
            // Recomputed on every access by a linear search of the device's descriptors; null when
            // there is no device or no match.
            get
            {
                if (Device == null)
                    return null;

                var id = Specific.Id;
                var found = Device.GetCommandDescriptors().FirstOrDefault(
                    d => d.Id.ToString() == id);

                return found;
            }
        }

        public override bool IsTrivial
        {
            get { return false; }
        }

        protected override IEnumerable<String> AdditionalTooltipQuirks(Quirks quirks)
        {
            yield return GetTooltipCommandLine();
            yield return GetTooltipWriteOperationsAccessLine();
        }

        private string GetTooltipCommandLine()
        {
            if (DeviceCommandDescriptor != null)
            {
                // An offline device gets a lower-cased, localized offline marker after the command
                // name.
                var endOfLine = Device.IsOnline
                    ? string.Empty
                    : " (" + DictionaryConstants.OFFLINE[Culture].ToLower(Culture) + ")";

                return
                    "<span>" +
                        SanitizationHelper.Sanitize(
                            DictionaryConstants.COMMAND[Culture]) +
                    ":</span> " +
                    SanitizationHelper.Sanitize(
                        CommandFormatter.GetCommandName(
                            Culture, DeviceCommandDescriptor)) +
                    SanitizationHelper.Sanitize(endOfLine) +
                    "<br/>";
            }

            // Without a matching command, the tooltip says either that no id was assigned or which
            // id was expected.
            if (String.IsNullOrEmpty(Specific.Id))
                return
                    "<span>" +
                        SanitizationHelper.Sanitize(
                            DictionaryConstants.COMMAND[Culture]) +
                    ":</span> ??? (" +
                    SanitizationHelper.Sanitize(
                        DictionaryConstants.NOT_ASSIGNED[Culture]) +
                    ")<br/>";

            return
                "<span>" +
                    SanitizationHelper.Sanitize(
                        DictionaryConstants.COMMAND[Culture]) +
                ":</span> ??? (" +
                    SanitizationHelper.Sanitize(
                        string.Format(DictionaryConstants.EXPECTED_X[Culture], Specific.Id)) +
                ")<br/>";
        }

        /// <summary>
        /// Left empty because the caption text is already rendered as the label inside the button.
        /// </summary>
        protected override void RenderCaption(StringBuilder b)
        {
        }

        protected override bool IsSupposedToHaveDevice
        {
            get { return true; }
        }
        
        /// <summary>
        /// Null when the widget's specific item is not a command.
        /// </summary>
        private BX.Command Specific
        {
            get { return Widget.Specific.Item as BX.Command; }
        }
    }
}
