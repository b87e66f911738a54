/*
 * Renders one text message as an HTML-encoded paragraph inside a div whose CSS class depends on
 * Type, or nothing when the text is empty. The markup goes into litMessage at pre-render and is
 * also written straight out by the Render override. Setting Visible to false does not hide the
 * control through the base class; instead it clears Text, which empties that output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GeneralMessage : UserControl
    {
        protected Literal litMessage;

        private bool _visible = true;

        public GeneralMessage()
        {
            Text = string.Empty;
            Type = GeneralMessageType.Info;
        }

        public GeneralMessageType Type { get; set; }
        public string Text { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        private string Render()
        {
            if (Text == null || Text.Length <= 0)
                return string.Empty;

            // Fallback for any Type not matched below: the encoded text with no wrapping element.
            var container = "{0}";

            switch (Type)
            {
                case GeneralMessageType.Info:
                    container = "<div class=\"generalmessage actionfeedback\"><p>{0}</p></div>";
                    break;
                case GeneralMessageType.InProgress:
                    container = "<div class=\"generalmessage updateprogress\"><p>{0}</p></div>";
                    break;
                case GeneralMessageType.Stop:
                    container = "<div class=\"generalmessage actionstop\"><p>{0}</p></div>";
                    break;
            }

            return string.Format(container, HttpUtility.HtmlEncode(Text));
        }

        public override bool Visible
        {
            get => _visible;
            set => _visible = value;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Once Visible is false, Text stays null for the rest of this instance's life.
            if (!_visible)
                Text = null;

            litMessage.Text = Render();
        }

        /// <summary>
        /// Does not call base.Render, so child controls are not rendered through the normal path.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            output.Write(Render());
        }
    }
}
