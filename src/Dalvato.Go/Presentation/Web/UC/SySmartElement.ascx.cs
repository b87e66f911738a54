/*
 * Renders one status row as raw table markup: an image cell, optionally wrapped in a link,
 * followed by a text cell holding a label and a description. The property setters do most of the
 * work. They store ready-made HTML fragments (img tag, span, p or blockquote, class and target
 * attributes) in the _tmp fields, and Page_PreRender only joins those fragments into the Literal
 * controls. Only LinkUrl is kept in ViewState; every other value lives in a field and must be set
 * again on each request before PreRender. LinkUrl must be set before TxtDesc, because TxtDesc
 * picks its wrapper from LinkUrl at the moment it is assigned.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SySmartElement : System.Web.UI.UserControl
    {
        #region Variabili private
        private string _divId;
        private string _imgUrl;
        private string _tmpTarget;
        private string _divCssClass = string.Empty;
        private string _lnkUrl = string.Empty;
        private string _tmpCssClass;
        private string _tmpImgUrl;
        private string _txtLabel = string.Empty;
        private string _txtDesc = string.Empty;
        private string _lnkTarget = string.Empty;
        private string _tmpTxtLabel;
        private string _tmpTxtDesc;
        private string _txtDescTooltip = string.Empty;
        #endregion

        protected Literal litDivOpen;
        protected Literal litImg;
        protected Literal lblInfo;
        protected Literal litDes;
        protected Literal litDivClose;

        #region Proprietà

        #region Public
        public int LabelModule
        {
            set
            {
                // The key is suffixed with the control ID so several instances on one page keep
                // separate ViewState entries; the property is write-only.
                ViewState["ilbLabelModule" + ID] = value;
            }
        }
        public int LabelEntry
        {
            set
            {
                ViewState["ilbLabelEntry" + ID] = value;
            }
        }
        /// <summary>
        /// Proprietà per l'url dell'immagine
        /// </summary>
        public string ImageURL
        {
            // The getter returns the generated tag, not the URL: assigning "a.gif" makes it return
            // <img alt="" src="a.gif"/>, and a null value still yields an img tag with an empty
            // src.
            get { return _tmpImgUrl; }
            set
            {
                _imgUrl = value;
                _tmpImgUrl = string.Format("<img alt=\"\" src=\"{0}\"/>", _imgUrl);
            }
        }
        /// <summary>
        /// Proprietà per l'url del link
        /// </summary>
        public string LinkUrl
        {
            // The value is read back from ViewState so the link survives post backs; it returns
            // null until it is set.
            get { return (string)ViewState["linkUrl" + ID]; }
            set
            {
                _lnkUrl = value;
                ViewState["linkUrl" + ID] = _lnkUrl;
            }
        }

        /// <summary>
        /// proprietà per il testo label
        /// </summary>
        public string TxtLabel
        {
            get { return _tmpTxtLabel; }
            set
            {
                _txtLabel = value.Sanitize();
                // The colon is always appended, so a label "Site" becomes <span>Site:</span>.
                _tmpTxtLabel = string.Format("<span>{0}:</span>", _txtLabel); 
            }
        }
        /// <summary>
        /// proprietà per il testo della descrizione
        /// </summary>
        public string TxtDesc
        {
            get { return _tmpTxtDesc; }
            set
            {
                _txtDesc = value.Sanitize();
                // The wrapper depends on LinkUrl at assignment time: with a link the text goes in
                // p, without one in blockquote.
                _tmpTxtDesc = !String.IsNullOrEmpty(this.LinkUrl) ? String.Format("<p>{0}</p>", _txtDesc) : String.Format("<blockquote>{0}</blockquote>", _txtDesc);
            }
        }
        /// <summary>
        /// proprietà per il tooltip della descrizione
        /// </summary>
        public string TxtDescTooltip
        {
            get { return _txtDescTooltip; }
            set { _txtDescTooltip = value; }
        }

        /// <summary>
        /// Proprietà per l'Id del div
        /// </summary>
        public string DivId
        {
            get { return _divId; }
            set { _divId = value; }
        }
        /// <summary>
        /// Proprietà per la classe css del div
        /// </summary>
        public string DivCssClass
        {
            get { return _divCssClass; }
            set { _divCssClass = value; }
        }
        /// <summary>
        /// Proprietà per la classe css degli oggetti
        /// </summary>
        public string ObjCssClass
        {
            get { return _tmpCssClass; }
            set
            {
                // This setter also overwrites DivCssClass, so the outer table's class in PreRender
                // takes the same value; for example, "box" gives the fragment class="box" and
                // DivCssClass "box".
                _divCssClass = value;
                _tmpCssClass = (!string.IsNullOrEmpty(_divCssClass)) ? "class=\"" + _divCssClass + "\"" : string.Empty;
            }
        }
        /// <summary>
        /// Proprietà per settare il target del link
        /// </summary>
        public string Target
        {
            get { return _tmpTarget; }
            set
            {
                _lnkTarget = value;
                // A value of "_blank" yields target="_blank"; an empty value yields an empty
                // fragment, so the anchor gets no stray attribute.
                if (!string.IsNullOrEmpty(_lnkTarget))
                    _tmpTarget = "target=\"" + _lnkTarget + "\"";
                else
                    _tmpTarget = string.Empty;
            }
        }
        #endregion

        #endregion

        /*******************************************************************/
        /// <summary>
        /// Gestisce la creazione dell'elemento
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (!Visible) return;


            // This opens a one-row table; litDivClose closes it at the end.
            litDivOpen.Text = string.Format("<table id=\"{0}\" class=\"{1}\" cellspacing=\"0\" cellpadding=\"0\"><tr>", DivId, DivCssClass);
            litImg.Text = !String.IsNullOrEmpty(LinkUrl)
                            ? string.Format("<td class=\"imgstatus\"><a href=\"{0}\" {2}>{1}</a></td>", LinkUrl, ImageURL, Target)
                            : string.Format("<td class=\"imgstatus\">{0}</td>", ImageURL);
            // Once a setter has run, its fragment always contains wrapper tags, so these flags are
            // false only when TxtLabel or TxtDesc was not assigned.
            lblInfo.Visible = (!String.IsNullOrEmpty(TxtLabel));
            litDes.Visible = (!String.IsNullOrEmpty(TxtDesc));

            lblInfo.Text = string.Format("<td class=\"txtstatus\" title=\"{0}\">", SanitizationHelper.Sanitize(TxtDescTooltip));
            lblInfo.Text += TxtLabel;
            // When both parts are present they share one cell, which lblInfo opens and litDes
            // closes. When only the label is present, lblInfo closes the cell itself.
            lblInfo.Text += (litDes.Visible) ? "" : "</td>"; 

            // When there is no label, litDes opens its own cell. Its text is still built when
            // litDes is hidden, but it is not rendered.
            litDes.Text = (lblInfo.Visible) ? "" : "<td class=\"txtstatus\">";
            litDes.Text += !String.IsNullOrEmpty(LinkUrl)
                               ? string.Format("<a href=\"{0}\" {2}>{1}</a>", LinkUrl, TxtDesc, Target)
                               : TxtDesc;
            litDes.Text += "</td>";
            litDivClose.Text = "</tr></table>";
        }
    }
}
