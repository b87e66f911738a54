using System;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// This class represents a control for the need system restart legend in the user settings page
    /// </summary>
    public class SettingsNeedRestartLegend : WebUserControl
    {
        protected System.Web.UI.WebControls.Image iconRestart;
        protected System.Web.UI.WebControls.Literal litMessage;

        protected void Page_Load( object sender, EventArgs e )
        {
            this.SetImages();
            this.SetLabels();
        }

        protected override void SetLabels()
        {
            this.litMessage.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));
        }

        protected override void SetImages()
        {
            this.iconRestart.ImageUrl = "/media/img/Others/Settings/" + "NeedRestart.png";
        }
    }
}
