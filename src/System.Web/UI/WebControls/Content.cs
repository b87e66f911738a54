/*
 * Outputs only its children, never its own div tag.
 */
using System.Web;
namespace System.Web.UI.WebControls
{
    public class Content : WebControl
    {
        public Content()
            : base("div")
        { }
        protected override void Render(HtmlTextWriter stream)
        {
            // Skipping the base render leaves out the div wrapper passed to the constructor.
            RenderContents(stream);
        }
    }
}
