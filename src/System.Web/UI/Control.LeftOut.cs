/*
 * Builds a tree of server controls from an XML markup document and renders it back out as HTML.
 * InitChildren and InitNode walk the element tree. InstantiateControl turns each element with a
 * runat attribute into a control: it resolves the tag prefix through the register directives,
 * binds the control's Page_Init, Page_Load and Page_PreRender methods, and hands it the
 * HttpContext. When the enclosing template has a field with the control's ID, the control is
 * assigned to it. Per-control state lives in the context's shared ViewState under keys prefixed
 * with ClientId, falling back to the markup attributes. Rendering stores the writer in _stream
 * first, then walks the XML nodes and delegates prefixed tags to their child controls.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace System.Web.UI
{
    /// <summary>
    /// Classe ereditata dalla classe "Control" di ASP.NET
    /// </summary>
    public abstract class Control : Xml.IHasXmlNode, ISerializable
    {
        /// <summary>
        /// These events fire only through the matching On* methods below. BindEventHandlers
        /// subscribes a control's Page_Init, Page_Load and Page_PreRender methods to Init, Load and
        /// PreRender.
        /// </summary>
        public event EventHandler DataBinding;
        public event EventHandler Disposed;
        public event EventHandler Error;
        public event EventHandler Init;
        public event EventHandler Load;
        public event EventHandler PreRender;
        public event EventHandler Unload;

        /// <summary>
        /// SetViewState checks this flag. When it is false, writes are dropped, but reads still see
        /// anything already in the shared ViewState and the attribute fallback.
        /// </summary>
        public bool EnableViewState { get; set; } = true;

        /// <summary>
        /// When false, InitNode makes this control the parent of the server controls nested in its
        /// markup. When true, those controls go to the same parent as this one. The constructor
        /// takes the value from ParseChildrenAttribute; the default is true.
        /// </summary>
        public bool ParseChildren = true;
        public Control()
        {
            // Inherited attributes are searched too, so a base class's ParseChildrenAttribute
            // applies unless the subclass declares its own.
            foreach (object attributeData in this.GetType().GetCustomAttributes(true))
                if (attributeData is ParseChildrenAttribute) ParseChildren = ((ParseChildrenAttribute)attributeData).ParseChildren;
        }

        /// <summary>
        /// All name lookups here use these flags. Members match without regard to case and may be
        /// private, so markup ID="btnOk" finds a field named btnok.
        /// </summary>
        protected const BindingFlags BindingFlags = System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField;
        protected CompactDictionary<string> _attributes;
        protected Dictionary<string, Control.RegisterDirective> _directives;
        /// <summary>
        /// Caches ClientId. Once computed, it no longer follows later changes to ID or
        /// ParentTemplate.
        /// </summary>
        private string _fullId;
        private string _id;
        private HtmlTextWriter _stream;
        protected XmlElement _xmlNode;

        /// <summary>
        /// Each subclass supplies the collection. InitNode, RenderElement and Page.CheckEvents look
        /// children up in it by ID.
        /// </summary>
        public abstract ControlCollection Controls { get; }

        #region PROPERTIES

        /// <summary>
        /// These shortcuts all read through Context, so they fail until ProcessRequest has set it.
        /// </summary>
        public HttpApplication Application
        {
            get
            {
                return this.Context.Application;
            }
        }

        public virtual CompactDictionary<string> Attributes
        {
            get
            {
                // Built from whatever XmlNode holds at first use, so XmlNode has to be set before
                // anything reads ID or other attributes.
                return this._attributes ?? (this._attributes = new CompactDictionary<string>(new AttributeDictionary(this.XmlNode)));
            }
        }

        public string ClientId
        {
            get
            {
                if (_fullId != null) return _fullId;

                // The separator comes from this control, not from its template. The default is
                // "$", which is what Page.CheckEvents splits on.
                string separator = this.HierarchicalSeparator ?? "$";
                // Only controls in nested templates get a prefix; a control whose template is the
                // page itself keeps its bare ID. Example: page → user control uc1 → button btn
                // gives uc1 the ClientId "uc1" and btn "uc1$btn".
                if (ParentTemplate?.ParentTemplate != null)
                    this._fullId = ParentTemplate.ClientId + separator + this.ID;
                else
                    this._fullId = this.ID;
                return _fullId;
            }
        }

        public HttpContext Context { get; set; }

        public Security.FormsAuthentication FormsAuthentication
        {
            get
            {
                return this.Context.FormsAuthentication;
            }
        }

        public virtual string HierarchicalSeparator { get; set; }

        public virtual string ID
        {
            get
            {
                if (this._id != null) return this._id;

                // Reads the "ID" attribute, else "id". A null result is not cached, so each later
                // read checks the attributes again until one appears.
                this._id = (Attributes["ID"] ?? Attributes["id"]);
                return this._id;
            }
            internal set
            {
                // An empty string is rejected the same way as null.
                if (string.IsNullOrEmpty(value)) throw new ArgumentNullException(string.Format("ID of control of type {0} cannot be set to a null granter.", GetType()));
                this._id = value;
            }
        }

        public Page Page
        {
            get
            {
                // Casts the context's page object, which Page.ProcessRequest stores on the
                // context.
                return (Page)this.Context.Page;
            }
        }

        /// <summary>
        /// Parent is the control whose Controls list holds this one, set in InitNode.
        /// ParentTemplate is the page or user control whose markup declared it; ClientId,
        /// Directives and field binding use it.
        /// </summary>
        public Control Parent { get; set; }

        public Control ParentTemplate { get; set; }

        public HttpRequest Request
        {
            get
            {
                return this.Context.Request;
            }
        }

        public HttpResponse Response
        {
            get
            {
                return this.Context.Response;
            }
        }

        public HttpServerUtility Server
        {
            get
            {
                return this.Context.Server;
            }
        }

        public HttpSession Session
        {
            get
            {
                return this.Context.Session;
            }
        }

        /// <summary>
        /// There is one dictionary per HttpContext, shared by all controls, which is why
        /// GetViewState and SetViewState prefix keys with ClientId.
        /// </summary>
        public CompactDictionary<object> ViewState
        {
            get
            {
                return this.Context.ViewState;
            }
        }

        public virtual bool Visible
        {
            get
            {
                // Checks view state first, then a Visible attribute in the markup ("true" in any
                // case). If neither is present, the control is visible.
                return GetViewStateBoolean("Visible") ?? true;
            }
            set
            {
                this.SetViewState("Visible", value);
            }
        }

        /// <summary>
        /// Rappresentazione XML del controllo
        /// </summary>
        public virtual XmlElement XmlNode
        {
            get { return _xmlNode; }
            set { _xmlNode = value; }
        }

        protected Dictionary<string, Control.RegisterDirective> Directives
        {
            get
            {
                // A control without its own directives uses its template's, walking up the
                // ParentTemplate chain. Some template up that chain must have _directives set.
                return _directives ?? ParentTemplate.Directives;
            }
        }
        protected bool IsPostBack
        {
            get
            {
                // Any POST request counts as a post back, whichever form or control sent it.
                return Request.Verb == HttpRequest.VerbType.Post;
            }
        }

        #endregion PROPERTIES

        #region METODI

        /// <summary>
        /// Returns null when the type has no method of that name. Adding a null handler with +=
        /// leaves the event unchanged.
        /// </summary>
        private EventHandler BindEvent(string methodName)
        {
            var method = this.GetType().GetMethod(methodName, BindingFlags);
            if (method == null)
                return null;
            else
            {
                // The handler calls the method through reflection with (sender, e), so the method
                // must accept exactly those two arguments or Invoke throws.
                return (sender, e) =>
                {
                    try
                    {
                        method.Invoke(this, BindingFlags, null, new object[] { sender, e }, System.Globalization.CultureInfo.CurrentCulture);
                    }
                    catch (TargetInvocationException x)
                    {
                        // Redirects travel as ResponseRedirectException and are not traced as
                        // errors. Every failure is rethrown unwrapped, so callers see the method's
                        // own exception type.
                        if (!(x.InnerException is ResponseRedirectException))
                            Tracer.Trace(TraceScope.Startup, this, "Error", x.InnerException);

                        throw x.InnerException ?? x;
                    }
                };
            }
        }

        /// <summary>
        /// Resolves Namespace.TagName in the directive's assembly. When no such type exists, it
        /// uses the declared type of this template's field named by the element's ID, so a field
        /// can decide the control class. Returns null if the resolved type is not a Control.
        /// </summary>
        private Control BuildControl(XmlElement xmlElement, RegisterDirective directive, string controlClass)
        {
            var type = directive.Assembly.GetType(string.Concat(directive.Namespace, '.', controlClass));

            if (type == null)
            {
                FieldInfo f = this.GetType().GetField(xmlElement.Attributes.GetNamedItem("ID").Value, BindingFlags);
                type = f?.FieldType;
            }

            var c = ReflectionHelper.CreateInstance(type) as Control;
            if (c != null)
                c.XmlNode = xmlElement;
            return c;
        }

        /// <summary>
        /// Converts an attribute string to a member's type. Enums match by name ignoring case,
        /// Int32 uses Int32.Parse, and other types go through Convert.ChangeType. On failure the
        /// input is traced and written to debug output, then the original exception is rethrown.
        /// </summary>
        private object ChangeType(string value, Type type)
        {
            try
            {
                if (type.IsEnum)
                    return Enum.Parse(type, value, true);

                switch (type.Name.ToLower())
                {
                    case "boolean":
                        // Only "true" in any case gives true; "yes", "1" or any other text gives
                        // false without an error.
                        return value.ToLowerInvariant() == "true";

                    case "string":
                        return value;

                    case "integer":
                    case "int32":
                        return Int32.Parse(value);

                    default:
                        // With a null format provider, Convert uses the current culture, so
                        // numbers and dates parse by the server's culture settings.
                        return Convert.ChangeType(value, type, null);
                }
            }
            catch (Exception)
            {
                string message = $"Converting {value} to {type}";

                Tracer.Trace(TraceScope.Startup, this,
                    "ChangeType(String granter, Type type)", new object[] { value, type }, message);

                DebugHelper.WriteLine(message);

                throw;
            }
        }

        /// <summary>
        /// "*" selects element children only, skipping text and comments. Elements without runat
        /// give null from InitNode, and AddThis ignores null.
        /// </summary>
        protected internal virtual void InitChildren(XmlNode node)
        {
            XmlNodeList children = node.SelectNodes("*");

            if (children == null)
                return;

            foreach (XmlNode childNode in children)
                this.Controls.AddThis(InitNode((XmlElement)childNode, this));
        }

        /// <summary>
        /// Recurses over every descendant element. Only runat elements become controls; plain
        /// markup in between is passed through. So a runat element nested inside plain HTML still
        /// attaches to the nearest enclosing parent control.
        /// </summary>
        protected Control InitNode(XmlElement node, Control parent)
        {
            Control control = null;

            if (node.Attributes["runat"] != null)
            {
                control = InstantiateControl(node);
                control.Parent = parent;
                parent.Controls.AddThis(control);
                // Init fires as soon as the control is attached, before its descendants are built.
                control.OnInit(new EventArgs());

                // From here on, descendants attach to the new control only if it does not set
                // ParseChildren; otherwise they keep the same parent.
                if (!control.ParseChildren)
                    parent = control;
            }

            XmlNodeList children = node.SelectNodes("*");

            if (children == null)
                return control;

            foreach (XmlElement childNode in children)
                InitNode(childNode, parent);

            return control;
        }

        /// <summary>
        /// Maps a runat element to a control instance through the directive registered for its XML
        /// prefix.
        /// </summary>
        private Control InstantiateControl(XmlElement xmlElement)
        {
            // Takes the tag name after the colon, e.g. "uc:Header" gives "Header". A name without
            // a colon stays whole, because IndexOf returns -1 and Substring(0) is the full name.
            int idx = xmlElement.Name.IndexOf(":", StringComparison.Ordinal);
            string controlClass = xmlElement.Name.Substring(idx + 1);
            // The lookup is by XML prefix; a prefix with no registered directive makes the
            // dictionary lookup throw KeyNotFoundException.
            var directive = Directives[xmlElement.Prefix];

            Control control;

            switch (directive.Namespace)
            {
                // A directive without a namespace is a user control. Its markup file (Src) is
                // parsed and loaded, and the element's attributes are copied onto matching
                // properties and fields.
                case null:
                    control = new Parser(this.Context.Application.GetType().Assembly, this.Context).LoadControl(directive.Src);
                    control.ParentTemplate = this;
                    PopulateControlAttributes(xmlElement, control);
                    break;

                case "System.Web.UI.HtmlControls":

                    switch (controlClass)
                    {
                        case "a":
                            control = new HtmlControls.HtmlAnchor(xmlElement);
                            break;

                        case "form":
                            control = new HtmlControls.HtmlForm(xmlElement);
                            break;

                        case "head":
                            // A server-side head also becomes the page's Header, so meta tags and
                            // scripts added to Header land in this element.
                            Page.Header = new HtmlControls.HtmlHead(xmlElement);
                            control = Page.Header;
                            break;

                        case "input":
                            // An input is split by its type attribute: button and hidden get their
                            // own classes, and any other or missing type becomes a generic
                            // control.
                            string type = xmlElement.Attributes["type"]?.Value;
                            if (type == "button")
                            {
                                control = new HtmlControls.HtmlInputButton(xmlElement);
                                break;
                            }
                            if (type == "hidden")
                                control = new HtmlControls.HtmlInputHidden(xmlElement);
                            else
                                control = new HtmlControls.HtmlGenericControl(xmlElement);
                            break;

                        case "tr":
                            control = new HtmlControls.HtmlTableRow(xmlElement);
                            break;

                        default:
                            control = new HtmlControls.HtmlGenericControl(xmlElement);
                            break;
                    }
                    break;

                default:
                    control = this.BuildControl(xmlElement, directive, controlClass);
                    break;
            }

            // Set after every branch, so the template owns the control however it was built.
            control.ParentTemplate = this;
            // Binding happens here, before InitNode raises Init, so the control's own Page_Init
            // runs.
            control.BindEventHandlers(control);

            control.ProcessRequest(this.Context);

            if (control.ID == null)
                return control;

            // Works like code-behind fields: a field on the template whose name matches the ID
            // (ignoring case) receives the control. IDs with no such field are left alone.
            var field = this.GetType().GetField(control.ID, BindingFlags);

            if (field != null)
            {
                field.SetValue(this, control, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField, null, System.Globalization.CultureInfo.CurrentCulture);
            }

            return control;
        }

        protected virtual void OnDataBinding(EventArgs e)
        {
            this.DataBinding?.Invoke(this, e);
        }

        protected virtual void OnDisposed(EventArgs e)
        {
            this.Disposed?.Invoke(this, e);
        }

        protected internal virtual void OnError(EventArgs e)
        {
            this.Error?.Invoke(this, e);
        }

        protected internal virtual void OnInit(EventArgs e)
        {
            this.Init?.Invoke(this, e);
        }

        protected internal virtual void OnLoad(EventArgs e)
        {
            this.Load?.Invoke(this, e);
        }

        protected internal virtual void OnPreRender(EventArgs e)
        {
            this.PreRender?.Invoke(this, e);
        }

        protected virtual void OnUnload(EventArgs e)
        {
            this.Unload?.Invoke(this, e);
        }

        /// <summary>
        /// Copies a user-control element's markup attributes onto the control. Each name is matched
        /// to a member ignoring case; properties and fields get a converted value, and anything
        /// else lands in Attributes. Example: Visible="False" sets the bool property to false,
        /// while Title="x" with no Title member becomes Attributes["Title"].
        /// </summary>
        private void PopulateControlAttributes(XmlNode xmlElement, Control control)
        {
            if (xmlElement.Attributes == null)
                return;

            foreach (XmlAttribute attribute in xmlElement.Attributes)
            {
                switch (attribute.Name.ToLower())
                {
                    case "runat":
                    case "xmlns":
                        // Only the exact names runat and xmlns are skipped; a prefixed declaration
                        // such as xmlns:uc is handled like any other attribute.
                        continue;

                    default:
                        MemberInfo[] members = control.GetType().GetMember(attribute.Name, BindingFlags);
                        if (members.Length == 0)
                        {
                            control.Attributes.Add(attribute.Name, attribute.Value);
                            continue;
                        }
                        else
                        {
                            // When several members share the name, only the first one returned is
                            // used.
                            var member = members[0];

                            switch (member.MemberType)
                            {
                                case MemberTypes.Property:
                                    PropertyInfo p = (PropertyInfo)member;
                                    // A bool property skips ChangeType but follows the same rule:
                                    // only "true" in any case gives true.
                                    if (p.PropertyType == typeof(bool))
                                        p.SetValue(control, attribute.Value.ToLowerInvariant() == "true", null);
                                    else
                                        p.SetValue(control, ChangeType(attribute.Value, p.PropertyType), null);
                                    break;

                                case MemberTypes.Field:
                                    FieldInfo f = (FieldInfo)member;
                                    f.SetValue(control, ChangeType(attribute.Value, f.FieldType));
                                    break;

                                default:
                                    control.Attributes.Add(attribute.Name, attribute.Value);
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The writer is kept in _stream because the private render helpers take only the node;
        /// nothing is written when Visible is false.
        /// </summary>
        protected virtual void Render(HtmlTextWriter stream)
        {
            this._stream = stream;

            if (Visible)
                RenderNode((XmlNode)XmlNode);
        }

        /// <summary>
        /// Renders a node's children without the node's own tag.
        /// </summary>
        private void RenderContent(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
                RenderNode(child);
        }

        protected virtual void RenderContents(HtmlTextWriter stream)
        {
            this._stream = stream;

            RenderContent((XmlNode)XmlNode);
        }

        private void RenderElement(XmlNode node)
        {
            if (node.Attributes == null) return;

            var idAttribute = node.Attributes["ID"] ?? node.Attributes["id"];
            var idValue = (idAttribute != null) ? idAttribute.Value : string.Empty;

            // A prefixed tag such as uc:Menu is a child control, found in Controls by its ID
            // attribute (empty string if the attribute is absent). The child renders itself from
            // its own XML, so nothing of this node is written here.
            if (!string.IsNullOrEmpty(node.Prefix))
            {
                Controls[idValue].Render(this._stream);
                return;
            }

            // An invisible server element is dropped together with its whole subtree.
            if (node.Attributes["runat"] != null && !Controls[idValue].Visible)
                return;

            var sb = new StringBuilder();
            foreach (XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name.ToLower())
                {
                    case "runat":
                        // For a visible runat element, the control's InnerText becomes the leading
                        // content of the tag.
                        if (Controls[idValue].Visible)
                        {
                            sb.Append(((HtmlControls.HtmlControl)Controls[idValue]).InnerText);
                            continue;
                        }
                        return;

                    default:
                        // Only attributes whose name starts with a lowercase letter reach the
                        // output. For example, ID="x" class="c" writes only class="c".
                        if (char.IsLower(attribute.Name[0]))
                            this._stream.AddAttribute(attribute.Name, attribute.Value);
                        break;
                }
            }

            // Elements with children or InnerText get an explicit closing tag, and so does a
            // script even when empty. Any other element is written as a self-closing tag.
            if (node.ChildNodes.Count > 0 || node.Name == "script" || sb.Length > 0)
            {
                this._stream.RenderBeginTag(node.Name);
                this._stream.Write(sb);

                foreach (XmlNode childNode in node.ChildNodes)
                    RenderNode(childNode);

                this._stream.RenderEndTag();
            }
            else
            {
                this._stream.RenderSingleTag(node.Name);
            }
        }

        /// <summary>
        /// Elements go through RenderElement, text is written as its InnerText, and a document
        /// renders through its root element. Any other node, such as a comment or CDATA, is written
        /// as its raw XML.
        /// </summary>
        private void RenderNode(XmlNode node)
        {
            switch (node.NodeType)
            {
                case XmlNodeType.Element:
                    RenderElement(node);
                    break;

                case XmlNodeType.Text:
                    this._stream.Write(node.InnerText);
                    break;

                case XmlNodeType.Document:
                    RenderNode(((XmlDocument)node).DocumentElement);
                    break;

                default:
                    this._stream.Write(node.OuterXml);
                    break;
            }
        }

        /// <summary>
        /// Entry points for callers outside the class. Each one stores the writer in _stream first,
        /// because the private overloads write to it.
        /// </summary>
        internal virtual void RenderContent(XmlNode node, HtmlTextWriter stream)
        {
            this._stream = stream;
            RenderContent(node);
        }

        public void RenderNode(XmlNode node, HtmlTextWriter stream)
        {
            this._stream = stream;
            this.RenderNode(node);
        }

        /// <summary>
        /// Looks up the three methods on this object and subscribes them to container's events; a
        /// method that does not exist subscribes nothing. InstantiateControl passes the control
        /// itself as container.
        /// </summary>
        internal virtual void BindEventHandlers(Control container)
        {
            container.Init += this.BindEvent("Page_Init");
            container.Load += this.BindEvent("Page_Load");
            container.PreRender += this.BindEvent("Page_PreRender");
        }

        public virtual void FromXml(string value)
        {
        }

        public virtual XmlNode GetNode()
        {
            return this.XmlNode;
        }

        public object GetViewState(string viewStateName)
        {
            // The key is ClientId plus the name, e.g. "uc1$btn" + "Text" gives "uc1$btnText". When
            // nothing is stored under that key, the markup attribute with the same name is
            // returned.
            return ViewState[this.ClientId + viewStateName] ?? this.Attributes[viewStateName];
        }

        public object GetViewState(string viewStateName, object defaultValue)
        {
            // When neither view state nor attribute has a value, the default is stored through
            // SetViewState and returned, so later reads see it.
            return GetViewState(viewStateName) ?? SetViewState(viewStateName, defaultValue);
        }

        public bool? GetViewStateBoolean(string viewStateName)
        {
            // A stored value that is not a bool makes this cast throw InvalidCastException. With
            // nothing stored, the attribute decides ("true" in any case), and a missing attribute
            // gives null.
            bool? b = (bool?)ViewState[this.ClientId + viewStateName];
            return !b.HasValue ? this.Attributes[viewStateName] == null ? (bool?)null : Attributes[viewStateName].ToLowerInvariant() == "true" : b;
        }

        public virtual void ProcessRequest(HttpContext createdContext)
        {
            Context = createdContext;
        }

        public object SetViewState(string viewStateName, object value)
        {
            // Skips the write when the value is a string equal to the markup attribute, since
            // GetViewState would return that attribute anyway. Example: with Text="a" in the
            // markup, SetViewState("Text","a") leaves ViewState untouched. While EnableViewState
            // is true, non-string values and null are always stored; the value is returned either
            // way.
            if (EnableViewState && (value == null || value.GetType() != typeof(string) || Attributes[viewStateName] != value.ToString()))
                ViewState[ClientId + viewStateName] = value;
            return value;
        }

        public override string ToString()
        {
            // Returns the ID, which may be null.
            return ID;
        }

        public virtual string ToXml()
        {
            return ToString();
        }

        #endregion METODI

        /// <summary>
        /// Describes one register directive: a tag prefix mapped either to a markup file (Src, with
        /// a null Namespace) or to a namespace in an assembly.
        /// </summary>
        protected class RegisterDirective
        {
            public readonly Assembly Assembly;
            public readonly string Namespace;
            public readonly FileInfo Src;
            public readonly string TagName;
            public readonly string TagPrefix;

            public RegisterDirective(string source, string tagName, string prefix, string nameSpace, string assembly)
            {
                if (source != null)
                    this.Src = new FileInfo(source);
                this.TagName = tagName;
                this.TagPrefix = prefix;
                this.Namespace = nameSpace;
                // Without an assembly name, the assembly containing Control is searched.
                this.Assembly = assembly != null ? Assembly.Load(assembly) : Assembly.GetExecutingAssembly();
            }
        }
    }
}
