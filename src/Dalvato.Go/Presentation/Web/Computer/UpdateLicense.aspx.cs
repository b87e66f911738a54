/*
 * Shows the current licence code and lets the user submit a new one through the "computer"
 * controller's "upgrade-license" REST action. Page_Load fetches the licence value and the
 * supervisor's restart flag. The upgrade button posts the typed code and shows the controller's
 * message. Both paths then call RefreshRestartNeededMessageAndToolbarButton, which keeps the
 * restart warning and the toolbar's restart button in step with the latest flag.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

namespace Dalvato.Go.Presentation.Web.Computer
{
    using mUC = Dalvato.Go.Presentation.Web.UC;

    public class UpdateLicense : WebPage
    {
        #region UC_PageElements
        protected mUC.ToolBar ToolBar1;
        protected Literal modalPopupCSSLink;
        protected mUC.GeneralMessage GeneralMessage1;
        protected mUC.GeneralMessage GeneralMessageRestartNeeded;
        protected Literal literalBoxTitle;
        protected Literal litCurrentLicTitle;
        protected Literal litCurrentLicText;
        protected Literal litNewLicenseTitle;
        protected TextBox textBoxNewLicense;
        protected Button btnUpgradeLicense;
        protected mUC.PageTitle PageTitle1;
        #endregion UC_PageElements

        #region WebPage definition
        public override string RouteId
        {
            get { return "computer-update-license"; }
        }
        protected override int BusinessFunctionId => 8;

        protected void Page_Load(object sender, EventArgs e)
        {
            var restResult = Get<Dto<ComputerControllerUpgradeLicenseDto>>(
                controller: "computer",
                action: "upgrade-license");
            var dto = restResult.Data;

            ToolBar1.Visible = false;
            mUC.PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink);
            SetLabels();
            // The licence value goes into the Literal unsanitized, unlike the translated labels.
            litCurrentLicText.Text = dto.Result.LicenceValue;

            RefreshRestartNeededMessageAndToolbarButton(isRestartNeeded: dto.SupervisorStatus.RestartNeeded);
        }
        
        #endregion 

        #region Language

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            litCurrentLicTitle.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CURRENT_CODE));
            literalBoxTitle.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.UPDATE_LICENSE));
            litNewLicenseTitle.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.NEW_CODE));
            btnUpgradeLicense.Text = Translate(DictionaryConstants.START_UPDATE);

        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.UPGRADE));
            PageTitle1.AddLevel(Translate(DictionaryConstants.LICENCE));
        }

        #endregion Language

        /// <summary>
        /// Posts the raw text box content under the key "update". The response's Message is shown
        /// whatever its outcome, and its restart flag drives the warning.
        /// </summary>
        protected void btnUpgradeLicense_Click(object sender, EventArgs e)
        {
            // do post
            var newLicense = textBoxNewLicense.Text;
            var restResult = Post<string, ComputerControllerUpgradeLicenseDto>(
                content: newLicense,
                controller: "computer",
                action: "upgrade-license",
                key: "update");
            var responseDto = restResult.Data;

            GeneralMessage1.Text = responseDto.Message;
            // The warning is cleared first. The refresh below then writes it again only if the
            // response still reports a restart is needed.
            GeneralMessageRestartNeeded.Text = "";
            RefreshRestartNeededMessageAndToolbarButton(isRestartNeeded: responseDto.SupervisorStatus.RestartNeeded);
        }

        /// <summary>
        /// Sets the restart warning text and the toolbar's restart flag together from one value.
        /// SetButtonVisibility is then called so the toolbar applies the changed flag.
        /// </summary>
        private void RefreshRestartNeededMessageAndToolbarButton(bool isRestartNeeded)
        {
            var restartNeededMessage = SanitizationHelper.Sanitize(Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));
            GeneralMessageRestartNeeded.Text = isRestartNeeded ? restartNeededMessage : "";
            ToolBar1.RestartServiceVisible = isRestartNeeded;
            ToolBar1.SetButtonVisibility();
        }
    }
}
