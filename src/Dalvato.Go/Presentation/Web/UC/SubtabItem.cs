/*
 * Renders one sub-tab as raw HTML: a div carrying ObjId and the tab CSS class, wrapped around a
 * link to LinkUrl whose label sits in a span. A parent menu sets the properties in its own
 * Page_Load, which ASP.NET runs before this child's Page_Load, where the markup is composed.
 * LinkUrl survives postbacks through view state, while the label does not.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabItem : System.Web.UI.UserControl
    {
        private string _lblText;
        private string _lnkUrl;
        private string _tmpLblTag;

        protected Literal litMenuItem;

        public SubtabItem()
        {
            // Starts at -1 until a menu assigns an id. This control stores the id but never reads
            // it.
            this.BusinessFunctionId = -1;
        }

        public virtual Int32 BusinessFunctionId { get; set; }

        public String LblTag
        {
            get { return _tmpLblTag; }
            // The getter returns the wrapped form, so setting "Users" and reading it back gives
            // "<span>Users</span>".
            set
            {
                this._lblText = value;
                this._tmpLblTag = "<span>" + this._lblText + "</span>";
            }
        }

        public String LinkUrl
        {
            // The key includes the control ID, for example "linkUrl" followed by "sbtTab0", so
            // each tab keeps its own URL across postbacks.
            get { return (String)ViewState["linkUrl" + this.ID]; }
            set
            {
                this._lnkUrl = value;
                ViewState["linkUrl" + this.ID] = this._lnkUrl;
            }
        }

        public String ObjCssClass { get; set; }

        public String ObjId { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A tab that is not visible gets empty markup. The property values are joined into the
            // HTML exactly as given.
            litMenuItem.Text = this.Visible == true ? "<div id=\"" + ObjId + "\" class=\"tab " + ObjCssClass + "\"><a href=\"" + LinkUrl + "\">" + LblTag + "</a></div>" : String.Empty;
        }
    }
}
