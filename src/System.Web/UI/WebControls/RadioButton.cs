using System;

namespace System.Web.UI.WebControls
{
    /// <summary>
    /// A radio input. Buttons sharing GroupName post one field, named by the group, whose value is
    /// the ClientId of the checked one.
    /// </summary>
    public class RadioButton : WebControl
    {
        public event EventHandler CheckedChanged;

        public override string TagKey
        {
            get { return "input"; }
        }

        public string GroupName
        {
            get { return (string)GetViewState("GroupName"); }
            set { SetViewState("GroupName", value); }
        }

        public bool Checked
        {
            get { return GetViewStateBoolean("Checked") ?? false; }
            set { SetViewState("Checked", value); }
        }

        private string FieldName
        {
            get { return GroupName ?? ClientId; }
        }

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // On a post-back the group's field tells which button is checked.
            if (IsPostBack) Checked = Request.Form[FieldName] == ClientId;
        }

        internal override void OnInvokeEvent(OnInvokeEventArgs e)
        {
            CallHandler("OnCheckedChanged", this, e);
            if (CheckedChanged != null) CheckedChanged(this, e);
        }

        protected override void Render(HtmlTextWriter stream)
        {
            if (!Visible) return;
            stream.AddAttribute("type", "radio");
            stream.AddAttribute("name", FieldName);
            stream.AddAttribute("value", ClientId);
            stream.AddAttribute("id", ClientId);
            if (Checked) stream.AddAttribute("checked", "checked");
            if (!Enabled) stream.AddAttribute("disabled", "disabled");
            if (!string.IsNullOrEmpty(CssClass)) stream.AddAttribute("class", CssClass);
            if (AutoPostBack) stream.AddAttribute(AutoPostBackEvent, "javascript:__doPostBack('" + ClientId + "', '');");
            stream.RenderSingleTag(TagKey);
            if (Text != null)
            {
                stream.AddAttribute("for", ClientId);
                stream.RenderBeginTag("label");
                stream.Write(Text);
                stream.RenderEndTag();
            }
        }
    }
}
