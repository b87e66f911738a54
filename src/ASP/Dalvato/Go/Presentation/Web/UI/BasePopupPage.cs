/*
 * Base class for popup pages. It adds a per-page resource-text object, an accessor for the running
 * HttpApplication, a helper for two-part labels, and Toolbar. Toolbar looks up image buttons by
 * fixed IDs and gives each one found a localized tooltip. The location-cancel button also gets a
 * client-side confirmation that stops its own postback.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;




using Dalvato.Go.Business.Data;
using Dalvato.Go.Presentation.Web.UC;

using System.Net.Mail;

namespace Dalvato.Go.Presentation.Web.UI
{
    public class BasePopupPage : BasePage
    {
        /// <summary>
        /// Per-instance resource text source used by Toolbar for tooltips and the confirmation
        /// text.
        /// </summary>
        public GlobalResources MG_Text = new GlobalResources();

        public HttpApplication httpApplication
        {
            get
            {
                // Casts the current context's application instance, so it needs a live request
                // context.
                return (HttpApplication)this.Context.ApplicationInstance;
            }
        }

        #region "---Global Resource"

        /// <summary>
        /// Format Right and Left Label
        /// </summary>
        public void FormatRightLeftLabel(Label LabelRL, string strLabel)
        {
            if (LabelRL != null)
            {
                LabelRL.Text = CommonWebUtility.FormatLeftRightLabel(strLabel);
                // The class is added only when a pipe appears after the first character.
                // "Left|Right" gives index 4 and gets w_rlr. "|Right" gives index 0 and does not.
                if (strLabel.IndexOf("|", 0) > 0) LabelRL.CssClass = "w_rlr";
            }
        }

        #endregion

        //Toolbar
        #region "---Toolbar"

        /// <summary>
        /// Setting up the toolbar on the page (If existing)
        /// </summary>
        public void Toolbar()
        {
            // Page.FindControl returns null when the ID is absent, and the cast lets null through.
            // A control with this ID that is not an ImageButton throws an InvalidCastException.
            ImageButton _AddDetail = (ImageButton)this.Page.FindControl("ibtnAddDetail");
            if (_AddDetail != null)
            { _AddDetail.ToolTip = MG_Text.MapLocationDetail(GlobalResources.MapLocationResource_enum.MapLocation_Insert_Text); }

            ImageButton _EditDetail = (ImageButton)this.Page.FindControl("ibtnEditDetail");
            if (_EditDetail != null)
            { _EditDetail.ToolTip = MG_Text.MapLocationDetail(GlobalResources.MapLocationResource_enum.MapLocation_Update_Text); }

            ImageButton _CancelDetail = (ImageButton)this.Page.FindControl("ibtnCancelDetail");
            if (_CancelDetail != null)
            { _CancelDetail.ToolTip = MG_Text.MapLocationDetail(GlobalResources.MapLocationResource_enum.MapLocation_Cancel_Text); }

            ImageButton _DeleteDetail = (ImageButton)this.Page.FindControl("ibtnDeleteDetail");
            if (_DeleteDetail != null)
            { _DeleteDetail.ToolTip = MG_Text.MapLocationDetail(GlobalResources.MapLocationResource_enum.MapLocation_Delete_Text); }

            ImageButton _Close = (ImageButton)this.Page.FindControl("ibtnClose");
            if (_Close != null)
            { _Close.ToolTip = MG_Text.MapLocationDetail(GlobalResources.MapLocationResource_enum.MapLocation_Close_Text); }

            // The location buttons reuse the insert, update and cancel texts of the detail
            // buttons.
            ImageButton _LocationAdd = (ImageButton)this.Page.FindControl("ibtnLocationAdd");
            if (_LocationAdd != null)
            { _LocationAdd.ToolTip = MG_Text.MapLocationDetail(GlobalResources.MapLocationResource_enum.MapLocation_Insert_Text); }

            ImageButton _LocationEdit = (ImageButton)this.Page.FindControl("ibtnLocationEdit");
            if (_LocationEdit != null)
            { _LocationEdit.ToolTip = MG_Text.MapLocationDetail(GlobalResources.MapLocationResource_enum.MapLocation_Update_Text); }

            ImageButton _LocationCancel = (ImageButton)this.Page.FindControl("ibtnLocationCancel");
            if (_LocationCancel != null)
            {
                _LocationCancel.ToolTip = MG_Text.MapLocationDetail(GlobalResources.MapLocationResource_enum.MapLocation_Cancel_Text);
                // The trailing "return false" stops the button's own postback. Whatever follows is
                // left to the client function popupConfirm, which receives the Common_Confirm
                // text.
                _LocationCancel.OnClientClick = "popupConfirm('" + MG_Text.CommonDetail(GlobalResources.CommonResource_enum.Common_Confirm) + "'); return false;";
            }


        }

        #endregion


    }
}
