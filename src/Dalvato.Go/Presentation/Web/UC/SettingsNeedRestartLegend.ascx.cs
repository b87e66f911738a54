/*
 * Shows the restart icon beside a translated notice that a setting needs a system reboot,
 * explaining the same icon the settings controls display.
 */
using System;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SettingsNeedRestartLegend : WebUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SetImages();
            SetLabels();
        }

        protected override void SetLabels()
        {
            this.litMessage.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));
        }

        protected override void SetImages()
        {
            iconRestart.ImageUrl = "/media/img/Others/Settings/NeedRestart.png";
        }
    }
}
