using System;

namespace System.Web.UI.WebControls
{
    /// <summary>
    /// An input field whose posted value becomes its Text.
    /// </summary>
    public class TextBox : WebControl
    {
        public override string TagKey
        {
            get { return "input"; }
        }

        public int MaxLength
        {
            // The markup gives it as text, code as a number.
            get { return Convert.ToInt32(GetViewState("MaxLength") ?? 0); }
            set { SetViewState("MaxLength", value); }
        }

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // A posted field is what the user typed, so it overrides the markup and view state.
            string posted = Request.Form[ClientId];
            if (posted != null) Text = posted;
        }

        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            stream.AddAttribute("type", string.Equals(Attributes["TextMode"], "Password", StringComparison.OrdinalIgnoreCase) ? "password" : "text");
            stream.AddAttribute("value", HttpUtility.HtmlAttributeEncode(Text));
            if (MaxLength > 0) stream.AddAttribute("maxlength", MaxLength.ToString());
            base.AddAttributesToRender(stream);
        }

        protected override void RenderContents(HtmlTextWriter stream)
        {
        }
    }
}
