/*
 * Shows a notice that the service must be restarted, together with a startup script that assigns
 * the notice to the client variable $userLeavingPageMessage. Initialize must run before
 * pre-render: it stores the message and the flag and passes the flag to the toolbar's restart
 * button. OnPreRender then fills both literals only when the text is non-empty and the flag is
 * set; otherwise it clears them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GeneralMessageServiceNeedRestart : UserControl
    {
        private ToolBar _toolbarRef;
        protected Literal litJsStartupParameters;
        protected Literal litMessage;

        public GeneralMessageServiceNeedRestart()
        {
            Text = string.Empty;
        }

        /// <summary>The 015 pages' form: whether a restart is needed is the supervisor's own flag.</summary>
        public void Initialize(ToolBar toolbarRef, string text)
        {
            Initialize(toolbarRef, text, Dalvato.Go.Supervisor.TheSupervisor.RestartNeeded);
        }

        public void Initialize(ToolBar toolbarRef, string text, bool restartNeeded)
        {
            _toolbarRef = toolbarRef;
            // The flag is assigned before SetButtonVisibility so the toolbar shows its buttons
            // from the new value; a null toolbarRef throws here.
            _toolbarRef.RestartServiceVisible = restartNeeded;
            _toolbarRef.SetButtonVisibility();

            Text = text;
            RestartNeeded = restartNeeded;
        }

        public string Text { get; set; }
        public bool RestartNeeded { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        private string renderMessageLiteral(string message)
        {
            if (message == null || message.Length <= 0)
                return string.Empty;

            const string container = "<div class=\"generalmessage actionfeedback\"><p>{0}</p></div>";

            return string.Format(container, HttpUtility.HtmlEncode(Text));
        }

        protected internal override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (!string.IsNullOrEmpty(Text) && RestartNeeded)
            {
                litMessage.Text = renderMessageLiteral(Text);
                // JavaScriptStringEncode escapes quotes and line breaks so the text stays inside
                // the double-quoted script literal.
                litJsStartupParameters.Text = string.Format(
                    "<script type=\"text/JavaScript\"> $userLeavingPageMessage = \"{0}\"; </script>",
                    HttpUtility.JavaScriptStringEncode(Text));
            }
            else
            {
                litMessage.Text = renderMessageLiteral(null);
                litJsStartupParameters.Text = null;
            }
        }
    }
}
