using Dalvato.Go.Business;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Computer
{
    using User = Dalvato.Go.Business.Users.User;
    /// <summary>
    ///     Update license page for the website.
    /// </summary>
    public partial class UpdateLicense : WebPage
    {
        /// <summary>
        ///     Dictionary id of the empty first title level.
        /// </summary>
        private const short EmptyTitleTextId = 1144;

        /// <summary>
        ///     Business function id of the license update.
        /// </summary>
        private const int LicenseUpdateBusinessFunctionId = 8;

        /// <summary>
        ///     Session key of the logged web user.
        /// </summary>
        private const string WebUserSessionKey = "WebUser";

        /// <summary>
        ///     Update license button on click method.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">EventArgs e.</param>
        protected void btnUpgradeLicense_Click(object sender, EventArgs e)
        {
            // The submitted text goes to the license wrapper unchanged; the result drives the
            // restart flag, the message shown and the logged entry alike.
            var updatedOk = LicenseWrapper.Instance.Set(this.textBoxNewLicense.Text);
            // The flag only ever turns on here: a failed update never clears a restart already
            // pending from an earlier change.
            TheSupervisor.RestartNeeded = TheSupervisor.RestartNeeded || updatedOk;

            // Both refreshes run after the flag is set so the toolbar shows the restart button on
            // this same postback.
            this.RefreshSupervisorStatus();
            this.RefreshRestartNeededMessageAndToolbarButton();

            this.GeneralMessage1.Text = updatedOk ? this.Translate(DictionaryConstants.LICENSE_HAS_BEEN_SUCCESSFULLY_UPDATED) : this.Translate(DictionaryConstants.INCORRECT_CODE_LICENSE_HAS_NOT_BEEN_UPDATED);
            // Cleared after the refresh so the generic reboot notice does not sit beside the
            // result message; the toolbar button stays visible.
            this.GeneralMessageRestartNeeded.Text = string.Empty;

            // The session user may be missing, in which case null is passed; the attempted code is
            // logged whether or not it was accepted.
            UserAction.Instance.Trace(this.Session[WebUserSessionKey] as User, UserActivityLoggingType.LICENSE_UPDATE, UserActivityLoggingMessages.LicenseUpdate,
                                               new LicenseUpdateInfo(this.textBoxNewLicense.Text, updatedOk));
        }

        /// <summary>
        ///     Page load method.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">EventArgs e.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // While acquisition runs the page stays read-only: the code can be viewed but not
            // submitted.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                this.btnUpgradeLicense.Enabled = false;
                this.textBoxNewLicense.Enabled = false;
                this.ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }
            else
            {
                // Outside acquisition the toolbar is hidden, yet the restart refresh below still
                // sets its button visibility.
                this.ToolBar1.Visible = false;
            }

            // Prepare Start/Stop Session modal.
            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);

            this.SetLabels();

            // The current code is sanitized before being written into a literal, as it is rendered
            // without encoding.
            this.litCurrentLicText.Text = SanitizationHelper.Sanitize(LicenseWrapper.Instance.Value);
            this.RefreshRestartNeededMessageAndToolbarButton();
        }

        /// <summary>
        ///     Update restart message visibility and toolbar button accordingly to the current flag.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton()
        {
            var restartNeeded = TheSupervisor.RestartNeeded;

            // Reads the shared supervisor flag, so a restart pending from any earlier change is
            // shown on every load.
            this.GeneralMessageRestartNeeded.Text = restartNeeded ? this.Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT) : string.Empty;
            this.ToolBar1.RestartServiceVisible = restartNeeded;
            this.ToolBar1.SetButtonVisibility();
        }

        /// <summary>
        ///     Set images.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        ///     Set labels.
        /// </summary>
        protected override void SetLabels()
        {
            this.litCurrentLicTitle.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.CURRENT_CODE));
            this.literalBoxTitle.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.UPDATE_LICENSE));
            this.litNewLicenseTitle.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.NEW_CODE));
            // Button text is not sanitized, unlike the literals, since the button encodes its own
            // text.
            this.btnUpgradeLicense.Text = this.Translate(DictionaryConstants.START_UPDATE);
        }

        /// <summary>
        ///     Set title.
        /// </summary>
        protected override void SetTitle()
        {
            this.PageTitle1.AddLevel(this.Translate(EmptyTitleTextId));
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.LICENCE));
        }

        /// <summary>
        ///     Gets business function id.
        /// </summary>
        protected override int BusinessFunctionId
        {
            get { return LicenseUpdateBusinessFunctionId; }
        }
    }
}
