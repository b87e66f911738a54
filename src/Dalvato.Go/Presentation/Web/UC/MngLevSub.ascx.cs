/*
 * Renders one menu entry as an HTML anchor. SetAttributes stores the caption and URL, and the
 * Target and ObjCssClass setters pre-format their attribute text. Page_Load then concatenates all
 * of these into the PassThrough literal, so every property must be set before this control's Load
 * runs.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class MngLevSub : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Literal litMenuItem;

        #region PROPERTIES

        string _lnkTarget = string.Empty;
        string _lblText;
        string _objCssClass = string.Empty;
        string _lnkUrl;
        /// <summary>
        /// These hold the pre-formatted text the getters return. They stay null until their setter
        /// runs, and a null adds nothing when Page_Load concatenates them.
        /// </summary>
        string _tmpTarget;
        string _tmpCssClass;
        string _tmpLblTag;

        public string LblTag
        {
            get
            {
                return this._tmpLblTag;
            }
            set
            {
                this._lblText = value;
                this._tmpLblTag = "<span>" + this._lblText + "</span>";
            }
        }
        public string LinkUrl
        {
            get
            {
                // Only the URL is kept in ViewState, under a key that includes the control ID, so
                // it is still available on a postback where SetAttributes is not called; the other
                // properties live in plain fields.
                return (string)this.ViewState["linkUrl" + this.ID];
            }
            set
            {
                this._lnkUrl = value;
                this.ViewState["linkUrl" + this.ID] = this._lnkUrl;
            }
        }
        public string ObjCssClass
        {
            get
            {
                return this._tmpCssClass;
            }
            set
            {
                this._objCssClass = value;
                // For example, keep-menu-item-when-offline-network becomes
                // class="keep-menu-item-when-offline-network", while null or empty gives an empty
                // string.
                this._tmpCssClass = !string.IsNullOrEmpty(this._objCssClass) ? "class=\"" + this._objCssClass + "\"" : string.Empty;
            }
        }
        public string ObjId { get; set; }
        public string Target
        {
            get
            {
                return this._tmpTarget;
            }
            set
            {
                this._lnkTarget = value;
                this._tmpTarget = !string.IsNullOrEmpty(this._lnkTarget) ? "target=\"" + this._lnkTarget + "\"" : string.Empty;
            }
        }

        #endregion PROPERTIES

        #region METHODS

        public void SetAttributes(string lblTag, string linkUrl)
        {
            this.LblTag = lblTag;
            this.LinkUrl = linkUrl;
        }

        #endregion METHODS

        #region EVENTS

        protected void Page_Load(object sender, EventArgs e)
        {
            // PassThrough writes the built string without encoding, so the anchor and span tags
            // reach the browser as markup.
            litMenuItem.Mode = System.Web.UI.WebControls.LiteralMode.PassThrough;
            litMenuItem.Text = "<a id=\"" + this.ObjId + "\" " + this.ObjCssClass + " href=\"" + this.LinkUrl + "\" " + this.Target + ">" + this.LblTag + "</a>";
        }

        #endregion EVENTS
    }
}
