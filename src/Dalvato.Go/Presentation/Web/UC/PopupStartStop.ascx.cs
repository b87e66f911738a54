/*
 * Shows the data acquisition start/stop block and handles its button. Page_Load copies status and
 * settings from the host page's LastDto into fields. GetArguments bundles those fields with this
 * control's child controls, and the StartStop helper uses that bundle both to set the labels and
 * to carry out a click. A click ends with a redirect to the same URL, so the page is rebuilt from
 * a fresh request.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.Tools;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupStartStop : WebUserControl
    {
        /// <summary>
        /// Filled in Page_Load from LastDto; each field has a default for when the DTO or the
        /// nested object is null.
        /// </summary>
        private bool _allowStopAcquisitions;
        private DataAcquisitionStatus _dataAcquisitionStatus;
        private DateTime? _restartAt;
        private double _restartAfterMinutes;

        /// <summary>
        /// Includes the modal popup stylesheet link.
        /// </summary>
        public static void IncludeModalPopupCss(Literal modalPopupCssLink)
        {
            // Writes a complete link tag into the given literal, replacing its text.
            modalPopupCssLink.Text = "<link rel=\"stylesheet\" href=\"/media/css/ModalPopUp.css\" type=\"text/css\" media=\"screen\" />";
        }

        /// <summary>
        /// Verify if it was the btnStartStop that causes the postback. We need to open the popup in order to cause
        /// the controller to ask to start stop, the user will be asked. If the user answer will be the base of start ot stop acq.
        /// </summary>
        internal bool IsStartStopButtonClicked()
        {
            // Compares with Contains, so a target id prefixed by naming containers still matches
            // the button's bare ID.
            return (Page.Request.Form["__EVENTTARGET"].Contains(dataAcquisitionButton.ID));
        }

        /// <summary>
        /// Captures the field values at call time, so it carries the DTO-based values only after
        /// Page_Load has run.
        /// </summary>
        private StartStopOperationArguments GetArguments()
        {
            var args = new StartStopOperationArguments
            {
                Variables = new StartStopOperationVariablesArguments
                {
                    DataAcquisitionStatus = _dataAcquisitionStatus,
                    AllowStopAcquisitions = _allowStopAcquisitions,
                    AutomaticRestartAtTime = _restartAt,
                    RestartAfterMinutes = _restartAfterMinutes
                },
                Controls = new StartStopOperationPageControlsArguments
                {
                    Page = (WebPage)this.Page,
                    Container = startStopAcquisitionsBlock,
                    TitleLabel = dataAcquisitionTitle,
                    Button = dataAcquisitionButton,
                    StatusLabel = dataAcquisitionStatusLabel,
                    StatusTextLiteral = dataAcquisitionStatusText,
                    WhenStoppedRestartAtTimeLabel = whenStoppedRestartAtLabel,
                    WhenStartedRestartAfterLabel = whenStartedRestartAfterLabel,
                    WhenStartedMinutesTextBox = whenStartedMinutesTextBox,
                    WhenStartedMinutesLabel = whenStartedMinutesLabel
                }
            };
            return args;
        }

        protected void dataAcquisitionStartStop_Click(object sender, EventArgs e)
        {
            // The labels are refreshed after the operation so they show the new status before the
            // redirect ends the response.
            StartStop.DataAcquisitionStartStopClick(GetArguments());
            SetLabels();
            SetImages();

            Response.Redirect(Request.Url.ToString()); // [REMARK] this line is confusing, because it forces a page refresh, as a by-product of execute an Stop/Stop
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            var dto = ((BaseWebPage)this.Page).LastDto;

            // With no SupervisorStatus, the cast gives DataAcquisitionStatus value 0.
            _dataAcquisitionStatus = (DataAcquisitionStatus)(dto?.SupervisorStatus?.DataAcquisitionStatus ?? 0);
            _allowStopAcquisitions = (dto?.GenericSettings?.AllowStopAcquisitions ?? false);
            _restartAt = dto?.SupervisorStatus?.RestartAcquisitionTime ?? null;
            // Without GenericSettings, the restart delay falls back to 300 minutes.
            _restartAfterMinutes = dto?.GenericSettings?.AcquisitionRestartAfterTimeTotalMinutes ?? 300.0;

            // Labels are set here only on the first request; the click handler calls SetLabels
            // itself after changing the status.
            if (!IsPostBack)
            {
                SetLabels();
            }

            // When the setting asks for it, emits a script that sets the client global
            // $ShowStartStopPopupFromToolbarClick to true; otherwise the literal is left as it is.
            if (dto?.GenericSettings?.ShowStartStopPopup ?? false)
                LiteralShowStartStopPopupFromToolbarClick.Text = "<script language=\"JavaScript\" type=\"text/JavaScript\">\r\n" +
                "                         //<![CDATA[\r\n" +
                "                         $ShowStartStopPopupFromToolbarClick = true;\r\n" +
                "                         //]]>\r\n" +
                "                </script>";
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            StartStop.SetLabelsForAcquisitionsStatus(GetArguments());
        }
    }
}
