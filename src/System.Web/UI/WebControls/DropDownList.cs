using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
     

using System.Web;
namespace System.Web.UI.WebControls
{
    public sealed class DropDownList : WebControl
    {
        #region PRIVATE MEMBERS

        #region EVENTS
        /// <summary>
        ///   Occurs when the SelectedIndex is changed
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        #endregion
        
        #endregion
        #region PROPERTIES

        /// <summary>
        ///   The propery sets or gets the CSS class of the control's option.
        /// </summary>
        public string CssClassItem
        {
            get { return this.Attributes["CssClassItem"]; }
            set { this.Attributes["CssClassItem"] = value; }
        }

        /// <summary>
        ///   The DataSource of the combo
        /// </summary>
        public object DataSource
        {
            // Stored under a key prefixed with ClientId, whereas DataTextField and DataValueField
            // go through GetViewState with fixed keys.
            get { return ViewState[ClientId+".dataSource"]; }
            set {  ViewState.Add(ClientId+".dataSource",value); }
        }


        public string DataTextField {
            get { return (string)GetViewState(".dataTextField"); }
            set { SetViewState(".dataTextField", value); }
        }

        public string DataValueField
        {
            get { return (string)GetViewState(".datavaluefield"); }
            set { SetViewState(".datavaluefield", value); }
        }

        /// <summary>
        ///   The propery returns the list of items.
        /// </summary>
        public List<ListItem> Items
        {
            // Reading creates an empty list when none is stored yet; whether it is kept in view
            // state depends on GetViewState.
            get { return (List<ListItem>)GetViewState("Items", new List<ListItem>()); }

            private set { SetViewState("Items", value); }
        }

        /// <summary>
        ///   The propery sets or gets the zero-based index of the currently selected item a drop-down list.
        /// </summary>
        public int SelectedIndex
        {
            // Derived from SelectedValue on every call; returns -1 when nothing matches, and with
            // duplicate values the first match wins.
            get { return Items.FindIndex(li => li.Value == SelectedValue); }
            // An index out of range throws ArgumentOutOfRangeException from the list.
            set { SelectedValue = Items[value].Value; }
        }

        /// <summary>
        ///   Gets the selected item with the lowest index in the dropdownlist.
        /// </summary>
        public ListItem SelectedItem
        {
            get
            {
                return SelectedIndex < 0 ? null : Items[SelectedIndex];
            }
        }

        /// <summary>
        ///   The propery sets or gets the SelectedValue property of the control.
        /// </summary>
        public string SelectedValue
        {
            get { return (string)ViewState[ClientId + ".selectedValue"]; }
            set { ViewState[ClientId + ".selectedValue"] = value; }
        }

        public override string TagKey
        {
            get { return "select"; }
        }
        #endregion
        #region PUBLIC METHODS
        /// <summary>
        ///   Binds the list of items
        /// </summary>
        public void DataBind()
        {
            if (DataSource == null) return;

            // A List<ListItem> source replaces Items; any other source is appended to the existing
            // items.
            if (DataSource is List<ListItem>)
            {
                Items = (List<ListItem>)DataSource;
            }
            else
            {
                PropertyInfo valueproperty, textproperty;
                // A source that is not IEnumerable throws InvalidCastException here.
                foreach (object item in (IEnumerable)DataSource)
                {
                    // DataValueField must be set and name a public property on every item, or
                    // GetValue throws on null.
                    valueproperty = item.GetType().GetProperty(DataValueField);
                    
                    textproperty = (DataTextField != null) ? item.GetType().GetProperty(DataTextField) : valueproperty;
                    Items.Add(new ListItem(textproperty.GetValue(item, new object[] { })?.ToString(), valueproperty.GetValue(item, new object[] { })));
                }
            }
        }

        #endregion
        #region OVERRIDED METHODS
        /// <summary>
        ///   Initializes the items from XML nodes
        /// </summary>
        /// <param name="node"></param>
        protected internal override void InitChildren(System.Xml.XmlNode node)
        {
            // Markup items are loaded only on first request; postbacks rely on items kept in view
            // state.
            if (IsPostBack) return;
            string value;
            foreach (System.Xml.XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name!="asp:ListItem")
                {
                    continue;
                }
                // An item with no Value attribute uses its inner text as its value.
                value = (childNode.Attributes != null && childNode.Attributes["Value"] != null)
                    ? childNode.Attributes["Value"].Value : childNode.InnerText;
                Items.Add(new ListItem(childNode.InnerText, value));
            }
        }

        protected internal override void OnInit(EventArgs e)
        {
            
            // Items must exist before base.OnInit and before the posted value is read.
            InitChildren(XmlNode);
            base.OnInit(e);
            // Always overwrites the selection with the posted value, which is null on a first
            // request.
            SelectedValue = Request.Form[ClientId];
        }

        internal override void OnInvokeEvent(OnInvokeEventArgs e)
        {
            OnSelectedIndexChanged(e);
        }
	    
		
	    protected override string AutoPostBackEvent
	    {
		    get { return "onchange"; }
	    }

        /// <summary>
        ///    Renders the option elements of the list
        /// </summary>
        /// <param name="stream"></param>
        protected override void RenderContents(HtmlTextWriter stream)
        {
            foreach (ListItem item in Items)
            {

                if (item.Disabled)
                {
                    stream.AddAttribute("disabled", "disabled");
                }
                // Every item whose value equals SelectedValue is marked selected, so duplicate
                // values select several options.
                if (item.Value == SelectedValue)
                {
                    stream.AddAttribute("selected", "selected");
                }
                // The value attribute is left out when it matches the text, since the browser then
                // posts the text.
                if (item.Value != item.Text)
                {
                    stream.AddAttribute("value", item.Value);
                }
                stream.RenderBeginTag("option");
                stream.Write(item.Text);
                stream.RenderEndTag();
            }
        }
        /// <summary>
        ///   Raises the select index changed event
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data</param>
        /// <remarks>
        ///		This method notifies the System.Web.UI.WebControls.DropDownList that this child
        ///		control sent a select index change event and causes the event to occur
        ///		on the server side.
        ///	</remarks>
        private void OnSelectedIndexChanged(EventArgs e)
        {
            
            CallHandler("OnSelectedIndexChanged",this,e);
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }
        #endregion
    }
}
