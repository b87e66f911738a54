/*
 * Three ASP.NET Web Forms classes build the server control trees for a courtesy page, an index
 * page and a master page, each one deriving from a base class that holds the control fields these
 * classes fill in. On each request the framework calls FrameworkInitialize, which runs
 * __BuildControlTree. That method calls one __BuildControl helper per control, and each helper
 * creates the control, stores it in its field, sets its ID and options, then returns it so the
 * caller can add it in markup order. The two pages wrap their list of file dependencies once per
 * type, keep it in static fields, and attach it to each response. The courtesy page fills the
 * ContentArea placeholder of the WorkingArea master, while the React master writes its own head
 * and body through a render delegate that picks its children by index.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Helpers;
    using System.Web.Routing;
    using Dalvato.Go.Presentation.Web;

    /// <summary>
    /// Page class for ~/CourtesyPage.aspx. It contributes only the ContentArea content (script,
    /// message control and three link buttons) and relies on the WorkingArea master for the rest of
    /// the document.
    /// </summary>
    public class courtesypage_aspx : CourtesyPage, IRequiresSessionState {

        /// <summary>
        /// Static, so it is shared by every instance of the page type; it stays false only until
        /// the first constructor run has wrapped the dependency list.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor; FrameworkInitialize
        /// passes this same object to AddWrappedFileDependencies on every request.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public courtesypage_aspx() {
            // Set on every instance, not only the first, because each request gets a new page
            // object whose path must be known before the control tree is built.
            this.AppRelativeVirtualPath = "~/CourtesyPage.aspx";
            // Only the first instance builds the dependency list; later instances reuse the static
            // result.
            if ((__initialized == false)) {
                // Seven entries: the page itself, five user controls and the master. Several of
                // them are not built by this class, so the list covers more than the controls
                // created below.
                System.String[] dependencies = new System.String[7];
                dependencies[0] = "~/CourtesyPage.aspx";
                dependencies[1] = "~/UC/MenuGeneral.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/UC/WebApiStats.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/MessageControl.ascx";
                // The paths are wrapped once here rather than on each request, and the result is
                // attached to each response in FrameworkInitialize.
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after __fileDependencies has been assigned, so a later instance that
                // sees true can read a filled field.
                __initialized = true;
            }
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile. A null profile passes through as null,
        /// and a profile of any other type makes the cast throw.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Hides the base ApplicationInstance and casts it to the application's global_asax class
        /// so that page code can reach members defined there.
        /// </summary>
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Creates the message control, stores it in MessageControl1 and initialises it as a user
        /// control of this page. __BuildControlContent1 calls it each time the ContentArea template
        /// is instantiated.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_messagecontrol_ascx __BuildControlMessageControl1() {
            uc_messagecontrol_ascx __ctrl;
            // When an activator is registered with the runtime, it supplies the instance (for
            // example from a dependency-injection container); otherwise the control is created
            // with new.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((uc_messagecontrol_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_messagecontrol_ascx))));
            }
            else {
                __ctrl = new uc_messagecontrol_ascx();
            }
            // The field is assigned before initialisation so that base-class code can reach the
            // control through MessageControl1 from this point on.
            this.MessageControl1 = __ctrl;
            ((System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            // The ID is set after InitializeAsUserControl, so the initialisation runs before the
            // control has its ID.
            __ctrl.ID = "MessageControl1";
            return __ctrl;
        }

        /// <summary>
        /// Builds the Home link button and wires its server-side Click handler, which is defined in
        /// the base class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControlbuttonGoHome() {
            global::System.Web.UI.WebControls.LinkButton __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.LinkButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.LinkButton))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.LinkButton();
            }
            this.buttonGoHome = __ctrl;
            // Binds the button to this page as its template control, so the handler and any
            // expressions resolve against the page.
            __ctrl.TemplateControl = this;
            // Applies the theme skin for LinkButton before the ID and other properties are set, so
            // the values set below override any skin values.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "buttonGoHome";
            // Static mode makes the client-side id exactly "buttonGoHome", which is the id the
            // inline script in __BuildControlContent1 looks up. If the ID or this mode changes,
            // the script stops finding the button.
            __ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // Removing the handler before adding it keeps exactly one subscription even if this
            // builder runs more than once against the same control; with a fresh control the
            // removal does nothing.
            __ctrl.Click -= new System.EventHandler(this.buttonGoHome_OnClick);
            __ctrl.Click += new System.EventHandler(this.buttonGoHome_OnClick);
            return __ctrl;
        }

        /// <summary>
        /// Builds the Logout link button in the same way as the Home button and wires its Click to
        /// buttonLogout_OnClick in the base class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControlbuttonLogout() {
            global::System.Web.UI.WebControls.LinkButton __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.LinkButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.LinkButton))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.LinkButton();
            }
            this.buttonLogout = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "buttonLogout";
            // Static client id "buttonLogout" is needed by the inline script, which shows or hides
            // this link.
            __ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // Detaching before attaching keeps one Logout handler per control.
            __ctrl.Click -= new System.EventHandler(this.buttonLogout_OnClick);
            __ctrl.Click += new System.EventHandler(this.buttonLogout_OnClick);
            return __ctrl;
        }

        /// <summary>
        /// Builds the Close link button. Unlike the other two buttons it gets no server Click
        /// handler, because the inline script replaces its onclick.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControlbuttonClose() {
            global::System.Web.UI.WebControls.LinkButton __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.LinkButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.LinkButton))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.LinkButton();
            }
            this.buttonClose = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "buttonClose";
            // The static id "buttonClose" lets the script attach its onclick. That handler calls
            // window.parent.closePopup and returns false, which stops the link from posting back.
            __ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            return __ctrl;
        }

        /// <summary>
        /// Fills the ContentArea placeholder. The master runs this method through the
        /// CompiledTemplateBuilder registered in __BuildControlTree. The order of the
        /// AddParsedSubObject calls is the render order: script, message control, then a list of
        /// the Home, Logout and Close links.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // The script runs on DOM ready and treats the page as a popup when
            // window.parent.closePopup exists. In a popup it hides menuGeneral, Home and Logout
            // and shows Close. Otherwise it shows Home and Logout and hides Close. It looks the
            // buttons up by the static ids set in their builders.
            __parser.AddParsedSubObject(new LiteralControl("\r\n    \r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDAT" +
                    "A[\"\r\n\r\n        window.addEvent(\'domready\', function () {\r\n            var isPopu" +
                    "p = window.parent.closePopup;\r\n\r\n            linkButtonHome = document.getEleme" +
                    "ntById(\'buttonGoHome\');\r\n            linkButtonLogout = document.getElementById" +
                    "(\'buttonLogout\');\r\n            linkButtonClose = document.getElementById(\'button" +
                    "Close\');\r\n            linkButtonClose.onclick = function () {\r\n                w" +
                    "indow.parent.closePopup();\r\n                return false;\r\n            };\r\n\r\n   " +
                    "         if (isPopup) {\r\n                document.getElementById(\'menuGeneral\')" +
                    ".setStyle(\'display\', \'none\')\r\n                linkButtonHome.setStyle(\'display\'," +
                    " \'none\');\r\n                linkButtonLogout.setStyle(\'display\', \'none\');\r\n    " +
                    "            linkButtonClose.setStyle(\'display\', \'\');\r\n            } else {\r\n   " +
                    "             linkButtonHome.setStyle(\'display\', \'\');\r\n                linkButt" +
                    "onLogout.setStyle(\'display\', \'\');\r\n                linkButtonClose.setStyle(\'di" +
                    "splay\', \'none\');\r\n            }\r\n        });\r\n        \r\n        //]]>\r\n    </s" +
                    "cript>\r\n\r\n    "));
            global::System.Web.UI.Control __ctrl1 = __ctrl;
            // The message control is placed after the script and before the link list, so messages
            // render above the links.
            uc_messagecontrol_ascx @__ctrl2 = this.__BuildControlMessageControl1();
            __parser.AddParsedSubObject(@__ctrl2);
            // Opens the courtesy-links list. Each button is wrapped by literal li tags written
            // around it.
            __parser.AddParsedSubObject(new LiteralControl("\r\n\r\n    <div class=\"courtesy-links\">\r\n        <ul>\r\n            <li>"));
            global::System.Web.UI.WebControls.LinkButton @__ctrl3 = this.__BuildControlbuttonGoHome();
            __parser.AddParsedSubObject(@__ctrl3);
            __parser.AddParsedSubObject(new LiteralControl("</li>\r\n            <li>"));
            global::System.Web.UI.WebControls.LinkButton @__ctrl4 = this.__BuildControlbuttonLogout();
            __parser.AddParsedSubObject(@__ctrl4);
            __parser.AddParsedSubObject(new LiteralControl("</li>\r\n            <li>"));
            global::System.Web.UI.WebControls.LinkButton @__ctrl5 = this.__BuildControlbuttonClose();
            __parser.AddParsedSubObject(@__ctrl5);
            // Closes the last list item, the list and its wrapping div.
            __parser.AddParsedSubObject(new LiteralControl("</li>\r\n        </ul>\r\n    </div>\r\n"));
        }

        /// <summary>
        /// Sets the master page, initialises culture and registers the content template. It runs
        /// during FrameworkInitialize, which is early enough for MasterPageFile to be accepted.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(courtesypage_aspx __ctrl) {
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            // Culture is set up before any content is registered, so the controls built later see
            // the request's culture.
            this.InitializeCulture();
            // The key "ContentArea" must match a placeholder ID in the master. The builder delays
            // __BuildControlContent1 until the master creates that placeholder, so the buttons and
            // message control do not exist until then.
            this.AddContentTemplate("ContentArea", new CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControlContent1)));
        }

        /// <summary>
        /// Runs once per page instance before the page lifecycle starts. The base class goes first,
        /// then the tree is built, the dependencies are attached and request validation is turned
        /// on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Attaches the shared dependency list prepared by the first constructor to this
            // request's response.
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation, so later reads of form, query string and cookie values
            // are checked by the framework.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value rather than computing one, so every instance of this page type
        /// reports the same hash code.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 972444051;
        }

        /// <summary>
        /// Passes the request straight to the base page handler without extra handling.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Helpers;
    using System.Web.Routing;
    using Dalvato.Go.Presentation.Web;

    /// <summary>
    /// Page class for ~/Index.aspx. It builds a bare HTML head whose title comes from one encoded
    /// literal, with no master page or content templates.
    /// </summary>
    public class index_aspx : Index, IRequiresSessionState {

        /// <summary>
        /// Shared by all instances; it marks that the one-entry dependency list has been wrapped.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Wrapped once in the constructor and attached to each response in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public index_aspx() {
            this.AppRelativeVirtualPath = "~/Index.aspx";
            // Only the first instance wraps the list, and its sole entry is the page file itself.
            if ((__initialized == false)) {
                System.String[] dependencies = new System.String[1];
                dependencies[0] = "~/Index.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Builds the title literal and stores it in litPlantNameTitle2, where base-class code can
        /// set its text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitPlantNameTitle2() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litPlantNameTitle2 = __ctrl;
            __ctrl.ID = "litPlantNameTitle2";
            // Encode mode HTML-encodes whatever Text is assigned, so characters such as < or &
            // appear in the title as text rather than markup.
            __ctrl.Mode = System.Web.UI.WebControls.LiteralMode.Encode;
            return __ctrl;
        }

        /// <summary>
        /// Builds the whole page as three children: leading markup, the title literal and trailing
        /// markup. There is no render delegate, so they render in that order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(index_aspx __ctrl) {
            // Culture is initialised before the literal markup and title control are added.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Writes the frameset doctype, the html element and the opening of the title, so the
            // literal added next lands inside the title tag.
            __parser.AddParsedSubObject(new LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Frameset//EN\" \"http://ww" +
                    "w.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd\">\r\n<html xmlns=\"http://www.w3.org/1" +
                    "999/xhtml\">\r\n<head>\r\n    <title>\r\n        "));
            index_aspx @__ctrl1 = __ctrl;
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.__BuildControllitPlantNameTitle2();
            __parser.AddParsedSubObject(@__ctrl2);
            // Closes the title, adds an iso-8859-1 content-type meta, then closes head and html.
            // The resulting document has only a head.
            __parser.AddParsedSubObject(new LiteralControl("</title>\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=" +
                    "iso-8859-1\" />\r\n</head>\r\n\r\n</html>\r\n"));
        }

        /// <summary>
        /// Same sequence as the courtesy page: base initialisation, then the tree, dependencies and
        /// request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value for the type instead of computing a hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1799846552;
        }

        /// <summary>
        /// Passes processing directly to the base page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;


    /// <summary>
    /// Master page for ~/React.master. It builds a head with title, cache metas, a stylesheet and
    /// two placeholders, plus five literals, and renders them through __Render__control1 inside a
    /// fixed body layout.
    /// </summary>
    public class react_master : Dalvato.Go.Presentation.Web.React {

        /// <summary>
        /// Holds the template a content page supplies for ScriptArea. It is filled from
        /// ContentTemplates when the placeholder is built, and stays null if none is supplied.
        /// </summary>
        private ITemplate __Template_ScriptArea;

        /// <summary>
        /// Holds the content page's CssArea template under the same rules as the ScriptArea
        /// template.
        /// </summary>
        private ITemplate __Template_CssArea;

        /// <summary>
        /// Set on first construction, but this class wraps no dependency list for it to guard.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public react_master() {
            // Set on every instance, because each request constructs a new master object.
            this.AppRelativeVirtualPath = "~/React.master";
            if ((__initialized == false)) {
                __initialized = true;
            }
            // Registers the two placeholder names, written here in lower case, while the IDs set
            // on the placeholders later are "ScriptArea" and "CssArea".
            this.ContentPlaceHolders.Add("scriptarea");
            this.ContentPlaceHolders.Add("cssarea");
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Exposes the ScriptArea template. TemplateInstance.Single declares that the template is
        /// instantiated only once per master.
        /// </summary>
        [TemplateContainer(typeof(Dalvato.Go.Presentation.Web.React))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_ScriptArea {
            get {
                return this.__Template_ScriptArea;
            }
            set {
                this.__Template_ScriptArea = value;
            }
        }

        /// <summary>
        /// Exposes the CssArea template with the same single-instance declaration.
        /// </summary>
        [TemplateContainer(typeof(Dalvato.Go.Presentation.Web.React))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_CssArea {
            get {
                return this.__Template_CssArea;
            }
            set {
                this.__Template_CssArea = value;
            }
        }

        /// <summary>
        /// Builds the encoded title literal and stores it in litPlantNameTitle. Encode mode writes
        /// any assigned text into the title as escaped text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitPlantNameTitle() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litPlantNameTitle = __ctrl;
            __ctrl.ID = "litPlantNameTitle";
            __ctrl.Mode = System.Web.UI.WebControls.LiteralMode.Encode;
            return __ctrl;
        }

        /// <summary>
        /// Builds the HtmlTitle element holding a whitespace literal followed by the encoded title
        /// literal, so the text is set through litPlantNameTitle, not through the title element
        /// itself.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.HtmlControls.HtmlTitle)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTitle))));
            }
            else {
                __ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            }
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new LiteralControl("\r\n        "));
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = __ctrl;
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.__BuildControllitPlantNameTitle();
            __parser.AddParsedSubObject(@__ctrl2);
            return __ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "Cache-Control");
            __ctrl.Content = "no-cache";
            return __ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "Pragma");
            __ctrl.Content = "no-cache";
            return __ctrl;
        }

        /// <summary>
        /// An Expires value of -1 is not a valid date, so the page is treated as already expired.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "Expires");
            __ctrl.Content = "-1";
            return __ctrl;
        }

        /// <summary>
        /// Declares UTF-8 for pages using this master, while Index.aspx declares iso-8859-1 in its
        /// own head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control6() {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "Content-Type");
            __ctrl.Content = "text/html; charset=utf-8";
            return __ctrl;
        }

        /// <summary>
        /// Viewport meta so small screens lay the page out at device width with no initial zoom.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control7() {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            __ctrl.Name = "viewport";
            __ctrl.Content = "width=device-width, initial-scale=1.0";
            return __ctrl;
        }

        /// <summary>
        /// Builds the ScriptArea placeholder inside the head and fills it from the content page's
        /// template if one exists. Otherwise it holds a whitespace literal as default content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlScriptArea() {
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.ScriptArea = __ctrl;
            __ctrl.ID = "ScriptArea";
            // ContentTemplates is null when no content page has registered any templates, so the
            // template field is read only when the collection exists.
            if ((this.ContentTemplates != null)) {
                // Takes the template stored under "ScriptArea". If the content page supplied none,
                // the field stays null and the default branch below runs.
                this.__Template_ScriptArea = ((ITemplate)(this.ContentTemplates["ScriptArea"]));
            }
            if ((this.__Template_ScriptArea != null)) {
                // Instantiates the content page's template into this placeholder, which creates
                // the content page's controls at this point in the head.
                this.InstantiateInContentPlaceHolder(__ctrl, this.__Template_ScriptArea);
            }
            else {
                global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            }
            return __ctrl;
        }

        /// <summary>
        /// Site stylesheet link. It sits after ScriptArea and before CssArea, so styles a content
        /// page adds in CssArea come later and win over equally specific rules here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control8() {
            global::System.Web.UI.HtmlControls.HtmlLink __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.HtmlControls.HtmlLink)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlLink))));
            }
            else {
                __ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            }
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("rel", "stylesheet");
            __ctrl.Href = "/media/css/style.css";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("type", "text/css");
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("media", "screen");
            return __ctrl;
        }

        /// <summary>
        /// Builds the CssArea placeholder last in the head, with the same template lookup and
        /// whitespace default as ScriptArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlCssArea() {
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.CssArea = __ctrl;
            __ctrl.ID = "CssArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_CssArea = ((ITemplate)(this.ContentTemplates["CssArea"]));
            }
            if ((this.__Template_CssArea != null)) {
                this.InstantiateInContentPlaceHolder(__ctrl, this.__Template_CssArea);
            }
            else {
                global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            }
            return __ctrl;
        }

        /// <summary>
        /// Builds the head element with a fixed tag name instead of going through the activator,
        /// and stores it in Head1. The order of children is title, five metas, ScriptArea,
        /// stylesheet, CssArea. The numbered __parser variables all refer to this same head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = __ctrl;
            __ctrl.ID = "Head1";
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.__BuildControl__control2();
            __parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.IParserAccessor __parser1 = __parser;
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl2 = this.__BuildControl__control3();
            __parser1.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.IParserAccessor __parser2 = __parser;
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl3 = this.__BuildControl__control4();
            __parser2.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.IParserAccessor __parser3 = __parser;
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl4 = this.__BuildControl__control5();
            __parser3.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.IParserAccessor __parser4 = __parser;
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl5 = this.__BuildControl__control6();
            __parser4.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.IParserAccessor __parser5 = __parser;
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl6 = this.__BuildControl__control7();
            __parser5.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.IParserAccessor __parser6 = __parser;
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl7 = this.__BuildControlScriptArea();
            __parser6.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.IParserAccessor __parser7 = __parser;
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl8 = this.__BuildControl__control8();
            __parser7.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.IParserAccessor __parser8 = __parser;
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl9 = this.__BuildControlCssArea();
            __parser8.AddParsedSubObject(@__ctrl9);
            return __ctrl;
        }

        /// <summary>
        /// Builds the ReactPreloadedState literal. No Mode is set, unlike the title literals, so
        /// its Text is written as markup, not encoded.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControlReactPreloadedState() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.ReactPreloadedState = __ctrl;
            __ctrl.ID = "ReactPreloadedState";
            return __ctrl;
        }

        /// <summary>
        /// Builds the ReactScriptPaths literal, which __Render__control1 writes as child 2 inside
        /// the working area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControlReactScriptPaths() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.ReactScriptPaths = __ctrl;
            __ctrl.ID = "ReactScriptPaths";
            return __ctrl;
        }

        /// <summary>
        /// Builds the ReactStylePaths literal, rendered as child 3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControlReactStylePaths() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.ReactStylePaths = __ctrl;
            __ctrl.ID = "ReactStylePaths";
            return __ctrl;
        }

        /// <summary>
        /// Builds the ReactRoot literal, rendered as child 4 after a blank line.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControlReactRoot() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.ReactRoot = __ctrl;
            __ctrl.ID = "ReactRoot";
            return __ctrl;
        }

        /// <summary>
        /// Builds the ReactRender literal, the last child and the last item written in the working
        /// area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControlReactRender() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.ReactRender = __ctrl;
            __ctrl.ID = "ReactRender";
            return __ctrl;
        }

        /// <summary>
        /// Adds six children in a fixed order (head at index 0, then the preloaded-state,
        /// script-path, style-path, root and render literals at 1 to 5) and replaces normal child
        /// rendering with __Render__control1. Adding, removing or reordering children here shifts
        /// the indexes that the render method reads.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(react_master __ctrl) {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.__BuildControlHead1();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.__BuildControlReactPreloadedState();
            __parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.IParserAccessor __parser1 = __parser;
            global::System.Web.UI.WebControls.Literal @__ctrl3 = this.__BuildControlReactScriptPaths();
            __parser1.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.IParserAccessor __parser2 = __parser;
            global::System.Web.UI.WebControls.Literal @__ctrl4 = this.__BuildControlReactStylePaths();
            __parser2.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.IParserAccessor __parser3 = __parser;
            global::System.Web.UI.WebControls.Literal @__ctrl5 = this.__BuildControlReactRoot();
            __parser3.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.IParserAccessor __parser4 = __parser;
            global::System.Web.UI.WebControls.Literal @__ctrl6 = this.__BuildControlReactRender();
            __parser4.AddParsedSubObject(@__ctrl6);
            // After this delegate is set, only the render method decides where each child appears
            // in the output; children added later are not rendered unless it writes them.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the page around the children by index: doctype and html, the head, the body, an
        /// anti-forgery field, then the five literals inside the workingArea div. For example, the
        /// head at index 0 comes out before the body tag.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http:" +
                    "//www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w" +
                    "3.org/1999/xhtml\" id=\"frmWkaHtml\">\r\n");
            // Child 0 is Head1, so the title, metas, stylesheet and both placeholders render here.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n<body class=\"se-app se-font-technical\">\r\n\r\n    ");
            // Writes the anti-forgery hidden field at the start of the body, before any of the
            // literals.
            __w.Write(global::System.Web.Helpers.AntiForgery.GetHtml());
            __w.Write("\r\n\r\n    <div id=\"workingArea\" class=\"main-container\">\r\n\r\n        \r\n\r\n        ");
            // Child 1 is ReactPreloadedState, the first item inside the working area.
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n        ");
            // Child 2 is ReactScriptPaths.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n        ");
            // Child 3 is ReactStylePaths.
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n\r\n        ");
            // Child 4 is ReactRoot.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        ");
            // Child 5 is ReactRender. After it the div, body and html are closed.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n\r\n    </div>\r\n</body>\r\n</html>\r\n");
        }

        /// <summary>
        /// Runs base initialisation, then builds the tree. Unlike the two pages, it attaches no
        /// file dependencies and does not turn on request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
