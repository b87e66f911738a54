using System;

namespace System.Web.UI.WebControls
{
    /// <summary>
    /// A hidden input whose posted value becomes its Value.
    /// </summary>
    public class HiddenField : WebControl
    {
        public override string TagKey
        {
            get { return "input"; }
        }

        public string Value
        {
            get { return (string)GetViewState("Value"); }
            set { SetViewState("Value", value); }
        }

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            string posted = Request.Form[ClientId];
            if (posted != null) Value = posted;
        }

        protected override void Render(HtmlTextWriter stream)
        {
            if (!Visible) return;
            stream.AddAttribute("type", "hidden");
            stream.AddAttribute("name", ClientId);
            stream.AddAttribute("id", ClientId);
            stream.AddAttribute("value", HttpUtility.HtmlAttributeEncode(Value));
            stream.RenderSingleTag(TagKey);
        }
    }
}
