namespace System.Web.UI.WebControls
{
    /// <summary>
    /// A link that posts the page back and raises Click (and the markup's OnClick handler).
    /// </summary>
    public class LinkButton : WebControl
    {
        public LinkButton() : base("a") { }

        /// <summary>
        /// When set, the click posts the form to this URL instead of back to the page.
        /// </summary>
        public string PostBackUrl
        {
            get => (string)GetViewState("PostBackUrl");
            set => SetViewState("PostBackUrl", value);
        }

        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            var action = string.IsNullOrEmpty(PostBackUrl) ? "" : "theForm.action='" + PostBackUrl + "';";
            if (Enabled) stream.AddAttribute("href", "javascript:" + action + "__doPostBack('" + ClientId + "', '')");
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
