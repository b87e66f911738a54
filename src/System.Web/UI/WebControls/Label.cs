namespace System.Web.UI.WebControls
{
    /// <summary>
    /// Text in a span.
    /// </summary>
    public class Label : WebControl
    {
        protected override void RenderContents(HtmlTextWriter stream)
        {
            stream.Write(Text);
        }
    }
}
