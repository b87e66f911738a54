/*
 * Renders a select element with one option per ListItem. Items come from asp:ListItem children in
 * the markup on the first request, or from DataBind. The selection is kept as a value string in
 * view state under a key built from ClientId, and OnInit refreshes it from the posted form.
 * SelectedIndex and SelectedItem are derived from that value rather than stored.
 */
using Dalvato.Go.Common.Extensions;
using Dalvato.Go.Common.Helpers;
using System.Collections;
using System.Collections.Generic;

using System.Xml;

using System;
using System.Reflection;

namespace System.Web.UI.WebControls
{
    public sealed class DropDownList : WebControl
    {
        public String CssClassItem
        {
            get => Attributes["CssClassItem"];
            set => Attributes["CssClassItem"] = value;
        }

        public Object DataSource
        {
            get => ViewState[ClientId + ".dataSource"];
            set => ViewState.Add(ClientId + ".dataSource", value);
        }

        public String DataTextField
        {
            get => (String)GetViewState(".dataTextField");
            set => SetViewState(".dataTextField", value);
        }

        public String DataValueField
        {
            get => (String)GetViewState(".datavaluefield");
            set => SetViewState(".datavaluefield", value);
        }

        public List<ListItem> Items
        {
            get => (List<ListItem>)GetViewState("Items", new List<ListItem>());
            private set => SetViewState("Items", value);
        }

        public Int32 SelectedIndex
        {
            // Index of the first item whose Value equals SelectedValue, or -1 when none does.
            get => Items.FindIndex(li => li.Value == SelectedValue);
            // An index outside Items makes the list indexer throw.
            set => SelectedValue = Items[value].Value;
        }

        public ListItem SelectedItem => SelectedIndex < 0 ? null : Items[SelectedIndex];

        public String SelectedValue
        {
            get => (String)ViewState[ClientId + ".selectedValue"];
            set => ViewState[ClientId + ".selectedValue"] = value;
        }

        public override String TagKey => "select";

        public void DataBind()
        {
            if (DataSource == null) return;

            if (DataSource is List<ListItem>)
            {
               // A list of ListItem replaces Items outright; any other enumerable appends to the
               // existing items.
               Items = (List<ListItem>)DataSource;
            }
            else
            {
                foreach (object item in (IEnumerable)DataSource)
                {
                    PropertyInfo pv = item.GetType().GetProperty(DataValueField);
                    // Without DataTextField, the value property also supplies the text. With
                    // DataValueField "Code" and DataTextField "Name", an item {Code=1, Name="Red"}
                    // yields text "Red" and value 1.
                    PropertyInfo pt = DataTextField != null ? item.GetType().GetProperty(DataTextField) : pv;
                    Items.Add(new ListItem(pt.GetValue(item)?.ToString(), pv.GetValue(item)));
                }
            }
        }

        public event EventHandler SelectedIndexChanged;

        protected internal override void InitChildren(XmlNode node)
        {
            // On postback, items are not rebuilt from markup.
            if (IsPostBack) return;

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name != "asp:ListItem") continue;
                // A Value attribute wins; otherwise the inner text is the value too, so
                // <asp:ListItem>Red</asp:ListItem> has the value "Red".
                String value = child.Attributes?["Value"] != null ? child.Attributes["Value"].Value : child.InnerText;
                Items.Add(new ListItem(child.InnerText, value));
            }
        }

        protected internal override void OnInit(EventArgs e)
        {
            // Markup items load before base init, and the posted value is read after it.
            InitChildren(XmlNode);
            base.OnInit(e);


            SelectedValue = Request.Form[ClientId];
        }

        internal override void OnInvokeEvent(OnInvokeEventArgs e) => OnSelectedIndexChanged(e);

        protected override String AutoPostBackEvent => "onchange";

        protected override void RenderContents(HtmlTextWriter stream)
        {
            foreach (ListItem listItem in Items)
            {
                if (listItem.Disabled)
                {
                    stream.AddAttribute("disabled", "disabled");
                }
                // Selection is matched by value, so every item sharing the selected value is
                // marked selected.
                if (listItem.Value == SelectedValue)
                {
                    stream.AddAttribute("selected", "selected");
                }
                // An option without a value attribute submits its text, so the attribute is
                // written only when the value and text differ.
                if (listItem.Value != listItem.Text)
                {
                    stream.AddAttribute("value", listItem.Value);
                }

                stream.RenderBeginTag("option");
                stream.Write(SanitizationHelper.Sanitize(listItem.Text));
                stream.RenderEndTag();
            }
        }

        private void OnSelectedIndexChanged(EventArgs e)
        {
            CallHandler("OnSelectedIndexChanged", this, e);
            SelectedIndexChanged?.Invoke(this, e);
        }
    }
}
