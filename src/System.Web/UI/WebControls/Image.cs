namespace System.Web.UI.WebControls
{
    /// <summary>
    /// An img element showing ImageUrl.
    /// </summary>
    public class Image : WebControl
    {
        public Image() : base("img") { }

        public string ImageUrl
        {
            get { return (string)GetViewState("ImageUrl"); }
            set { SetViewState("ImageUrl", value); }
        }

        public string AlternateText
        {
            get { return (string)GetViewState("AlternateText"); }
            set { SetViewState("AlternateText", value); }
        }

        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            if (ImageUrl != null) stream.AddAttribute("src", ImageUrl);
            if (AlternateText != null) stream.AddAttribute("alt", AlternateText);
            base.AddAttributesToRender(stream);
        }

        protected override void Render(HtmlTextWriter stream)
        {
            if (!Visible) return;
            AddAttributesToRender(stream);
            stream.RenderSingleTag(TagKey);
        }
    }
}
