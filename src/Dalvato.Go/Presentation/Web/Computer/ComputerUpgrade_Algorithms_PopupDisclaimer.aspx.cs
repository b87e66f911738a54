/*
 * Shows the disclaimer for an uploaded algorithm file in a popup and records whether the user
 * accepts it. Page_Load posts the file name from the query string to the "disclaimer" action and
 * keeps the reply in _dto. SetLabels and both button handlers read _dto, so Page_Load must run
 * before them; ASP.NET raises postback click events after Load, which keeps that order. Accepting
 * and closing post the same model to the "accept" action and differ only in Accepted and in how
 * the popup closes.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerUpgrade_Algorithms_PopupDisclaimer : WebPage
    {
        /// <summary>
        /// Disclaimer reply for the current request; it stays null until Page_Load sets it.
        /// </summary>
        private Dto<ComputerControllerAlgorithmDisclaimerDto> _dto;
        public override string RouteId => "no-route";
        private void BuildScript()
        {
        }

        /// <summary>
        /// Declining: the script closes the popup and sends the parent window to the algorithms
        /// page, and the post records Accepted = false.
        /// </summary>
        protected void ilbClose_Click(object sender, EventArgs e)
        {
            var url = "/Computer/ComputerUpgrade_Algorithms.aspx";

            PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(), url);
            
            var acceptationModel = new ComputerControllerAlgorithmDisclaimerDto()
            {
                Accepted = false,
                DisclaimerText = _dto.Result.DisclaimerText,
                EnglishDisclaimerText = _dto.Result.EnglishDisclaimerText,
                FileName = _dto.Result.FileName
            };

            var _ = Post<ComputerControllerAlgorithmDisclaimerDto, string>(acceptationModel, "computer",
                "upgrade-algorithms", "accept").Data;
        }

        private void InitializeControls()
        {
        }

        protected void LinkButtonAccept_Click(object sender, EventArgs e)
        {
            // Accepting closes the popup but leaves the parent page as it is, then records
            // Accepted = true.
            PopupGenericFrame.RegisterClosePopupFromServerSideScriptWithoutParentReload(ClientScript, GetType());

            var acceptationModel = new ComputerControllerAlgorithmDisclaimerDto()
            {
                Accepted = true,
                DisclaimerText = _dto.Result.DisclaimerText,
                EnglishDisclaimerText = _dto.Result.EnglishDisclaimerText,
                FileName = _dto.Result.FileName
            };

            var _ = Post<ComputerControllerAlgorithmDisclaimerDto, string>(acceptationModel, "computer",
                "upgrade-algorithms", "accept").Data;
        }

        protected override void OnInit(EventArgs e)
        {
            // Hides the master page's ReactAppLegacy control in this popup before the base
            // initialisation runs.
            Master.FindControl("ReactAppLegacy").Visible = false;
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            var fileName = Request.QueryString["fileName"];
            // An empty or missing fileName leaves hiddenFileName unchanged, and SetLabels later
            // reads its text.
            if (!string.IsNullOrEmpty(fileName))
                hiddenFileName.Text = fileName;

            var filter = new ComputerControllerAlgorithmDisclaimerDto()
            {
                FileName = fileName
            };

            _dto = Post<ComputerControllerAlgorithmDisclaimerDto, ComputerControllerAlgorithmDisclaimerDto>(filter,
                "computer", "upgrade-algorithms", "disclaimer").Data;

            InitializeControls();
            BuildScript();
            SetLabels();
            SetImages();
        }

        protected override void SetImages()
        {            
        }

        protected override void SetLabels()
        {
            LinkButtonAccept.Text = DictionaryConstants.HaveReadAndAcceptedTheDisclaimer[CultureCode];
            // Wraps each {0} in the disclaimer in <strong> and fills it with the HTML-encoded file
            // name. For example, "Install {0}?" with a.zip gives "Install
            // <strong>a.zip</strong>?". Other placeholders or lone braces in the text make
            // string.Format throw.
            labelDisclaimerText.Text = string.Format(_dto.Result.DisclaimerText.Replace("{0}", "<strong>{0}</strong>"), HttpUtility.HtmlEncode(hiddenFileName.Text));
        }

        protected override void SetTitle()
        {
        }

        protected override int BusinessFunctionId => 6;
    }
}
