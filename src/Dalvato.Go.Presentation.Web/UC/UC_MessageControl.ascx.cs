/*
 * Shows an informational or error box built from the "msg" query value and from an exception
 * stored in the session. Page_Load first sets a default title and a subtitle chosen from the
 * query, then lets a session exception overwrite them through ShowMessage or ShowError.
 */
using System;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.Helpers;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class UC_MessageControl : WebUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string errorReason  = Request.QueryString["msg"];

            boxCustomMessage.CssClass += " message";
            lblTitle.TextUnsanitized = SanitizationHelper.Sanitize(Translate((short)1020));

            // Matching is by ordinal substring, and "domError" is tested first, so a value such as
            // "frmError,domError" gets text 1035; any other value leaves the subtitle unset.
            if (!string.IsNullOrEmpty(errorReason) && errorReason.IndexOf("domError", StringComparison.Ordinal) > -1)
            {
                lblSubtitle.TextUnsanitized = SanitizationHelper.Sanitize(Translate((short)1035));
            }
            else if (!string.IsNullOrEmpty(errorReason) && errorReason.IndexOf("frmError", StringComparison.Ordinal) > -1)
            {
                lblSubtitle.TextUnsanitized = SanitizationHelper.Sanitize(Translate((short)1036));
            }

            // WebMessage takes precedence over WebError when both are present, and either entry
            // must hold an Exception or the cast fails. This control only reads the entries and
            // does not clear them.
            if (Session["WebMessage"] != null)
            {
                var msg = (Exception)Session["WebMessage"];
                ShowMessage(msg);
            }
            else if (Session["WebError"] != null)
            {
                var ex = (Exception)Session["WebError"];
                ShowError(ex);
            }
        }

        protected override void SetImages()
        {}

        protected override void SetLabels()
        {}

        private void ShowError(Exception ex)
        {
            // This class is appended after the " message" class that Page_Load already added, so
            // the error box carries both classes.
            boxCustomMessage.CssClass += " error";

            lblTitle.Text             = SanitizationHelper.Sanitize(Translate(DictionaryConstants.AN_ERROR_HAS_OCCURRED));
            lblSubtitle.Text          = SanitizationHelper.Sanitize(ex.Message);
            lblDet1.Text              = "<b>Requested page:</b>" + SanitizationHelper.Sanitize(SessionHelper.WebRequestPage);
            lblDet2.Text              = "<b>Stack trace:</b>"    + SanitizationHelper.Sanitize(ex.StackTrace);

            if (ex.InnerException != null)
            {
                lblDet3.Text = "<b>Inner exception:</b>" + SanitizationHelper.Sanitize(ex.InnerException.Message);
            }
        }

        private void ShowMessage(Exception ex)
        {
            boxCustomMessage.CssClass += " message";

            lblTitle.TextUnsanitized    = SanitizationHelper.Sanitize(Translate((short)1020));
            lblSubtitle.TextUnsanitized = SanitizationHelper.Sanitize(ex.Message);
        }
    }
}
