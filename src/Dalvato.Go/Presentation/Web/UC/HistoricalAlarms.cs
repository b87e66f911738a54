/*
 * Renders a list of historical alarm DTOs straight to the response as an HTML table. Render writes
 * either a translated message, when the session has no current alarm profile, or a header followed
 * by one row per alarm. Each row has a note-highlight cell, an icon linking to the alarm detail
 * page, and the device, code, name and time columns. Text values pass through
 * SanitizationHelper.Sanitize before they go into the markup.
 */
using System.Collections.Generic;
using System.Text;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Constants;
using System.Web.UI;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class HistoricalAlarms : WebUserControl
    {
        /// <summary>
        /// Inline style put on a row's first cell when the alarm has a note.
        /// </summary>
        private const string NoteStyle = "background-color:#FFCC00;";

        #region Public Properties
        
        public List<HistoricalAlarmInstanceDto> Alarms { get; set; }

        #endregion

        #region Override Methods

        /// <summary>
        /// Writes the whole output itself and does not call base.Render, so no child controls are
        /// rendered. The StringBuilder capacity of 4000 is only an initial size.
        /// </summary>
        protected override void Render(HtmlTextWriter stream)
        {
            var builder = new StringBuilder(4000);
            
            // Without a current alarm profile only a translated message is written, and no table.
            if (SessionHelper.CurrentAlarmProfile == null)
            {
                builder.Append(Translate((short)1008));
            }
            else
            {
                RenderTableHeader(builder);
                
                // Rows are numbered from 0, which gives the row ids r0, r1 and so on.
                var rowCount = 0;
                foreach (var alarmInstance in Alarms)
                {
                    RenderTableRow(builder, rowCount, alarmInstance);
                    rowCount++;
                }

                builder.Append("</tbody></table>");
            }

            stream.Write(builder.ToString());
        }

        #endregion Override Methods

        protected override void SetImages()
        {
            
        }

        protected override void SetLabels()
        {
        }

        #region Private Functions

        /// <summary>
        /// Opens the table and writes the header. The empty first header cell spans two columns,
        /// matching the note cell and the icon cell that start every body row.
        /// </summary>
        private void RenderTableHeader(StringBuilder stream)
        {
            var translatedShowBtnText = SanitizationHelper.Sanitize(Translate((short)1209));
            var translatedDevice = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE));
            var translatedCode = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CODE));
            var translatedAlarm = SanitizationHelper.Sanitize(Translate(DictionaryConstants.ALARM));
            var translatedBegin = SanitizationHelper.Sanitize(Translate(DictionaryConstants.BEGIN));
            var translatedSIS = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SUPPRESSED_INTERNAL_ALARM_STATE));
            var translatedEnd = SanitizationHelper.Sanitize(Translate(DictionaryConstants.END));
            var translatedDuration = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DURATION));

            stream.Append(
                @"<table rules=""all"" cellspacing=""0"" border=""1"" style=""border-collapse: collapse;"" id=""gridHistAlarms"" collapsetext=""-"" expandtext=""+"" collapseclass=""grtCollapseButton"" expandclass=""grtExpandButton"" class=""preformatted"">
        <caption style=""display: none;"" id=""shatVisualShow_Suppression"">" + translatedShowBtnText + @"</caption>
        <thead>
            <tr>
                <th colspan=""2""></th>
                <th>" + translatedDevice + @"</th>
                <th>" + translatedCode + @"</th>
                <th>" + translatedAlarm + @"</th>
                <th>" + translatedBegin + @"</th>
                <th>" + translatedSIS + @"</th>
                <th>" + translatedEnd + @"</th>
                <th>" + translatedDuration + @"</th>
            </tr>
        </thead>");
        }

        private void RenderTableRow(StringBuilder stream, int rowCount, HistoricalAlarmInstanceDto alarmInstance)
        {
            //Match Alarm State for Icons
            string iconName;
            // States other than Active, Disabled and Delayed give an empty icon name, so the img
            // src is just the folder path.
            switch (alarmInstance.IconState)
            {
                case AlarmIconState.Active:
                    iconName = "AlarmActive.gif";
                    break;
                case AlarmIconState.Disabled:
                    iconName = "AlarmEnded.gif";
                    break;
                case AlarmIconState.Delayed:
                    iconName = "AlarmSleeping.gif";
                    break;
                default:
                    iconName = "";
                    break;
            }

            //Style and Icon
            var styleIcon = iconName;
            var styleNote = alarmInstance.HasNote 
                                ? NoteStyle
                                : string.Empty;
            
            // Placeholders 2 and 3 form the detail link, page plus ai query parameter with the
            // alarm Id. Placeholders 4 and 5 join the icon folder and file name.
            stream.Append
                (string.Format(
                    @"<tr id=""r{0}"">
    <td style=""{1}""></td>
    <td><a target=""_blank"" href=""{2}?ai={3}""><img src=""{4}{5}""/></a></td>
    <td>{6}</td>
    <td>{7}</td>
    <td>{8}</td>
    <td>{9}</td>
    <td>{10}</td>
    <td>{11}</td>
    <td>{12}</td>
</tr>",
                    rowCount,
                    SanitizationHelper.Sanitize(styleNote),
                    "/Alarms/AlarmHistory03_dets.aspx",
                    alarmInstance.Id, // ID - unique alarm number
                    "/media/img/Networks/Alarms/",
                    styleIcon,
                    SanitizationHelper.Sanitize(alarmInstance.DeviceName),
                    SanitizationHelper.Sanitize(alarmInstance.AlarmCode),
                    SanitizationHelper.Sanitize(alarmInstance.AlarmName),
                    SanitizationHelper.Sanitize(alarmInstance.Created),
                    SanitizationHelper.Sanitize(alarmInstance.SuppressedTime),
                    SanitizationHelper.Sanitize(alarmInstance.EndDate),
                    SanitizationHelper.Sanitize(alarmInstance.Duration)));
        }

        #endregion Private Functions
    }
}
