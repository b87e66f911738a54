/*
 * Renders a clickable input of type button, using Text as its value.
 */
using System;

using System.Web;
namespace System.Web.UI.WebControls
{
    public class Button : WebControl
    {

        public override string TagKey
        {
            get { return "input"; }
        }

        protected internal override void OnInit(EventArgs e)
        {
            // AutoPostBack is set before base initialization runs, so the base sees it already
            // enabled.
            AutoPostBack = true;
            base.OnInit(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            stream.AddAttribute("type", "button");

            stream.AddAttribute("value", Text);

            base.AddAttributesToRender(stream);
        }

        internal override void OnInvokeEvent(OnInvokeEventArgs e)
        {
            // A postback event for this control is routed to OnClick.
            OnClick(e);
        }
    }
}
