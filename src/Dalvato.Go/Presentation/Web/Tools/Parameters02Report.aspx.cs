/*
 * Renders a printable report of one device's parameters. Page_Load opens a parameter session for
 * the device named in the "device" request value and the session id held in
 * Session["ParameterSession"]. A second backend call then reads the values of that session's
 * parameters. The device header and the table are built as HTML strings into literals, and the
 * table is limited to Session["SelectedParameters"] when that list is non-empty.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using System;
using System.Linq;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Enums;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class Parameters02Report : WebPage
    {
        CompactDeviceDto _deviceDto;
        DeviceParametersReadDto _readResponseDto;

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Literal litPrintButton;
        protected Literal litDeviceInformation;
        protected Literal litTable;

        public override string RouteId => "no-route";

        protected override int BusinessFunctionId => 4;

        protected void Page_Load(object sender, EventArgs e)
        {
            string deviceCoordinates = Request["device"];
            string deviceParameterSessionId = Session["ParameterSession"] as string;
            DeviceParametersSessionRequestDto sessionRequestDto = new DeviceParametersSessionRequestDto
            {
                SessionCoordinates = new DeviceParametersSessionCoordinatesDto
                {
                    DeviceCoordinates = deviceCoordinates,
                    DeviceParameterSessionId = deviceParameterSessionId
                }
            };
            var sessionDto = Post<DeviceParametersSessionRequestDto, DeviceParametersSessionDto>(sessionRequestDto, "tools-parameters", "device").Data.Result;

            DeviceParametersReadDto readRequestDto = new DeviceParametersReadDto
            {
                SessionCoordinates = sessionRequestDto.SessionCoordinates,
                Parameters = sessionDto.Parameters
            };
            _readResponseDto = Post<DeviceParametersReadDto, DeviceParametersReadDto>(readRequestDto, "tools-parameters", "device", "read").Data.Result;
            // Assigned before SetLabels and RenderTable run, since both read these fields.
            _deviceDto = sessionDto.SelectedDevice;

            this.EnableViewState = false;

            SetLabels();
            RenderPrintButton();
            RenderTable();
        }

        protected override void SetImages()
        {

        }

        /// <summary>
        /// Builds the device header. With no device, the three values stay empty and only the
        /// labels show. Only the user-defined name is HTML-encoded here.
        /// </summary>
        protected override void SetLabels()
        {
            string modelLabel = Translate(DictionaryConstants.DEVICE);
            string coordinatesValue = string.Empty;
            string modelValue = string.Empty;
            string nameValue = string.Empty;

            string coordinatesLabel = Translate(DictionaryConstants.ADDRESS);
            string nameLabel = Translate(DictionaryConstants.NAME);
            string descriptionLabel = Translate(DictionaryConstants.DESCRIPTION);

            if (_deviceDto != null)
            {
                coordinatesValue = _deviceDto.Coordinates.DeviceCoordinatesString;
                modelValue = _deviceDto.ModelName;
                nameValue = System.Web.HttpUtility.HtmlEncode(_deviceDto.UserDefinedLongName);
            }

            litDeviceInformation.Text = $"<div>\r\n" +
                $"<h2>{modelLabel}</h2>\r\n" +
                $"<p>\r\n" +
                $"<span style=\"font-weight:bold\">{coordinatesLabel}: </span>{coordinatesValue} - \r\n" +
                $"<span style=\"font-weight:bold\">{descriptionLabel}: </span>{modelValue} - \r\n" +
                $"<span style=\"font-weight:bold\">{nameLabel}: </span>{nameValue}\r\n" +
                $"</p>\r\n" +
                $"</div>";
        }

        protected override void SetTitle()
        {
        }


        void RenderPrintButton()
        {
            litPrintButton.Text = "<a href=\"javascript:void(window.print());\" class=\"watPrint\">" + Translate(DictionaryConstants.PRINT) + "</a>";
        }

        /// <summary>
        /// Builds one table row with its cells in the same order as the headers written by
        /// RenderTable. The row id is "row" plus "Par" plus the Index, e.g. index 7 gives rowPar7.
        /// The odd flag picks the "odd " or " evn " class.
        /// </summary>
        private string RenderRow(DeviceParameterAbstractInstanceDto parameter, bool odd)
        {
            string id = $"Par{parameter.Index}";
            string description = parameter.Description;
            string label = parameter.Label;
            string unit = parameter.Unit;
            string min = parameter.Min;
            string max = parameter.Max;
            // When an algorithm is attached, its XML last-read value goes through
            // SanitizationHelper; otherwise the plain LastRead text is shown.
            string devValue = parameter.Algorithm != null ? SanitizationHelper.Sanitize(parameter.Algorithm.XmlLastRead) : parameter.LastRead;

            return $"<tr id=\"row{id}\" class=\"{(odd ? "odd " : " evn ")}\">\r\n" +
                $"\t\t\t\t\t<td>{label}</td>\r\n" +
                $"\t\t\t\t\t<td class=\"sep\">{description}</td>\r\n" +
                $"                    <td class=\"valdev\">{devValue}</td>\r\n" +
                $"\t\t\t\t\t<td class=\"sep\">{unit}</td>\r\n" +
                $"\t\t\t\t\t<td class=\"valmin\">{min}</td>\r\n" +
                $"\t\t\t\t\t<td class=\"valmax\">{max}</td>\t\t\t\t\t\r\n" +
                $"\t\t\t\t  </tr>";
        }

        /// <summary>
        /// Writes the header row, then one row per read parameter that passes the session
        /// selection.
        /// </summary>
        private void RenderTable()
        {
            string labelHeader = Translate(DictionaryConstants.LABEL);
            string descriptionHeader = Translate(DictionaryConstants.DESCRIPTION);
            string minHeader = Translate((short)226);
            string maxHeader = Translate((short)227);
            string unitHeader = Translate((short)224);
            string valueHeader = Translate(DictionaryConstants.VALUE);

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<table class=\"preformatted bluebased\"><thead><tr>\r\n" +
                "\t\t\t\t\t\t\t\t<th scope=\"col\">{0}</th>\r\n" +
                "\t\t\t\t\t\t\t\t<th scope=\"col\">{1}</th>\r\n" +
                "\t\t\t\t\t\t\t\t<th scope=\"col\">{2}</th>\r\n" +
                "\t\t\t\t\t\t\t\t<th scope=\"col\">{3}</th>\r\n" +
                "\t\t\t\t\t\t\t\t<th scope=\"col\">{4}</th>\r\n" +
                "\t\t\t\t\t\t\t\t<th scope=\"col\">{5}</th>\r\n" +
                "\t\t\t\t\t\t\t  </tr></thead><tbody>",
                labelHeader, descriptionHeader, valueHeader, unitHeader, minHeader, maxHeader);

            bool odd = true;

            List<DeviceParameterAbstractInstanceDto> selectedParameters = Session["SelectedParameters"] as List<DeviceParameterAbstractInstanceDto>;
            // A missing or empty selection means no filter, so every read parameter is listed.
            bool hasSet = selectedParameters != null && selectedParameters.Count > 0;

            foreach (DeviceParameterAbstractInstanceDto instance in _readResponseDto.Parameters)
            {
                // Matching is by Id. Only kept rows flip odd, so skipped parameters don't break
                // the striping: kept parameters 1, 3 and 4 get odd, evn, odd.
                if (!hasSet || selectedParameters.Any(s => s.Id == instance.Id))
                {
                    sb.Append(RenderRow(instance, odd));
                    odd = !odd;
                }
            }

            sb.Append("</tbody></table>");

            litTable.Text = sb.ToString();
        }
    }
}
