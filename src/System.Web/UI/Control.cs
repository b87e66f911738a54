/*
 * Builds a tree of server controls from an XML template and writes the template back out as
 * markup. InitChildren walks the element children and hands each to InitNode, which turns every
 * element carrying runat into a control through InstantiateControl. That control is a user control
 * loaded from a registered Src file, a built-in HtmlControls class picked by tag name, or a class
 * found in a registered assembly. Each new control gets its Page_Init, Page_Load and
 * Page_PreRender methods wired to its events, receives the HttpContext, and is stored in the
 * template's field with the same ID. Rendering walks XmlNode into an HtmlTextWriter, letting
 * prefixed elements render as their own controls and dropping hidden runat elements. View state
 * lives in the context's shared dictionary under ClientId plus a name, falling back to the
 * element's attributes, so Context must be set before any of these members are used.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using System.IO;
using System.Web.Security;

namespace System.Web.UI {
    public abstract class Control : IHasXmlNode, ISerializable {

        /// <summary>
        /// InstantiateControl takes the tag name after the first separator, so "uc:Grid" gives
        /// "Grid"; with no separator IndexOf is -1, the substring starts at 0 and the whole name is
        /// used.
        /// </summary>
        public static string CLASS_SEPARATOR = ":";
        public static string PAGE_INIT = "Page_Init";
        public static string PAGE_LOAD = "Page_Load";
        public static string PAGE_PRERENDER = "Page_PreRender";
        public static string TRUE_LOWERCASE = "true";
        public static string XMLELEMENTS_SELECTOR = "*";

        /// <summary>
        /// IgnoreCase lets "Page_Load" match a method named page_load, and lets an ID such as
        /// "Grid" match a field "grid"; public and non-public instance members are both searched.
        /// </summary>
        protected const BindingFlags bindingFlags =
                BindingFlags.IgnoreCase |
                BindingFlags.Instance |
                BindingFlags.Public |
                BindingFlags.NonPublic |
                BindingFlags.GetField;

        /// <summary>
        /// Built on first use over XmlNode and kept afterwards, even if XmlNode is later replaced.
        /// </summary>
        protected CompactDictionary<string> _attributes;
        /// <summary>
        /// When false, SetViewState stores nothing, so reads fall back to the element's attributes.
        /// </summary>
        private bool _enableViewState = true;
        private HttpContext _context;
        /// <summary>
        /// Register directives keyed by tag prefix; when null, Directives uses the ParentTemplate's
        /// set instead.
        /// </summary>
        protected Dictionary<string, RegisterDirective> _directives;
        /// <summary>
        /// Holds ClientId after its first computation; it is never recomputed.
        /// </summary>
        private string _fullId;

        private string
            _id;

        /// <summary>
        /// When false, InitNode makes this control the parent of the runat controls found inside
        /// its element; when true, those controls go to the enclosing parent.
        /// </summary>
        public bool ParseChildren = true;
        /// <summary>
        /// The writer the private render helpers write to; each public or protected render entry
        /// point sets it first.
        /// </summary>
        private HtmlTextWriter _stream;
        protected XmlElement _xmlNode;

        /// <summary>
        /// A ParseChildrenAttribute on the type decides the flag; other attributes leave it, so a
        /// type without one keeps true.
        /// </summary>
        public Control() {
            // Passing true also returns attributes inherited from base types; if several
            // ParseChildrenAttribute instances come back, the last one in the array wins.
            object[] attributes = GetType().GetCustomAttributes(true);
            foreach (Attribute attribute in attributes) {
                ParseChildrenAttribute parseChildren = attribute as ParseChildrenAttribute;
                if (parseChildren != null) ParseChildren = parseChildren.ParseChildren;
            }
        }

        public virtual CompactDictionary<string> Attributes {
            // XmlNode should already be set on first access, because the wrapper is created only
            // once.
            get { return _attributes ?? (_attributes = new CompactDictionary<string>(new AttributeDictionary(XmlNode))); }
        }

        public virtual string ID {
            get {
                // Looks up "ID" first, then "id". A null result is not cached, so the lookup
                // repeats on every read until one is found.
                if (_id == null) {
                    if (Attributes["ID"] != null)
                        _id = Attributes["ID"];
                    else
                        _id = Attributes["id"];
                }
                return _id;
            }
            internal set {
                // An empty string is rejected as well as null, and both throw
                // ArgumentNullException.
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentNullException("ID of control of type " + GetType() + " cannot be set to a null granter ");
                }
                _id = value;
            }
        }

        public virtual bool Visible {
            // Order is stored view state, then the "Visible" attribute compared with "true" after
            // lowercasing, then true; for example visible text "False" gives false.
            get { return GetViewStateBoolean("Visible") ?? true; }
            set { SetViewState("Visible", value); }
        }

        public bool EnableViewState {
            get { return _enableViewState; }
            set { _enableViewState = value; }
        }

        public string ClientId {
            get {
                if (_fullId != null)
                    return _fullId;

                // The separator comes from this control, not from its template; null falls back to
                // "$".
                string sep = HierarchicalSeparator ?? "$";
                // The root template adds no prefix; for example a control "grid" under template
                // "main" gets "main$grid". A control without a template, such as the page, gets its ID.
                _fullId = ParentTemplate?.ParentTemplate != null ? ParentTemplate.ClientId + sep + ID : ID;
                return _fullId;
            }
        }

        /// <summary>
        /// The name the control's form field posts back under: its ClientId.
        /// </summary>
        public string UniqueID => ClientId;

        public virtual string HierarchicalSeparator {
            get; set;
        }

        public Page Page {
            // Requires Context to be set; the context's Page is cast to this Page type.
            get { return (Page)_context.Page; }
        }

        public virtual XmlElement XmlNode {
            get { return _xmlNode; }
            set { _xmlNode = value; }
        }

        public Control ParentTemplate {
            get; set;
        }

        public Control Parent {
            get; set;
        }

        public abstract ControlCollection Controls {
            get;
        }

        protected bool IsPostBack {
            // True only for the POST verb; every other verb counts as a first request.
            get { return Request.Verb == HttpRequest.VerbType.Post; }
        }

        public CompactDictionary<object> ViewState {
            // One dictionary per context shared by all controls of the request; the ClientId
            // prefix on each key keeps their entries apart.
            get { return _context.ViewState; }
        }

        public HttpServerUtility Server {
            get { return _context.Server; }
        }

        public HttpApplication Application {
            get { return _context.Application; }
        }

        public HttpRequest Request {
            get { return _context.Request; }
        }

        public HttpResponse Response {
            get { return _context.Response; }
        }

        public HttpSession Session {
            get { return _context.Session; }
        }

        public FormsAuthentication FormsAuthentication {
            get { return _context.FormsAuthentication; }
        }

        public HttpContext Context {
            get { return _context; }
            set { _context = value; }
        }

        protected Dictionary<string, RegisterDirective> Directives {
            // Climbs the ParentTemplate chain to the nearest template that has its own directives.
            get { return _directives ?? ParentTemplate.Directives; }
        }

        #region events
        /// <summary>
        /// BindEventHandlers subscribes Page_ methods to Init, Load and PreRender; the other events
        /// are raised only through their On methods.
        /// </summary>
        public event EventHandler Init;

        public event EventHandler DataBinding;

        public event EventHandler Load;

        public event EventHandler PreRender;

        public event EventHandler Unload;

        public event EventHandler Disposed;

        public event EventHandler Error;
        #endregion
        public virtual void ProcessRequest(HttpContext createdContext) {
            // InstantiateControl calls this after binding events, so overrides that run handlers
            // find them already attached.
            _context = createdContext;
        }

        protected virtual void Render(HtmlTextWriter stream) {
            // The whole element, including its own tag, is written, and nothing at all is written
            // when Visible is false.
            _stream = stream;
            if (Visible) {
                RenderNode(XmlNode);
            }
        }

        public object GetViewState(string viewStateName) {
            // The key is ClientId followed by the name, e.g. "main$grid" and "Text" give
            // "main$gridText"; the attribute fallback returns the raw attribute string.
            return ViewState[ClientId + viewStateName] ?? Attributes[viewStateName];
        }

        public bool? GetViewStateBoolean(string viewStateName) {
            // The cast throws InvalidCastException if a non-bool value was stored under this key,
            // so only bool or null may be kept there.
            bool? viewStateBooleanValue = (bool?)ViewState[ClientId + viewStateName];

            // Attribute text equal to "true" after lowercasing gives true, any other text gives
            // false, and a missing attribute gives null.
            return viewStateBooleanValue ?? (Attributes[viewStateName] != null
                ? Attributes[viewStateName].ToLower() == TRUE_LOWERCASE
                : (bool?)null);
        }

        public object GetViewState(string viewStateName, object defaultValue) {
            // When nothing is found, the default is passed to SetViewState and returned whether or
            // not it was actually stored.
            return GetViewState(viewStateName) ?? SetViewState(viewStateName, defaultValue);
        }

        public object SetViewState(string viewStateName, object value) {
            // A string equal to the attribute text is not stored, because GetViewState would read
            // the same attribute anyway; for example Text="Save" and SetViewState("Text", "Save")
            // store nothing. Non-string values such as a bool are always stored while view state
            // is enabled.
            if (EnableViewState && (value == null || value.GetType() != typeof(string) || Attributes[viewStateName] != value.ToString())) {
                ViewState[ClientId + viewStateName] = value;
            }
            return value;
        }

        internal virtual void BindEventHandlers(Control container) {
            // InstantiateControl passes the control itself as container. When a Page_ method is
            // missing, BindEvent returns null and adding null leaves the event unchanged.
            container.Init += BindEvent(PAGE_INIT);
            container.Load += BindEvent(PAGE_LOAD);
            container.PreRender += BindEvent(PAGE_PRERENDER);
        }
        private EventHandler BindEvent(string methodName) {
            // The method is found by name ignoring case. It is invoked with no arguments if it
            // takes none, otherwise with (sender, e).
            MethodInfo methodInfo = GetType().GetMethod(
                 methodName,
                 bindingFlags);

            return methodInfo != null
                 ? new EventHandler(delegate(object sender,
                   EventArgs e) {
                       try {
                           methodInfo.Invoke(
                                this,
                                bindingFlags,
                                null,
                                methodInfo.GetParameters().Length == 0 ? null : new object[] { sender, e },
                                CultureInfo.CurrentCulture);
                       } catch (TargetInvocationException ex) {
                           // Redirects pass through without tracing; every other handler failure
                           // is traced before being rethrown.
                           if (!(ex.InnerException is ResponseRedirectException))
                               Dalvato.Go.Trace.Tracer.Trace(
                                    TraceLevel.Error,
                                    this,
                                    "Error",
                                    ex.InnerException);

                           // Rethrowing the inner exception lets callers see the handler's own
                           // exception type instead of the reflection wrapper.
                           throw ex.InnerException;
                       }
                   })
                 : null;
        }

        public void RenderNode(XmlNode node, HtmlTextWriter stream) {
            // Sets the writer before the private overload, which writes only to _stream.
            _stream = stream;
            RenderNode(node);
        }

        private void RenderNode(XmlNode node) {
            // Elements go through RenderElement, text nodes write their InnerText, a document
            // recurses into its root element, and every other node type is written as its raw
            // OuterXml.
            switch (node.NodeType) {
                case XmlNodeType.Element:
                    RenderElement(node);
                    break;
                case XmlNodeType.Text:
                    _stream.Write(node.InnerText);
                    break;
                case XmlNodeType.Document:
                    RenderNode(((XmlDocument)node).DocumentElement);
                    break;
                case XmlNodeType.Attribute:
                default:
                    _stream.Write(node.OuterXml);
                    break;
            }
        }

        private void RenderElement(XmlNode node) {
            XmlAttribute idAttribute = node.Attributes["ID"] ?? node.Attributes["id"];
            // An element without an ID or id attribute uses the empty string as its control key.
            string id = idAttribute != null ? idAttribute.Value : string.Empty;

            if (!string.IsNullOrEmpty(node.Prefix)) {
                // A prefixed element such as uc:Grid stands for a child control; that control
                // renders from its own XmlNode, so this element's attributes and children are not
                // written here.
                Controls[id].Render(_stream);
                return;
            }

            // A hidden runat element is dropped before any of its attributes reach the writer.
            if (node.Attributes["runat"] != null && !Controls[id].Visible) {
                return;
            }

            var attributesContent = new StringBuilder();
            foreach (XmlAttribute attribute in node.Attributes) {
                // Only attributes starting with a lowercase letter reach the writer, so
                // server-side ones such as ID or Visible are left out: ID="grid" class="x" writes
                // just class.
                string attributeNameLower = attribute.Name.ToLower();
                if (attributeNameLower == "runat") {
                    if (!Controls[id].Visible) {
                        return;
                    }
                    // The cast requires every unprefixed runat element to map to an HtmlControl;
                    // its InnerText is written right after the opening tag.
                    attributesContent.Append(((HtmlControls.HtmlControl)Controls[id]).InnerText);
                } else if (char.IsLower(attribute.Name[0])) {
                    _stream.AddAttribute(attribute.Name, attribute.Value);
                }
            }

            // A paired tag is used when there are children, inner text, or a script element, so an
            // empty script src element keeps its closing tag while a childless br becomes a single
            // tag.
            if (node.ChildNodes.Count > 0 || node.Name == "script" || attributesContent.Length > 0) {
                _stream.RenderBeginTag(node.Name);
                _stream.Write(attributesContent);
                foreach (XmlNode childNode in node.ChildNodes) {
                    RenderNode(childNode);
                }
                _stream.RenderEndTag();
            } else {
                _stream.RenderSingleTag(node.Name);
            }
        }
        protected virtual void RenderContents(HtmlTextWriter stream) {
            // Writes only the children of XmlNode, not the element's own tag, and ignores Visible.
            _stream = stream;
            RenderContent(XmlNode);
        }

        /// <summary>
        /// Same as RenderContents, but for any given node.
        /// </summary>
        internal virtual void RenderContent(XmlNode node, HtmlTextWriter stream) {
            _stream = stream;
            RenderContent(node);
        }

        private void RenderContent(XmlNode node) {
            foreach (XmlNode childNode in node.ChildNodes) {
                RenderNode(childNode);
            }
        }

        protected internal virtual void OnInit(EventArgs e) {
            // InitNode raises this right after adding the control and before walking its element,
            // so Page_Init runs before any nested controls exist.
            if (Init != null) Init(this, e);
        }

        protected virtual void OnDataBinding(EventArgs e) {
            if (DataBinding != null) DataBinding(this, e);
        }

        protected internal virtual void OnLoad(EventArgs e) {
            // Raises Load, which BindEventHandlers feeds from the control's own Page_Load method.
            if (Load != null) Load(this, e);
        }

        protected internal virtual void OnPreRender(EventArgs e) {
            if (PreRender != null) PreRender(this, e);
        }

        protected virtual void OnUnload(EventArgs e) {
            if (Unload != null) Unload(this, e);
        }

        protected virtual void OnDisposed(EventArgs e) {
            if (Disposed != null) Disposed(this, e);
        }

        protected internal virtual void OnError(EventArgs e) {
            if (Error != null) Error(this, e);
        }

        /// <summary>
        /// Composite controls build their children here; a plain control has none to build.
        /// </summary>
        protected virtual void CreateChildControls() {
        }

        /// <summary>
        /// Drops the view state of the child controls: every value kept under a child's ClientId.
        /// A child not yet placed under a template has no ClientId, so no state of its own.
        /// </summary>
        protected void ClearChildViewState() {
            foreach (Control child in Controls.Values) {
                if (child.ParentTemplate == null) continue;
                // The keys are copied first so entries are not removed while ViewState.Keys itself
                // is being enumerated.
                foreach (string key in new List<string>(ViewState.Keys)) {
                    if (key.StartsWith(child.ClientId)) ViewState.Remove(key);
                }
            }
        }

        /// <summary>
        /// Only elements with runat create controls; others are walked through for their
        /// descendants. For example, in div &gt; uc:Label runat, the div makes nothing and the
        /// label joins the given parent. Returns null when this node has no runat.
        /// </summary>
        protected Control InitNode(XmlElement node, Control parent) {
            Control control = null;
            if (node.Attributes["runat"] != null) {
                control = InstantiateControl(node);
                control.Parent = parent;
                // The control is keyed by its ID in the parent before OnInit, so Page_Init already
                // sees it registered.
                parent.Controls.AddThis(control);
                control.OnInit(new EventArgs());

                if (!control.ParseChildren) {
                    parent = control;
                }
            }
            // The "*" selector returns element children only, so text and comment nodes are
            // skipped.
            foreach (XmlElement childNode in node.SelectNodes(XMLELEMENTS_SELECTOR)) {
                InitNode(childNode, parent);
            }
            return control;
        }

        protected internal virtual void InitChildren(XmlNode node) {
            foreach (XmlElement childNode in node.SelectNodes(XMLELEMENTS_SELECTOR)) {
                // AddThis ignores the null that InitNode returns for elements without runat.
                Controls.AddThis(InitNode(childNode, this));
            }
        }

        private Control InstantiateControl(XmlElement xmlElement) {
            string tagName = xmlElement.Name.Substring(xmlElement.Name.IndexOf(CLASS_SEPARATOR) + 1);
            // The element's namespace prefix chooses the register directive; a null Namespace
            // means a user-control file.
            RegisterDirective directive = Directives[xmlElement.Prefix];

            Control control;

            switch (directive.Namespace) {
                case null:
                    // A user control is parsed from its Src file with the application's assembly.
                    // It gets ParentTemplate before its attributes are copied onto its members.
                    control = new Parser(_context.Application.GetType().Assembly, _context).LoadControl(directive.Src);
                    control.ParentTemplate = this;
                    PopulateControlAttributes(xmlElement, control);
                    break;
                case "System.Web.UI.HtmlControls":
                    switch (tagName) {
                        case "a":
                            control = new HtmlControls.HtmlAnchor(xmlElement);
                            break;
                        case "form":
                            control = new HtmlControls.HtmlForm(xmlElement);
                            break;
                        case "head":
                            // The head control is also stored as Page.Header.
                            Page.Header = new HtmlControls.HtmlHead(xmlElement);
                            control = Page.Header;
                            break;
                        case "input":
                            XmlAttribute typeAttribute = xmlElement.Attributes["type"];
                            string type = typeAttribute != null ? typeAttribute.Value : null;
                            // The type attribute is compared exactly: "button" and "hidden" get
                            // their own classes, while any other value, or none, gets a generic
                            // control.
                            if (type == "button")
                                control = new HtmlControls.HtmlInputButton(xmlElement);
                            else if (type == "hidden")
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
                    control = BuildControl(xmlElement, directive, tagName);
                    break;
            }
            // Set for every branch, because ClientId and Directives depend on it.
            control.ParentTemplate = this;
            // Events are bound before ProcessRequest hands over the context.
            control.BindEventHandlers(control);
            control.ProcessRequest(Context);

            if (control.ID != null) {
                // The template field whose name matches the ID ignoring case receives the control;
                // SetValue throws ArgumentException if the field's type cannot hold it.
                FieldInfo field = GetType().GetField(control.ID, bindingFlags);
                if (field != null) {
                    field.SetValue(this, control);
                }
            }
            return control;
        }

        private Control BuildControl(XmlElement xmlElement, RegisterDirective directive, string controlClass) {
            // For example, namespace "My.Controls" and tag "Grid" look up "My.Controls.Grid" in
            // the directive's assembly.
            Type type = directive.Assembly.GetType(directive.Namespace + '.' + controlClass);

            // When that type is not found, the declared type of the template field named by the
            // element's ID is used instead; this requires both the ID attribute and the field to
            // exist.
            if (type == null)
                type = GetType().GetField(
                     xmlElement.Attributes.GetNamedItem("ID").Value,
                     bindingFlags).FieldType;

            var control = ReflectionHelper.CreateInstance(type) as Control;
            // Attributes are not copied onto members here; the control reads them later from this
            // element through Attributes.
            control.XmlNode = xmlElement;
            return control;
        }

        private void PopulateControlAttributes(XmlNode xmlElement, Control control) {
            // Each attribute is matched to a member of the control by name, ignoring case, and
            // only the first match counts. Text="Hi" sets a Text property, while data-x="1" with
            // no such member goes into Attributes.
            foreach (XmlAttribute attribute in xmlElement.Attributes) {
                switch (attribute.Name.ToLower()) {
                    case "runat":
                    case "xmlns":
                        continue;
                }

                // The lookup also returns methods and events; those fall to the default branch and
                // are kept as plain attributes.
                MemberInfo[] members = control.GetType().GetMember(attribute.Name, bindingFlags);
                if (members.Length == 0) {
                    control.Attributes.Add(attribute.Name, attribute.Value);
                    continue;
                }

                MemberInfo member = members[0];
                switch (member.MemberType) {
                    case MemberTypes.Property:
                        var property = (PropertyInfo)member;
                        if (property.PropertyType == typeof(bool)) {
                            property.SetValue(control, attribute.Value.ToLower() == TRUE_LOWERCASE, null);
                        } else {
                            property.SetValue(control, ChangeType(attribute.Value, property.PropertyType), null);
                        }
                        break;
                    case MemberTypes.Field:
                        var field = (FieldInfo)member;
                        field.SetValue(control, ChangeType(attribute.Value, field.FieldType));
                        break;
                    default:
                        control.Attributes.Add(attribute.Name, attribute.Value);
                        break;
                }
            }
        }

        private object ChangeType(string value, Type type) {
            string exceptionMessage;
            try {
                // Enums are parsed ignoring case. Boolean, String and Int32 are handled by type
                // name, and anything else goes through Convert.ChangeType with a null provider,
                // which uses the current culture.
                if (type.IsEnum) {
                    return Enum.Parse(type, value, true);
                }

                switch (type.Name.ToLower()) {
                    case "boolean":
                        return value.ToLower() == TRUE_LOWERCASE;
                    case "string":
                        return value;
                    case "integer":
                    case "int32":
                        return int.Parse(value);
                }
                return Convert.ChangeType(value, type, null);
            } catch (Exception) {
                exceptionMessage = string.Format("Converting {0} to {1}", value, type);
                Tracer.Trace(TraceLevel.Exception, this, "ChangeType(String granter, Type type)", new object[] { 
                    value,
                    type
                }, exceptionMessage);
                DebugHelper.WriteLine(exceptionMessage);
                // After tracing, the original exception is rethrown unchanged to the caller.
                throw;
            }
        }

        public override string ToString() {
            // May return null when the element carries no ID.
            return ID;
        }

        /// <summary>
        /// One Register directive: either a Src user-control file, which leaves Namespace null, or
        /// a namespace looked up in an assembly.
        /// </summary>
        protected class RegisterDirective {

            public readonly System.Reflection.Assembly Assembly;
            public readonly string Namespace;
            public readonly FileInfo Src;
            public readonly string TagName;
            public readonly string TagPrefix;

            public RegisterDirective(string src,
                 string tagName,
                 string prefix,
                 string nameSpace,
                 string assembly) {
                if (src != null) {
                    Src = new FileInfo(src);
                }
                TagName = tagName;
                TagPrefix = prefix;
                Namespace = nameSpace;
                // An assembly name is loaded by name; without one, the executing assembly is used.
                Assembly = assembly != null
                     ? System.Reflection.Assembly.Load(assembly)
                     : System.Reflection.Assembly.GetExecutingAssembly();
            }
        }

        #region IHasXmlNode Members

        public virtual XmlNode GetNode() {
            // ControlCollection.Add imports this node when the collection is bound to an element.
            return XmlNode;
        }

        #endregion

        #region ISerializable Members


        public virtual string ToXml() {
            return ToString();
        }

        /// <summary>
        /// The base class ignores the value.
        /// </summary>
        public virtual void FromXml(string value) {

        }

        #endregion

    }
}
