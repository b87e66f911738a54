/*
 * Renders a button input whose value is Text and which posts back, raising Click through
 * OnInvokeEvent.
 */
using Dalvato.Go.Common.Helpers;

namespace System.Web.UI.WebControls
{
    public class Button : WebControl
    {
        public override String TagKey => "input";

        protected internal override void OnInit(EventArgs e)
        {
            // Turned on at init, before base init, so the button posts back through its onclick
            // attribute.
            AutoPostBack = true;
            base.OnInit(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            stream.AddAttribute("type", "button");           
            stream.AddAttribute("value", Text);
            base.AddAttributesToRender(stream);
        }

        internal override void OnInvokeEvent(OnInvokeEventArgs e) => OnClick(e);
    }
}
