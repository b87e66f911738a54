/*
 * Shows an error or information box whose content depends on session state and the query string.
 * Page_Load first fills a default title and subtitle. Then, if the session holds a WebMessage
 * exception, ShowMessage overwrites them; otherwise a WebError exception leads to ShowError. With
 * neither entry, the defaults remain.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.Helpers;
using Exception = System.Exception;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class UC_MessageControl : WebUserControl
    {
        private const int DictionaryModule = 1;
        private const int CameAcrossAProblemKey = 1020;
        private const int PageWeCantShowKey = 1036;

        protected Panel boxCustomMessage;
        protected Literal lblTitle;
        protected Literal lblSubtitle;
        protected Literal lblDet1;
        protected Literal lblDet2;
        protected Literal lblDet3;

        #region EVENTS

        protected void Page_Load(object sender, EventArgs e)
        {
            var pageName = SessionHelper.WebRequestPage;

            var msgType = Request.QueryString["msg"];

            // Delineates the message box as a message
            this.boxCustomMessage.CssClass += " message";
            this.lblTitle.Text = SanitizationHelper.Sanitize(DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, DictionaryModule, CameAcrossAProblemKey, null));

            // The msg query value is matched with an ordinal, case-sensitive substring search, so
            // any value containing frmError, such as frmError404, selects the "page we can't show"
            // subtitle. A missing or different value gives the translated ERROR and NOT_FOUND
            // texts joined by ": ".
            if (!string.IsNullOrEmpty(msgType) && msgType.IndexOf("frmError", StringComparison.Ordinal) > -1)
            {
                this.lblSubtitle.Text = SanitizationHelper.Sanitize(DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, DictionaryModule, PageWeCantShowKey, null));
            }
            else
            {
                this.lblSubtitle.Text = SanitizationHelper.Sanitize(DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.ERROR)) + ": ";
                this.lblSubtitle.Text += SanitizationHelper.Sanitize(DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.NOT_FOUND));
            }

            // WebMessage wins when both session entries exist. Each entry must hold an Exception,
            // since the cast throws InvalidCastException for any other type.
            if (Session["WebMessage"] != null)
            {
                var webMessage = (Exception)Session["WebMessage"];
                ShowMessage(pageName, webMessage);
            }
            else
            {
                if (Session["WebError"] != null)
                {
                    var webError = (Exception)Session["WebError"];
                    ShowError(pageName, webError);
                }
            }
        }

        private void ShowError(string pageName, Exception ex)
        {
            // CssClass already received " message" in Page_Load, so an error box ends up with "
            // message error" appended to its class.
            this.boxCustomMessage.CssClass += " error";
            this.lblTitle.Text = this.Translate(DictionaryConstants.AN_ERROR_HAS_OCCURRED);
            this.lblSubtitle.Text = SanitizationHelper.Sanitize(ex.Message);

            this.lblDet1.Text = "<b>Requested page:</b>" + SanitizationHelper.Sanitize(pageName);

            // The inner exception's message is shown only when an inner exception exists.
            if (ex.InnerException != null)
            {
                this.lblDet3.Text = "<b>Requested page:</b>" + SanitizationHelper.Sanitize(ex.InnerException.Message);
            }
        }

        private void ShowMessage(string pageName, Exception ex)
        {
            // Appends " message" a second time, giving " message message" after the Page_Load
            // step.
            this.boxCustomMessage.CssClass += " message";
          
            this.lblTitle.Text = DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, DictionaryModule, CameAcrossAProblemKey, null);
            this.lblSubtitle.Text = SanitizationHelper.Sanitize(ex.Message);

        }
        #endregion EVENTS

        #region NOT_USED

        protected override void SetLabels()
        {
        }

        protected override void SetImages()
        {
        }

        #endregion NOT_USED
    }
}
