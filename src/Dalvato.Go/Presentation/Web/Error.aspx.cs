/*
 * Code-behind for the error page: its load step only calls SetLabels, and that override and the
 * image and title hooks are all empty.
 */
using System;
using System.Web.UI;

namespace Dalvato.Go.Presentation.Web
{
    public partial class Error : WebPage
    {
        public string RouteId => "no-route";

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
        }

        protected override void SetLabels()
        {
        }

        protected override void SetImages()
        {
        }

        protected override void SetTitle()
        {
        }
    }
}
