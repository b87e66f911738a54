namespace System.Web.UI.WebControls
{
    /// <summary>
    /// A link that posts the page back and raises Click (and the markup's OnClick handler).
    /// </summary>
    public class LinkButton : WebControl
    {
        public LinkButton() : base("a") { }

        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            if (Enabled) stream.AddAttribute("href", "javascript:__doPostBack('" + ClientId + "', '')");
            base.AddAttributesToRender(stream);
        }

        protected override void RenderContents(HtmlTextWriter stream)
        {
            stream.Write(Text);
        }

        internal override void OnInvokeEvent(OnInvokeEventArgs e)
        {
            OnClick(e);
        }
    }
}
