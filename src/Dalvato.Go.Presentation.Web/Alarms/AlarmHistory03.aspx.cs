/*
 * Renders the third step of the alarm history screens. It needs an alarm profile left in the
 * session by an earlier page, and shows that profile's interval type and its from and to dates.
 * Its toolbar goes back, exports the history as CSV or clears the device and resource boxes. The
 * export writes the CSV straight into the response and then ends it, so no page markup follows the
 * file.
 */
namespace Dalvato.Go.Presentation.Web.Alarms
{
    using System;
    using System.Text;
    using System.Web;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Presentation.Common;
    using Dalvato.Go.Presentation.Web.UC;

    public class AlarmHistory03 : WebPage
    {
        protected PageTitle PageTitle1;
        protected ToolBar toolBar;
        protected HistoricalAlarms historicalAlarms;
        protected System.Web.UI.WebControls.Label labelConfigurations;
        protected System.Web.UI.WebControls.TextBox textBoxDevice;
        protected System.Web.UI.WebControls.TextBox textBoxResource;
        protected System.Web.UI.WebControls.Label labelDateFrom;
        protected System.Web.UI.WebControls.Label labelDateTo;
        protected System.Web.UI.WebControls.Label labelTimeIntervalType;
        protected System.Web.UI.WebControls.Label labelTimeIntervalTitle;
        protected System.Web.UI.WebControls.Literal literalDevice;
        protected System.Web.UI.WebControls.Literal literalResource;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Every label below reads the session profile, so the page cannot render without one;
            // the return keeps the rest of the method from running after the redirect.
            if (SessionHelper.CurrentAlarmProfile == null)
            {
                Response.Redirect(@"/Alarms/AlarmHistory01.aspx");
                return;
            }

            // Control events are raised after Load on each postback, so the handler has to be
            // attached on every request, postbacks included, or toolbar clicks would do nothing.
            this.toolBar.ButtonClick += new ButtonClickEventHandler(this.toolBar_ButtonClick);

            this.labelTimeIntervalType.Text = Translate(DictionaryConstants.TYPE) + ": " +
                                              Translation.HistoricalIntervalType(
                                                  CultureInfo, SessionHelper.CurrentAlarmProfile.HistoricalIntervalType);

            // Dates are formatted with the page culture, so the same Since value prints with the
            // date order and separators of the user's language.
            this.labelDateFrom.Text = Translate(DictionaryConstants.FROM) + ": " +
                                      SessionHelper.CurrentAlarmProfile.Interval.Since.ToString(CultureInfo);

            this.labelDateTo.Text = Translate(DictionaryConstants.TO) + ": " +
                                    SessionHelper.CurrentAlarmProfile.Interval.Until.ToString(CultureInfo);

            this.SetLabels();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            this.labelTimeIntervalTitle.Text = this.Translate((short)71, 0);
            this.literalDevice.Text = SanitizationHelper.Sanitize( Translate( DictionaryConstants.DEVICES ) );
            this.literalResource.Text = SanitizationHelper.Sanitize( Translate( DictionaryConstants.RESOURCES ) );
        }

        protected override void SetTitle()
        {
        }

        private void toolBar_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.Back:
                    Response.Redirect(@"/Alarms/AlarmHistory01.aspx");
                    break;

                case ToolbarButtonType.Export:
                    string fileName = FileNameFormatter.GetHistoricalAlarmCsv(CultureCode);

                    this.Response.ContentType = "application/vnd.ms-excel";
                    // The attachment disposition with a quoted file name makes the browser save
                    // the response as a download under that name instead of showing it.
                    this.Response.AddHeader("content-disposition", "attachment;filename=\"" + fileName + "\"");

                    // Intestazione per file UTF-8: http://stackoverflow.com/a/4726350
                    Response.BinaryWrite(Encoding.UTF8.GetPreamble());

                    // Each piece of text from the generator is HTML-decoded before writing, so an
                    // entity such as &amp; ends up as a plain character in the CSV.
                    Action<string> lineWriter = text => this.Response.Write(HttpUtility.HtmlDecode(text));

                    // Genero il contenuto CSV
                    HistoricalAlarmExport.Generate(lineWriter,
                                                   SessionHelper.CurrentAlarmProfile,
                                                   this.CultureInfo);

                    // Ending the response here stops the page from rendering its own HTML after
                    // the CSV rows.
                    Response.End();
                    break;

                case ToolbarButtonType.GridReset:
                    // Only the two filter boxes are cleared here; nothing else is reset.
                    this.textBoxDevice.Text = this.textBoxResource.Text = string.Empty;

                    break;
            }
        }
    }
}
