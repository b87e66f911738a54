/*
 * Base for server controls rendered as one HTML element named by TagKey. Properties such as
 * Enabled, CssClass and Text live in view state. Render queues attributes through
 * AddAttributesToRender, opens the tag, lets the parent template render this control's markup
 * children, and closes the tag. Subclasses extend AddAttributesToRender and call the base after
 * adding their own attributes. Server events are raised first through CallHandler, which calls a
 * parent-template method named by a markup attribute, and then through .NET event subscribers.
 */
using Dalvato.Go.Common.Helpers;

using System.Web.UI.HtmlControls;
using System.Xml;

using System.Collections.Generic;

using System;
using System.Reflection;

namespace System.Web.UI
{
    public abstract class WebControl : HtmlControl
    {
        #region -- Variables --

        private String _id;

        #endregion -- Variables --

        #region -- Properties --

        public virtual String TagKey
        {
            // A null tag key, set by a subclass, falls back to "span".
            get => _tagKey ?? "span";
            protected set => _tagKey = value;
        }
        private String _tagKey;

        public override ControlCollection Controls => _controls ?? (_controls = new ControlCollection());

        /// <summary>
        /// Read from the "ID" attribute and kept once it is non-null; a missing attribute is read
        /// again on each access.
        /// </summary>
        public override String ID => _id ?? (_id = Attributes["ID"]);

        public virtual Boolean Enabled
        {
            // Stored as the string "disabled" or null, so a control stays enabled until it is set
            // otherwise.
            get => (String)GetViewState("disabled") == null;
            set => SetViewState("disabled", value ? null : "disabled");
        }

        public String CssClass
        {
            get => (String)GetViewState("CssClass");
            set => SetViewState("CssClass", value);
        }

        public virtual String Text
        {
            // Without a view-state value, the markup's inner XML is the text:
            // <asp:Label>Hi</asp:Label> gives "Hi".
            get => (String)GetViewState("Text") ?? XmlNode.InnerXml;
            set => SetViewState("Text", value);
        }

        public virtual String ToolTip
        {
            get => (String)GetViewState("ToolTip");
            set => SetViewState("ToolTip", value);
        }

        public virtual Boolean AutoPostBack
        {
            // An unset value reads as false.
            get => GetViewStateBoolean("AutoPostBack").GetValueOrDefault();
            set => SetViewState("AutoPostBack", value);
        }

        protected virtual String AutoPostBackEvent => "onclick";

        #endregion -- Properties --

        #region -- Events --

        public virtual event EventHandler Click;

        #endregion -- Events --

        #region -- Constructors --

        /// <summary>
        /// Constructor for "span" based web controls.
        /// </summary>
        public WebControl() : this("span") { }

        /// <summary>
        /// Constructor for custom made web controls.
        /// </summary>
        /// <param name="tagKey">Html tag to use to render the web control.</param>
        public WebControl(String tagKey) : base(tagKey) => _tagKey = tagKey;

        #endregion -- Constructors --

        protected override void Render(HtmlTextWriter stream)
        {
            // A hidden control writes nothing, not even an empty tag.
            if (!Visible) return;

            // Attributes are queued before RenderBeginTag, the order that every override in these
            // files also keeps.
            AddAttributesToRender(stream);

            stream.RenderBeginTag(TagKey);
            RenderContents(stream);
            stream.RenderEndTag();
        }

        internal virtual void OnInvokeEvent(OnInvokeEventArgs e) { }

        #region -- Event handlers --

        /// <summary>
        /// The method named in the markup's OnClick attribute runs before Click subscribers.
        /// </summary>
        protected void OnClick(EventArgs e)
        {
            CallHandler("OnClick", this, e);
            if (Click != null) Click(this, e);
        }

        #endregion -- Event handlers --

        #region -- Methods --

        protected virtual void AddAttributesToRender(HtmlTextWriter stream)
        {
            foreach (KeyValuePair<String, String> kvp in Attributes)
            {
                String key = kvp.Key;

                // Only keys starting with a lowercase letter are copied: "onclick" and "style"
                // pass, while "ID", "CssClass" and "OnClick" are skipped.
                if (Char.IsLower(key[0]) == false) continue;

                switch (key.ToLower())
                {
                    // The runat marker and namespace declarations are not written as HTML
                    // attributes.
                    case "runat":
                    case "xmlns":
                    case "xmlns:asp":
                        continue;
                }
                stream.AddAttribute(key, kvp.Value);
            }

            if (ClientId != null)
            {
                stream.AddAttribute("name", ClientId);
            }

            //
            // CssClass is being added again here because if it's added in
            // an Attribute dictionary then the Class attribute will appear on every
            // rendered HTML Tag and not only at the top level of the rendered HTML.
            // 
            if (!String.IsNullOrEmpty(CssClass))
            {
                stream.AddAttribute("class", CssClass);
            }

            if (!Enabled)
            {
                stream.AddAttribute("disabled", "disabled");
            }

            if (AutoPostBack)
            {
                // For ClientId "ctl1" this writes onclick="javascript:__doPostBack('ctl1', '');",
                // or uses onchange when a subclass overrides AutoPostBackEvent.
                stream.AddAttribute(AutoPostBackEvent, "javascript:__doPostBack('" + ClientId + "', '');");
            }
            
            //
            // ID is being added again here because if it's added in
            // an Attribute dictionary then the Name attribute will appear on every
            // rendered HTML Tag and not only at the top level of the rendered HTML.
            // 
            stream.AddAttribute("id", ClientId);
        }

        protected override void RenderContents(HtmlTextWriter stream)
        {
            // Child markup is rendered by the parent template, not by this control.
            ParentTemplate.RenderContent(XmlNode, stream);
        }

        protected void CallHandler(String serverAttributeName, object sender, EventArgs ea)
        {
            // The attribute holds a method name; with no attribute, nothing is called.
            var name = Attributes[serverAttributeName];
            if (name == null) return;

            try
            {
                // The lookup ignores case and accepts public, private, instance and static methods
                // on the template's runtime type, and the method must take (object, EventArgs). If
                // no method is found, the call is skipped.
                var methodInfo = ParentTemplate.GetType().GetMethod(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static |
                                                                           BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
                methodInfo?.Invoke(ParentTemplate, new object[] { sender, ea });

            }
            catch (TargetInvocationException exc)
            {
                // Exceptions from the handler arrive wrapped, so the inner one, including a
                // ResponseRedirectException, is rethrown; a wrapper without an inner exception is
                // swallowed.
                if (exc.InnerException != null) throw exc.InnerException;
            }
            catch (ResponseRedirectException) {
                throw;
            }
            catch (Exception exc)
            {
                // Any other failure, such as an AmbiguousMatchException for overloaded handler
                // names, is written to debug output and does not propagate.
                var real = exc.InnerException;
                System.Diagnostics.Debug.WriteLine(real == null ? exc.StackTrace : real.StackTrace);
                DebugHelper.Break();
            }
        }

        #endregion -- Methods --
    }
}
