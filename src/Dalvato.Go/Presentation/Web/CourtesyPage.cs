/*
 * Shows a message page whose buttons go to the home page, sign the user out or close. The button
 * captions are translated on every load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.UC;
using NLog;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web
{
	public class CourtesyPage : WebPage
	{
        protected UC_MessageControl MessageControl1;
        protected LinkButton buttonGoHome, buttonLogout, buttonClose;

        public override string RouteId => "no-route";

		protected void Page_Load(object sender, EventArgs e)
		{
			SetLabels();
		}

		protected override void SetLabels()
        {
            // Captions come from translated dictionary entries, each prefixed by a symbol.
            buttonGoHome.Text = "▶ " + Translate(201);
            buttonLogout.Text = "▶ " + Translate(DictionaryConstants.EXIT);
            buttonClose.Text = "❌ " + Translate(DictionaryConstants.CLOSE);
        }

        protected override void SetImages()
        {
        }

        protected override void SetTitle()
        {
        }

        protected void buttonGoHome_OnClick(object sender, EventArgs e)
        {
            Response.Redirect("/Index.aspx");
        }

        protected void buttonLogout_OnClick(object sender, EventArgs e)
        {
            // Signs out with a SessionHelper built on the current request's context, then
            // redirects to the login page.
            var sessionHelper = new SessionHelper(HttpContext.Current);
            sessionHelper.SignOut(true);
            Response.Redirect("/Login.aspx");
        }
    }
}
