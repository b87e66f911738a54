/*
 * Renders a printable execution report that is kept in the session as a list of report rows.
 * Page_Load reads that list and, when it holds rows, fills the print link literal and builds one
 * HTML block per row with RenderTable. Each block is a device heading from GetDeviceInfo followed
 * by a table: RenderTable writes translated header cells and RenderRow writes the body rows,
 * alternating odd and even classes. Text placed in headings, cells and the print link passes
 * through SanitizationHelper.Sanitize before being concatenated into markup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using static Dalvato.Go.Presentation.Web.Tools.Commands;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class ActionExecutionReport : WebPage
    {
        #region Constants

        /// <summary>
        /// Key for category id in query string.
        /// </summary>
        private const string QueryFilterOnAlarmCategoryId = "categoryID";
        /// <summary>
        /// Key for scheduled action id in query string.
        /// </summary>
        private const string QueryFilterOnScheduledActionId = "scheduledActionID";

        #endregion

        #region UI Updates

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The as-cast gives null when the session entry is missing or of another type. In that
            // case, or when the list is empty, the method returns early, so neither the table nor
            // the print link is filled.
            Report = Session["ActionExceutionReport"] as List<ExecutionReportRow>;
            if (Report == null || Report.Count == 0)
                return;

            // The literals are regenerated from the session on every load, so their content does
            // not need to be carried in view state.
            EnableViewState = false;

            SetLabels();
            RenderPrintButton();
            RenderTable(Report);
        }

        /// <summary>
        /// Holds the session list for the current request only and is set in Page_Load.
        /// </summary>
        private List<ExecutionReportRow> Report { get; set; }

        /// <summary>
        /// Returns an h3 line in the form "Address: coordinates - Description: model - Name:
        /// alias". The description label is paired with ModelName and the name label with
        /// LongAlias. A null device leaves all three values empty, but the translated labels are
        /// still printed.
        /// </summary>
        private string GetDeviceInfo(IGeneralDevice device)
        {
            string address = string.Empty;
            string model = string.Empty;
            string userDefined = string.Empty;

            var addressTranslated = Translate(DictionaryConstants.ADDRESS);
            var nameTranslated = Translate(DictionaryConstants.NAME);
            var descriptionTranslated = Translate(DictionaryConstants.DESCRIPTION);

            if (device != null)
            {
                address = device.Coordinates.ToString();
                model = device.ModelName;
                userDefined = device.LongAlias;
            }

            return "<h3>" + SanitizationHelper.Sanitize(addressTranslated)+ ": " + SanitizationHelper.Sanitize(address) + " - " + SanitizationHelper.Sanitize(descriptionTranslated) + ": " + SanitizationHelper.Sanitize(model) + " - "+ SanitizationHelper.Sanitize(nameTranslated) +": " + SanitizationHelper.Sanitize(userDefined) + "</h3>";
        }

        /// <summary>
        /// Compose link and produce it as Literal
        /// </summary>
        private void RenderPrintButton()
        {
            litPrintButton.Text = "<a href=\"javascript:void(window.print());\" class=\"watPrint\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.PRINT)) + "</a>";
        }

        /// <summary>
        /// Every field starts as "---", and label starts as param.Parameter.Label; all of them are
        /// replaced from ParameterInfo when it is present. The row id is "row" plus the address, so
        /// index 12 gives "rowPar12" and a missing ParameterInfo gives "row---".
        /// </summary>
        private string RenderRow(ExecutionReportParam param, bool odd)
        {
            var p = param.ParameterInfo;

            var defaultValue = "---";
            var lastReadValue = "---";
            var address = "---";
            var code = "---";
            var label = param.Parameter.Label;
            var measureUnit = "---";
            var rangeMin = "---";
            var rangeMax = "---";

            if (p != null)
            {
                address = string.Format("Par{0}", p.Index);
                code = Translation.TranslatableDescription(CultureInfo, p.Description);
                label = p.Label;
                // Uses the translated unit when MeasurementUnit is set, and otherwise falls back
                // to ResourceFormatter.AvailableMeasurementUnits.
                measureUnit = p.MeasurementUnit != null ? Translate(p.MeasurementUnit) : ResourceFormatter.AvailableMeasurementUnits(CultureInfo, p);
                // Numeric options with both glyph flags turned off, so limits and values are
                // printed as plain text.
                var valueOptions = ValuePresentationOptions.Numeric(CultureInfo);
                valueOptions.UseGlyphs = false;
                valueOptions.UseMetadataGlyphs = false;
                var minRange = ResourceFormatter.Value(p.AbstractLowerLimitValue, p.Device, valueOptions);
                // When a lower-limit label exists, the cell shows the label followed by the
                // formatted value in parentheses, for example "Off (0)"; otherwise it shows the
                // formatted value alone. The upper limit below follows the same rule.
                rangeMin = p.LowerLimitLabel ?? minRange;
                if (p.LowerLimitLabel != null) rangeMin = rangeMin + " (" + minRange + ")";
                var maxRange = ResourceFormatter.Value(p.AbstractHigherLimitValue, p.Device, valueOptions);
                rangeMax = (p.HigherLimitLabel ?? maxRange);
                if (p.HigherLimitLabel != null) rangeMax = rangeMax + " (" + maxRange + ")";

                // An AlgorithmParameter supplies its XmlDefault and XmlLastRead strings unchanged.
                // Every other parameter type has its abstract values formatted with the same
                // numeric options used for the limits.
                var parameter = p as AlgorithmParameter;
                if (parameter != null)
                {
                    defaultValue = parameter.XmlDefault;
                    lastReadValue = parameter.XmlLastRead;
                }
                else
                {
                    defaultValue = ResourceFormatter.Value(p.AbstractDefaultValue, p.Device, valueOptions);
                    lastReadValue = ResourceFormatter.Value(p.AbstractLastReadValue, p.Device, valueOptions);
                }
            }

            // The cell order must match the header order in RenderTable: label, description, unit,
            // min, max, default, last read, written value and writing result.
            return "<tr id=\"row" + address + "\" class=\"" + (odd ? "odd " : " evn ") + "\">" +
                "<td>" + SanitizationHelper.Sanitize(label) + "</td>" +
                "<td class=\"sep\">" + SanitizationHelper.Sanitize(code) + "</td>" +
                "<td>" + SanitizationHelper.Sanitize(measureUnit) + "</td>" +
                "<td class=\"valmin\">" + SanitizationHelper.Sanitize(rangeMin) + "</td>" +
                "<td class=\"valmax sep\">" + SanitizationHelper.Sanitize(rangeMax) + "</td>" +
                "<td class=\"valpre\">" + SanitizationHelper.Sanitize(defaultValue) + "</td>" +
                "<td class=\"valdev\">" + SanitizationHelper.Sanitize(lastReadValue) + "</td>" +
                "<td class=\"valdev\">" + SanitizationHelper.Sanitize(param.Parameter.Value) + "</td>" +
                "<td class=\"valdev\">" + SanitizationHelper.Sanitize(Translation.ParameterWritingResult(CultureInfo, param.ParameterWritingResult)) + "</td>" + "</tr>";
        }

        /// <summary>
        /// Table to HTML with css classes
        /// </summary>
        /// <param name="report"></param>
        private void RenderTable(IEnumerable<ExecutionReportRow> report)
        {
            var sbTable = new StringBuilder();


            // Each report row stands for one device and produces its own heading and its own
            // table.
            foreach (var device in report)
            {
                sbTable.Append(GetDeviceInfo(device.Device));

                // These translations are identical on every iteration; they are simply fetched
                // again for each device.
                var labelTranslated = Translate(DictionaryConstants.LABEL);
                var descriptionTranslated = Translate(DictionaryConstants.DESCRIPTION);
                var measureUnitTranslated = Translate((short)224);
                var minTranslated = Translate((short)226);
                var maxTranslated = Translate((short)227);
                var defaultTranslated = Translate((short)214, 0);
                var deviceTranslated = Translate(DictionaryConstants.DEVICE);
                var valueTranslated = Translate(DictionaryConstants.VALUE);
                var resultTranslated = Translate(DictionaryConstants.RESULT);

                sbTable.Append("<table class=\"preformatted bluebased\">" +
                    "<thead>" +
                    "<tr>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(labelTranslated) + "</th>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(descriptionTranslated) + "</th>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(measureUnitTranslated) + "</th>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(minTranslated) + "</th>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(maxTranslated) + "</th>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(defaultTranslated) + "</th>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(deviceTranslated) + "</th>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(valueTranslated) + "</th>" +
                    "<th scope=\"col\">" + SanitizationHelper.Sanitize(resultTranslated) + "</th>" +
                    "</tr>" +
                    "</thead>" +
                    "<tbody>");

                // Reset for each table, so the first body row of every table gets the odd class.
                var odd = true;
                foreach (var param in device.ExecutionReportParams)
                {
                    sbTable.Append(RenderRow(param, odd));
                    odd = !odd;
                }

                sbTable.Append("</tbody></table>");
            }
            // Assigned once, after all devices have been appended.
            litTable.Text = sbTable.ToString();
        }

        #endregion

        #region WebPage overriden methods

        #region Control state
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Left empty, so the SetLabels call in Page_Load has no effect.
        /// </summary>
        protected override void SetLabels()
        {
        }
        #endregion

        protected override void SetTitle()
        {
        }

        #endregion
    }
}
