/*
 * Renders an image-and-text status element as a one-row table spread across five literals during
 * pre-render. The image, and the description when LinkUrl is set, are wrapped in links that use
 * the optional Target. The label and description cells share or open tags depending on which texts
 * are present. When Visible is false nothing is built.
 */
#region

using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SySmartElement : System.Web.UI.UserControl
    {
        private string _lnkUrl = string.Empty;
        private string _tmpCssClass;
        private string _tmpImgUrl;
        private string _tmpTarget;
        private string _tmpTxtDesc;
        private string _tmpTxtLabel;
        /// <summary>
        /// Write-only values kept in view state under keys that end with the control ID.
        /// </summary>
        public int LabelModule { set { ViewState["ilbLabelModule" + ID] = value; } }
        public int LabelEntry { set { ViewState["ilbLabelEntry" + ID] = value; } }
        public string ImageURL { get; set; }

        public string LinkUrl
        {
            // LinkUrl survives postbacks through view state keyed by the control ID.
            get { return (string) ViewState["linkUrl" + ID]; }
            set
            {
                _lnkUrl = value;
                ViewState["linkUrl" + ID] = _lnkUrl;
            }
        }

        public string TxtLabel { get; set; } = string.Empty;
        public string TxtDesc { get; set; } = string.Empty;
        public string TxtDescTooltip { get; set; } = string.Empty;
        public string DivCssClass { get; set; } = string.Empty;
        public string DivId { get; set; }
        public string Target { get; set; } = string.Empty;

        // ReSharper disable InconsistentNaming
        protected void Page_PreRender(object sender, EventArgs e)
            // ReSharper restore InconsistentNaming
        {
            if (Visible == false) return;

            var hasLink = !string.IsNullOrEmpty(LinkUrl);
            // The label text is sanitized and followed by a colon.
            var label = "<span>" + SanitizationHelper.Sanitize(TxtLabel) + ":</span>";
            var tagAddOns = !string.IsNullOrEmpty(Target) ? "target=\"" + Target + "\"" : string.Empty;
            var img = "<img alt=\"\" src=\"" + ImageURL + "\"/>";

            litDivOpen.TextUnsanitized = "<table id=\"" + DivId + "\" class=\"" + DivCssClass +
                                         "\" cellspacing=\"0\" cellpadding=\"0\"><tr>";
            var imgAndLink = !hasLink
                ? img ?? ""
                : "<a href=\"" + LinkUrl + "\" " + tagAddOns + ">" + img + "</a>";

            litImg.TextUnsanitized = "<td class=\"imgstatus\">" + imgAndLink + "</td>";
            
            // With both label and description set, lblInfo opens a txtstatus cell and litDes
            // continues it and closes it, so both texts share one cell. With only a label, lblInfo
            // closes its own cell. With only a description, litDes opens the cell itself. With
            // neither, no text cell is written.
            lblInfo.Visible = !string.IsNullOrEmpty(TxtLabel);
            litDes.Visible = !string.IsNullOrEmpty(TxtDesc);
            var tagClose = litDes.Visible ? "" : "</td>";    
            var tagOpen = lblInfo.Visible ? "" : "<td class=\"txtstatus\">";
            lblInfo.TextUnsanitized = "<td class=\"txtstatus\" title=\"" + TxtDescTooltip + "\">" + label + tagClose;

            var desc = hasLink
                ? "<a href=\"" + LinkUrl + "\" " + tagAddOns + "><blockquote>" + SanitizationHelper.Sanitize(TxtDesc) +
                  "</blockquote></a>"
                : "<blockquote>" + SanitizationHelper.Sanitize(TxtDesc) + "</blockquote>";
            litDes.TextUnsanitized = tagOpen + desc + "</td>";
            litDivClose.TextUnsanitized = "</tr></table>"; 
            
        }
    }
}
