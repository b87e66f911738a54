/*
 * Writes only its inner markup, without a surrounding div.
 */
namespace System.Web.UI.WebControls
{
    public class Content : WebControl
    {
        public Content() : base("div") { }

        protected override void Render(HtmlTextWriter stream)
        {
            RenderContents(stream);
        }
    }
}
