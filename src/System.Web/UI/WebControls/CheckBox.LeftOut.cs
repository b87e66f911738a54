/*
 * Renders a checkbox input followed by an optional label, and raises CheckedChanged through
 * OnInvokeEvent. The checked state is rebuilt from the posted form on each init, so it never
 * depends on earlier view state.
 */
using Dalvato.Go.Common.Helpers;

namespace System.Web.UI.WebControls
{    
    public class CheckBox : WebControl
    {
        #region -- Properties --

        public override String TagKey => "input";

        protected override String AutoPostBackEvent => "onclick";

        public Boolean Checked
        {
            get => GetViewStateBoolean("Checked").GetValueOrDefault();
            set => SetViewState("Checked", value);
        }

        #endregion -- Properties --

        #region -- Events --

        public event EventHandler CheckedChanged;

        #endregion -- Events --

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Browsers post a checkbox field only when it is checked, so a missing form key means
            // unchecked.
            Checked = Request.Form[ClientId] != null;
        }

        internal override void OnInvokeEvent(OnInvokeEventArgs e) => OnCheckedChanged(e);


        protected override void AddAttributesToRender(HtmlTextWriter stream)
        {
            stream.AddAttribute("type", "checkbox");

            if (Checked)
            {
                stream.AddAttribute("checked", "checked");
            }
            base.AddAttributesToRender(stream);
        }

        protected override void Render(HtmlTextWriter stream)
        {
            base.Render(stream);

            
            // The label is written after the input and tied to it by "for", with its text
            // sanitized. Visible is checked again because base.Render returns early for a hidden
            // control without stopping this method.
            if (!(String.IsNullOrEmpty(Text)) && Visible)
            {
                stream.AddAttribute("for", ClientId);
                stream.RenderBeginTag("label");

                stream.Write(SanitizationHelper.Sanitize(Text));

                stream.RenderEndTag();
            }

        }

        protected void OnCheckedChanged(EventArgs e)
        {
            // The markup handler runs first, then event subscribers.
            CallHandler("OnCheckedChanged", this, e);
            CheckedChanged?.Invoke(this, e);
        }
    }
}
