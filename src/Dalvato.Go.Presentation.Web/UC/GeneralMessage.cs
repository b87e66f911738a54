/*
 * Shows a single feedback message as a styled HTML block. Callers set Text and Type. The private
 * Render helper sanitizes the text and chooses a wrapper for the Type. OnPreRender copies that
 * markup into litMessage, and the HtmlTextWriter override writes the same markup directly. A
 * control that is not Visible clears its Text, so it produces an empty string.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Dalvato.Go.Presentation.Web.UC
{
    public class GeneralMessage : System.Web.UI.UserControl
    {
        protected Literal litMessage;

        /// <summary>
        /// The defaults are an empty message of type Info, so a control that is never configured
        /// renders nothing.
        /// </summary>
        public GeneralMessage()
        {
            this.Text = string.Empty;
            this.Type = GeneralMessageType.Info;
        }

        #region implementation
        protected internal override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Text is cleared after base.OnPreRender runs, so the Render helper returns an empty
            // string for a hidden control.
            if (!Visible)
                this.Text = null; 

            this.litMessage.TextUnsanitized = this.Render();
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        private string Render()
        {
            // Text that is null or has length 0 gives an empty string, with no wrapper div.
            if (this.Text != null && this.Text.Length > 0)
            {
                //per ora la rendering č ridondante, ma se in futuro dovessimo renderizzare il messaggio in modo diverso
                //sappiamo giŕ con i case dove mettere le mani
                switch (this.Type)
                {
                    case GeneralMessageType.Info:
                        return "<div class=\"generalmessage actionfeedback\"><p>" + SanitizationHelper.Sanitize(this.Text) + "</p></div>";
                    case GeneralMessageType.InProgress:
                        // The in-progress variant puts a progress image with empty alt text before
                        // the message.
                        return "<div class=\"generalmessage updateprogress\"><p><img src=\"/media/img/Common/Ajax/Progress.gif\" alt=\"\"/>" + SanitizationHelper.Sanitize(this.Text) + "</p></div>";
                    case GeneralMessageType.Stop:
                        return "<div class=\"generalmessage actionstop\"><p>" + SanitizationHelper.Sanitize(this.Text) + "</p></div>";
                    // A Type value not handled above still gets sanitized text, but without any
                    // wrapper div.
                    default:
                        return SanitizationHelper.Sanitize(this.Text);
                }
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Writes the markup string built by the helper and does not call base.Render.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            output.Write(this.Render());
        }

        /// <summary>
        /// Overriding Visible with an auto-property keeps the flag in this class's own storage,
        /// starting at true, and does not call the base getter or setter.
        /// </summary>
        public override bool Visible
        {
            get; 
            set;
        } = true;

        #endregion


        #region Public Properties

        public string Text
        {
            get;
            set;
        }

        public GeneralMessageType Type
        {
            get;
            set;
        }
        #endregion
    }
}
