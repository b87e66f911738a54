namespace System.Web.UI.WebControls
{
    /// <summary>
    /// Renders only its markup content, with no element of its own.
    /// </summary>
    public class PlaceHolder : WebControl
    {
        protected override void Render(HtmlTextWriter stream)
        {
            if (Visible) RenderContents(stream);
        }
    }
}
