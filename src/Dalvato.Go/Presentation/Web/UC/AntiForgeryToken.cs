using System;
using System.Web.Helpers;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Writes the anti-forgery form field where the markup places it. The master pages wrote
    /// AntiForgery.GetHtml() at the top of their form in a code expression, which the product's page parser
    /// does not read; BaseWebPage checks the field on every post-back. The field is made at load, so that its
    /// cookie goes out with the response's headers.
    /// </summary>
    public class AntiForgeryToken : System.Web.UI.WebControls.Literal
    {
        private string _field;

        protected void Page_Load(object sender, EventArgs e)
        {
            _field = AntiForgery.GetHtml();
        }

        protected override void Render(System.Web.UI.HtmlTextWriter stream)
        {
            stream.Write(_field);
        }
    }
}
