using System;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Business.UserActivityLogging.Descriptors;

namespace Dalvato.Go.Presentation.Web.Computer
{
    public class ComputerUpgrade_Algorithms_PopupDisclaimer : WebPage
    {
        protected System.Web.UI.WebControls.Content Content2;
        protected System.Web.UI.WebControls.LinkButton LinkButtonAccept;
        protected System.Web.UI.WebControls.TextBox hiddenFileName;
        protected System.Web.UI.WebControls.LinkButton ilbClose;
        protected System.Web.UI.WebControls.Content Css1;
        protected System.Web.UI.WebControls.Content topForm;
        protected System.Web.UI.WebControls.Content Content3;
        protected System.Web.UI.WebControls.Literal literalDisclaimerText;
        protected System.Web.UI.WebControls.Content Content5;
        protected PageTitle PageTitle1;
        protected System.Web.UI.WebControls.Content Content4;

        #region Class

        private void BuildScript()
        {
        }

        #endregion Class

        /// <summary>
        /// Handles the Click event of the ilbClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void ilbClose_Click(object sender, EventArgs e)
        {
            const string parentNavigationFromServerSide = "/Computer/ComputerUpgrade_Algorithms.aspx";

            PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(
                ClientScript,
                GetType(),
                parentNavigationFromServerSide);

            UserAction.Instance.Trace(User, new AcceptDisclaimerUserActivity(
                false,
                DisclaimerText,
                EnglishDisclaimerText));
        }
        #region PageElements

        /// <summary>
        /// Initiliazes the <see cref="ComputerUpgrade_Algorithms_PopupDisclaimer"/> controls.
        /// </summary>
        private void InitializeControls()
        {
        }

        #endregion PageElements

        /// <summary>
        /// Handles the Click event of the LinkButtonAccept control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void LinkButtonAccept_Click(
            object sender,
            EventArgs e)
        {
            PopupGenericFrame.RegisterClosePopupFromServerSideScriptWithoutParentReload(
                ClientScript,
                GetType());

            UserAction.Instance.Trace(User, new AcceptDisclaimerUserActivity(
                true,
                DisclaimerText,
                EnglishDisclaimerText));
        }

        /// <summary>
        /// Handles the Init event of the Page control.
        /// </summary>
        /// <param name="e">An <see cref="System.EventArgs"/> object that contains the event data.</param>
        protected internal override void OnInit(
            EventArgs e)
        {
            ((WorkingArea)Master).MenuVisible(false);

            base.OnInit(e);
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(
            object sender,
            EventArgs e)
        {
            var fileName = Request.QueryString["fileName"];

            if (!string.IsNullOrEmpty(fileName))
            {
                hiddenFileName.Text = fileName;
            }

            InitializeControls();
            BuildScript();

            SetLabels();
            SetImages();
        }

        /// <summary>
        /// Sets the images on the controls.
        /// </summary>
        protected override void SetImages()
        {
        }
        /// <summary>
        /// Initializes the text for the labels on the controls.
        /// </summary>
        protected override void SetLabels()
        {
            LinkButtonAccept.Text = DictionaryConstants.HaveReadAndAcceptedTheDisclaimer[CultureCode];
            literalDisclaimerText.TextUnsanitized = this.DisclaimerWithMarkup;
        }

        /// <summary>
        /// Initializes the title for the controls.
        /// </summary>
        protected override void SetTitle()
        {
        }

        /// <summary>
        /// Gets a value indicating with which business function the ASPX page is associated with.
        /// </summary>
        /// <value>
        /// The business function id.
        /// </value>
        protected override int BusinessFunctionId
        {
            get { return BusinessFunctionConstants.UPGRADE_APPLICATION; }
        }

        private string DisclaimerText
        {
            get
            {
                return string.Format(
                    DictionaryConstants.AlogirthmDriverUploadDisclaimerX[CultureCode],
                    hiddenFileName.Text);
            }
        }

        private string DisclaimerWithMarkup
        {
            get
            {
                return string.Format(
                    SanitizationHelper.Sanitize(DictionaryConstants.AlogirthmDriverUploadDisclaimerX[CultureCode])
                        .Replace("{0}", "<strong>{0}</strong>"),
                    System.Web.HttpUtility.HtmlEncode(hiddenFileName.Text));
            }
        }

        private string EnglishDisclaimerText
        {
            get
            {
                return string.Format(
                    DictionaryConstants.AlogirthmDriverUploadDisclaimerX["en-Gb"],
                    hiddenFileName.Text);
            }
        }
    }
}
