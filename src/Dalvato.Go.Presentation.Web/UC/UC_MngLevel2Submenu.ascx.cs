/*
 * Renders one submenu entry as a single anchor that holds an image and a label. The setters build
 * ready-made HTML fragments as values are assigned, and Page_Load joins those fragments into the
 * literal. Only the link URL is kept in view state, so the other values must be assigned on every
 * request before Page_Load runs.
 */
using System;
using System.Web.UI;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class MngLevSub : UserControl
    {
        private string _lnkUrl;
        private string _imgUrl;
        private string _lblText;
        private string _tmpTarget;
        private string _tmpCssClass;
        private string _tmpImgTag;
        private string _tmpLblTag;

        public string ObjId { get; set; }
        private string _objCssClass = string.Empty;

        public string ObjCssClass
        {
            // Returns the built attribute, not the raw value: setting "active" makes this return
            // class="active", while null or empty yields an empty string, so the anchor gets no
            // class attribute.
            get { return _tmpCssClass; }
            set
            {
                _objCssClass = value;
                if (!String.IsNullOrEmpty(_objCssClass))
                {
                    _tmpCssClass = "class=\"" + _objCssClass + "\"";
                }
                else
                {
                    _tmpCssClass = string.Empty;
                }
            }
        }

        private string _lnkTarget = string.Empty;
        public string Target
        {
            get { return _tmpTarget; }
            set
            {
                _lnkTarget = value;
                if (!String.IsNullOrEmpty(_lnkTarget))
                {
                    _tmpTarget = "target=\"" + _lnkTarget + "\"";
                }
                else
                {
                    _tmpTarget = string.Empty;
                }
            }
        }

        public string LinkUrl
        {
            // The view-state key includes the control ID, so the ID must be set before this value
            // is written: with ID "m1" the key is "linkUrlm1", and with no ID it is just
            // "linkUrl".
            get { return (string)ViewState["linkUrl" + (ID)]; }
            set
            {
                _lnkUrl             = value;
                ViewState["linkUrl" + (ID)] = _lnkUrl;
            }
        }

        public string ImageUrl
        {
            get { return _tmpImgTag; }
            set
            {
                _imgUrl             = value;
                _tmpImgTag = "<img alt=\"\" src=\"" + _imgUrl + "\"/>";
            }
        }

        public string LblTag
        {
            get { return _tmpLblTag; }
            set
            {
                _lblText            = value;
                _tmpLblTag = "<span>" + _lblText + "</span>";
            }
        }

        public void SetAttributes(string tagUnsanitized, string imageUrl, string linkUrl)
        {
            LblTag          = SanitizationHelper.Sanitize(tagUnsanitized);
            ImageUrl        = imageUrl;
            LinkUrl         = linkUrl;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fragments that were never set are null and concatenate as empty text, so an entry
            // without an image renders only the span inside the anchor.
            litMenuItem.TextUnsanitized = "<a id=\"" + ObjId + "\" " + ObjCssClass + 
                                            " href=\"" + LinkUrl + "\" " + Target + ">"
                                            + ImageUrl + LblTag + "</a>";
        }
    }
}
