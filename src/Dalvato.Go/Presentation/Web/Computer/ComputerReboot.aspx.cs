/*
 * Restarts the server service, either immediately on load when the "rebootImmediately" query value
 * is non-empty, or when the reboot button is clicked. A successful restart command signs the user
 * out and redirects to the login page. A backend error or an exception leaves the user on the page
 * with a stop-type message.
 */
using System;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Frontend.Web.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.Utils;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Computer
{
    /// <summary>
    ///     Page used to reboot the server service.
    /// </summary>
    public partial class ComputerReboot : WebPage
    {
        //Query string constants
        public static string URL_PARAM_REBOOT_IMMEDIATELY = "rebootImmediately";

        /// <summary>
        /// Holds the reboot info from the GET in Page_Load; RebootServer replaces it with the
        /// result of the restart command.
        /// </summary>
        private Dto<ComputerControllerRebootInfoDto> _dto;

        public override String RouteId => "computer-reboot";

        protected override Int32 BusinessFunctionId => 2;


        protected void Page_Load(Object sender, EventArgs e)
        {
            _dto = this.Get<Dto<ComputerControllerRebootInfoDto>>("computer", "reboot").Data;

            // The key must be present and its value non-empty. For example, "?rebootImmediately=1"
            // reboots, while "?rebootImmediately=" does not.
            if (Request.QueryString.AllKeys.Contains(URL_PARAM_REBOOT_IMMEDIATELY) &&
                !String.IsNullOrEmpty(Request.QueryString[URL_PARAM_REBOOT_IMMEDIATELY]))
            {
                Log("Page ComputerReboot received a reboot immediately command from query string.", TraceLevel.Info);
                // This runs before SetLabels. On success, RebootServer redirects away, so the
                // labels matter only when the reboot fails.
                RebootServer();
            }
            SetLabels();

        }


        protected void rebootButton_OnClick(Object sender, EventArgs e)
        {
            RebootServer();
        }

        /// <summary>
        ///     Reboots the server.
        /// </summary>
        private void RebootServer()
        {
            try
            {
                Log("Rebooting Server Service", TraceLevel.Info);
                // Any earlier message is cleared first, so only the outcome of this attempt is
                // shown.
                GeneralMessage1.Text = null;
                var command = new ComputerControllerRebootCommandDto();
                _dto = Post<ComputerControllerRebootCommandDto, ComputerControllerRebootInfoDto>(command, "computer", "reboot", "restart-service").Data;
                // Both a null result and IsError take the error branch. The null-conditional in
                // the message below keeps a null result from throwing.
                if (_dto != null && !_dto.IsError)
                {
                    Log(
                        "Service reboot command successfully received by server, user will be signed out and redirected to login page.",
                        TraceLevel.Info);
                    // The session is ended before redirecting, so the user must sign in again once
                    // the service is back.
                    SessionHelper.SignOut(true);
                    Response.Redirect("/Login.aspx");
                }
                else
                {
                    //Server Error occured
                    var logMessage = "Server is unable to reboot " + _dto?.Message;
                    Log(logMessage, TraceLevel.Error);
                    GeneralMessage1.Text = logMessage;
                    GeneralMessage1.Type = GeneralMessageType.Stop;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with details and shown to the user with a "Reboot Failed"
                // prefix.
                Log("Exception Rebooting Server Service", ex);
                GeneralMessage1.Text = "Reboot Failed " + ex.Message;
                GeneralMessage1.Type = GeneralMessageType.Stop;
            }


        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            rebootButton.Text = DictionaryConstants.REBOOT[CultureInfo];
            rebootTitle.Text = DictionaryConstants.REBOOT[CultureInfo];
        }

        /// <summary>
        ///     Sets the Titles of the page and the Tab names.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(DictionaryConstants.COMPUTER[CultureInfo]);
            PageTitle1.AddLevel(DictionaryConstants.REBOOT[CultureInfo]);
        }
    }
}
