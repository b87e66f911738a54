/*
 * Builds, in code, the fixed control tree of the "~/WorkingArea.master" master page: an XHTML
 * document whose head carries the title, no-cache meta tags, the shared script and stylesheet
 * includes and page-supplied script and CSS slots, and whose body holds one server form with React
 * hosting literals, several content placeholders and styled panels. FrameworkInitialize starts the
 * build, which runs top-down through the __BuildControl* methods. Each method creates one control,
 * stores it in an inherited member, fills it with its children and returns it to its parent.
 * Content placeholders are filled from the ContentTemplates the content page supplied. The form's
 * children are rendered by index through a render delegate, so its child order is fixed.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Master page class over the WorkingArea base; it fills in that base's control members during
    /// the build and exposes one ITemplate slot per content placeholder.
    /// </summary>
    public class workingarea_master : Dalvato.Go.Presentation.Web.WorkingArea {
        
        /// <summary>
        /// Template fields, one per content placeholder. Each is set from ContentTemplates when its
        /// placeholder is built, or through the matching public property.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MootoolsReactWorkaroundPre;
        
        private System.Web.UI.ITemplate __Template_MootoolsReactWorkaroundPost;
        
        private System.Web.UI.ITemplate __Template_ScriptArea;
        
        private System.Web.UI.ITemplate __Template_CssArea;
        
        private System.Web.UI.ITemplate __Template_TopForm;
        
        private System.Web.UI.ITemplate __Template_PageTitleArea;
        
        private System.Web.UI.ITemplate __Template_SubtabsArea;
        
        private System.Web.UI.ITemplate __Template_ReactContent;
        
        private System.Web.UI.ITemplate __Template_ToolbarArea;
        
        private System.Web.UI.ITemplate __Template_SliderArea;
        
        private System.Web.UI.ITemplate __Template_FilterArea;
        
        private System.Web.UI.ITemplate __Template_ContentArea;
        
        /// <summary>
        /// Static flag shared by all instances; the constructor sets it on the first construction,
        /// and nothing shown reads it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Sets the virtual path and registers the placeholder names that content pages may target.
        /// No controls exist yet; the tree is built later in FrameworkInitialize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public workingarea_master() {
            // Used by the page framework to resolve relative URLs and to identify this master
            // page; it must match the .master file's app-relative location.
            this.AppRelativeVirtualPath = "~/WorkingArea.master";
            // Only the first instance in the app domain flips the flag; later constructions skip
            // the assignment.
            if ((global::ASP.workingarea_master.__initialized == false)) {
                global::ASP.workingarea_master.__initialized = true;
            }
            // Twelve names are registered, all lower-cased forms of the placeholder IDs built
            // below, for example "contentarea" for ContentArea. Content controls are matched
            // against this list, so a placeholder added to the tree also needs an entry here.
            this.ContentPlaceHolders.Add("contentarea");
            this.ContentPlaceHolders.Add("pagetitlearea");
            this.ContentPlaceHolders.Add("topform");
            this.ContentPlaceHolders.Add("subtabsarea");
            this.ContentPlaceHolders.Add("filterarea");
            this.ContentPlaceHolders.Add("toolbararea");
            this.ContentPlaceHolders.Add("cssarea");
            this.ContentPlaceHolders.Add("sliderarea");
            this.ContentPlaceHolders.Add("mootoolsreactworkaroundpre");
            this.ContentPlaceHolders.Add("scriptarea");
            this.ContentPlaceHolders.Add("reactcontent");
            this.ContentPlaceHolders.Add("mootoolsreactworkaroundpost");
        }
        
        /// <summary>
        /// Typed view of the request's profile; the cast throws InvalidCastException if
        /// Context.Profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to the application object; the cast fails if the running HttpApplication is
        /// not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Template for the placeholder that comes before the MooTools includes in the head.
        /// TemplateInstance.Single lets the controls inside it be reached as single instances
        /// rather than per-repeat copies. Setting it before the build has no effect when
        /// ContentTemplates exists, because the builder then overwrites the field with the lookup
        /// result, which may be null.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MootoolsReactWorkaroundPre {
            get {
                return this.__Template_MootoolsReactWorkaroundPre;
            }
            set {
                this.__Template_MootoolsReactWorkaroundPre = value;
            }
        }
        
        /// <summary>
        /// Template for the placeholder that follows the shared script includes in the head; same
        /// overwrite rule as the other template properties.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MootoolsReactWorkaroundPost {
            get {
                return this.__Template_MootoolsReactWorkaroundPost;
            }
            set {
                this.__Template_MootoolsReactWorkaroundPost = value;
            }
        }
        
        /// <summary>
        /// Template for the page's extra head scripts; when it is null the placeholder gets only a
        /// whitespace literal.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_ScriptArea {
            get {
                return this.__Template_ScriptArea;
            }
            set {
                this.__Template_ScriptArea = value;
            }
        }
        
        /// <summary>
        /// Template for the page's extra stylesheets, placed after the shared stylesheet link.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_CssArea {
            get {
                return this.__Template_CssArea;
            }
            set {
                this.__Template_CssArea = value;
            }
        }
        
        /// <summary>
        /// Template for the first placeholder inside the form, right after the React literals.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_TopForm {
            get {
                return this.__Template_TopForm;
            }
            set {
                this.__Template_TopForm = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_PageTitleArea {
            get {
                return this.__Template_PageTitleArea;
            }
            set {
                this.__Template_PageTitleArea = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_SubtabsArea {
            get {
                return this.__Template_SubtabsArea;
            }
            set {
                this.__Template_SubtabsArea = value;
            }
        }
        
        /// <summary>
        /// Template for the placeholder at the top of the wrapper panel, ahead of the toolbar,
        /// slider, filter and content areas.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_ReactContent {
            get {
                return this.__Template_ReactContent;
            }
            set {
                this.__Template_ReactContent = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_ToolbarArea {
            get {
                return this.__Template_ToolbarArea;
            }
            set {
                this.__Template_ToolbarArea = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_SliderArea {
            get {
                return this.__Template_SliderArea;
            }
            set {
                this.__Template_SliderArea = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_FilterArea {
            get {
                return this.__Template_FilterArea;
            }
            set {
                this.__Template_FilterArea = value;
            }
        }
        
        /// <summary>
        /// Template for the main page body, rendered inside the content panel ahead of the web API
        /// statistics control.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(Dalvato.Go.Presentation.Web.WorkingArea))]
        [System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_ContentArea {
            get {
                return this.__Template_ContentArea;
            }
            set {
                this.__Template_ContentArea = value;
            }
        }
        
        /// <summary>
        /// Creates the literal that carries the page title text. Its Text is never set here, so the
        /// title stays empty until other code assigns it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal __BuildControllitPlantNameTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            // When an object activator is registered on the runtime, it supplies the control
            // instead of a direct constructor call. The same choice repeats in every builder below
            // except the head.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // Stores the instance in the inherited member before configuring it, so code-behind
            // reaches this exact control.
            this.litPlantNameTitle = @__ctrl;
            @__ctrl.ID = "litPlantNameTitle";
            // Encode mode HTML-encodes whatever Text is assigned. For example, "A & B" is written
            // as "A &amp; B" inside <title>.
            @__ctrl.Mode = System.Web.UI.WebControls.LiteralMode.Encode;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the &lt;title&gt; element: a whitespace literal followed by the title literal,
        /// both added as parsed children in document order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlTitle)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlTitle))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            }
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.__BuildControllitPlantNameTitle();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        /// <summary>
        /// Meta tag with http-equiv Cache-Control set to no-cache. Together with the next two tags
        /// it asks browsers not to reuse a cached copy of the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Cache-Control");
            @__ctrl.Content = "no-cache";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Pragma");
            @__ctrl.Content = "no-cache";
            return @__ctrl;
        }
        
        /// <summary>
        /// Expires -1 is not a valid date, so clients treat the page as already expired.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Expires");
            @__ctrl.Content = "-1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Declares the page as HTML in UTF-8.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            return @__ctrl;
        }
        
        /// <summary>
        /// Head placeholder ahead of the shared script block. No default markup is added when the
        /// content page supplies nothing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMootoolsReactWorkaroundPre() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.MootoolsReactWorkaroundPre = @__ctrl;
            @__ctrl.ID = "MootoolsReactWorkaroundPre";
            // ContentTemplates holds the templates the content page supplied, keyed by placeholder
            // ID. A missing key yields null, which clears any template set earlier through the
            // property.
            if ((this.ContentTemplates != null)) {
                this.__Template_MootoolsReactWorkaroundPre = ((System.Web.UI.ITemplate)(this.ContentTemplates["MootoolsReactWorkaroundPre"]));
            }
            // The template is instantiated into the placeholder only if one was found; otherwise
            // the placeholder stays empty.
            if ((this.__Template_MootoolsReactWorkaroundPre != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MootoolsReactWorkaroundPre);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Placeholder with no children whose output comes entirely from __Render__control7, so the
        /// script tags are plain text and not server controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControl__control7() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.PlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.PlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            }
            // The render delegate replaces normal child rendering for this control, so everything
            // it outputs is written by the delegate method.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control7));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes five script tags in a fixed order: the pre-workaround script, MooTools core,
        /// MooTools more, the shared site script, and the post-workaround script. Later scripts can
        /// rely on the earlier ones having loaded.
        /// </summary>
        private void __Render__control7(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        \r\n        <script language=\"javascript\" type=\"text/javascript\" src=\"/script/j" +
                    "s/mootools-react-workaround-pre.js\"></script>\r\n    \t<script language=\"JavaScri" +
                    "pt\" type=\"text/JavaScript\" src=\"/script/js/mootools-core.js?ver=");
            // Global.ScriptVersion is appended as a ver= query value and written without encoding.
            // Changing it changes the URL, so browsers fetch the file again instead of reusing a
            // cached copy.
            __w.Write(global::Dalvato.Go.Frontend.Web.Global.ScriptVersion);
            __w.Write("\"></script>\r\n    \t<script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/scr" +
                    "ipt/js/mootools-more.js?ver=");
            __w.Write(global::Dalvato.Go.Frontend.Web.Global.ScriptVersion);
            __w.Write("\"></script>\r\n    \t<script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/scr" +
                    "ipt/js/televis.js?ver=");
            __w.Write(global::Dalvato.Go.Frontend.Web.Global.ScriptVersion);
            // The two workaround scripts get no ver= value, so their URLs never change with the
            // script version.
            __w.Write("\"></script>\r\n        <script language=\"javascript\" type=\"text/javascript\" src=" +
                    "\"/script/js/mootools-react-workaround-post.js\"></script>\r\n    ");
        }
        
        /// <summary>
        /// Head placeholder written after the shared script block; like the Pre slot, it has no
        /// default content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMootoolsReactWorkaroundPost() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.MootoolsReactWorkaroundPost = @__ctrl;
            @__ctrl.ID = "MootoolsReactWorkaroundPost";
            if ((this.ContentTemplates != null)) {
                this.__Template_MootoolsReactWorkaroundPost = ((System.Web.UI.ITemplate)(this.ContentTemplates["MootoolsReactWorkaroundPost"]));
            }
            if ((this.__Template_MootoolsReactWorkaroundPost != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MootoolsReactWorkaroundPost);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Placeholder for page-specific head scripts. Because it sits after the shared includes in
        /// the head, its scripts load after MooTools and the site script.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlScriptArea() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.ScriptArea = @__ctrl;
            @__ctrl.ID = "ScriptArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_ScriptArea = ((System.Web.UI.ITemplate)(this.ContentTemplates["ScriptArea"]));
            }
            // Without a template, a whitespace literal is added so the markup layout is kept.
            if ((this.__Template_ScriptArea != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_ScriptArea);
            }
            else {
                ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Placeholder whose render delegate writes only the shared stylesheet link.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControl__control8() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.PlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.PlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            }
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control8));
            return @__ctrl;
        }
        
        private void __Render__control8(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The stylesheet URL carries the same ver= value as the scripts, so one version change
            // refreshes both.
            __w.Write("\r\n        \r\n    \t<link rel=\"stylesheet\" href=\"/media/css/style.css?ver=");
            __w.Write(global::Dalvato.Go.Frontend.Web.Global.ScriptVersion);
            __w.Write("\" type=\"text/css\" media=\"screen\" />\r\n    ");
        }
        
        /// <summary>
        /// Placeholder for page stylesheets. It comes after style.css in the head, so its rules are
        /// read later and can override the shared ones under CSS cascade order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlCssArea() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.CssArea = @__ctrl;
            @__ctrl.ID = "CssArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_CssArea = ((System.Web.UI.ITemplate)(this.ContentTemplates["CssArea"]));
            }
            if ((this.__Template_CssArea != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_CssArea);
            }
            else {
                ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Assembles the &lt;head&gt; server control. Its children render in the order added:
        /// title, four meta tags, Pre placeholder, shared scripts, Post placeholder, page scripts,
        /// shared stylesheet, page stylesheets.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            // Built with the tag name "head" through the constructor directly, without going
            // through the object activator.
            System.Web.UI.HtmlControls.HtmlHead @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.__BuildControl__control2();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl2 = this.__BuildControl__control3();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl3 = this.__BuildControl__control4();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl4 = this.__BuildControl__control5();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl5 = this.__BuildControl__control6();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl5);
            // The two workaround placeholders bracket the shared script block, so page content can
            // be injected just before and just after it.
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl6 = this.__BuildControlMootoolsReactWorkaroundPre();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl7 = this.__BuildControl__control7();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl8 = this.__BuildControlMootoolsReactWorkaroundPost();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl9 = this.__BuildControlScriptArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl9);
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl10 = this.__BuildControl__control8();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl11 = this.__BuildControlCssArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl11);
            return @__ctrl;
        }
        
        /// <summary>
        /// Empty literal in the form for the React preloaded state; it renders nothing unless its
        /// Text is assigned elsewhere.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal __BuildControlReactPreloadedState() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.ReactPreloadedState = @__ctrl;
            @__ctrl.ID = "ReactPreloadedState";
            // Literals render their Text as-is, with the default PassThrough mode, so whatever
            // markup is assigned here reaches the page unchanged.
            return @__ctrl;
        }
        
        /// <summary>
        /// Empty literal for React script references, second child of the form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal __BuildControlReactScriptPaths() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.ReactScriptPaths = @__ctrl;
            @__ctrl.ID = "ReactScriptPaths";
            return @__ctrl;
        }
        
        /// <summary>
        /// Empty literal for React stylesheet references, third child of the form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal __BuildControlReactStylePaths() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.ReactStylePaths = @__ctrl;
            @__ctrl.ID = "ReactStylePaths";
            return @__ctrl;
        }
        
        /// <summary>
        /// Empty literal, fourth child of the form, rendered between the style paths and the render
        /// literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal __BuildControlReactAppLegacy() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.ReactAppLegacy = @__ctrl;
            @__ctrl.ID = "ReactAppLegacy";
            return @__ctrl;
        }
        
        /// <summary>
        /// Empty literal, fifth child of the form and the last of the React literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal __BuildControlReactRender() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.ReactRender = @__ctrl;
            @__ctrl.ID = "ReactRender";
            return @__ctrl;
        }
        
        /// <summary>
        /// Form placeholder placed right after the React literals; it gets a whitespace literal
        /// when no template is supplied.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlTopForm() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.TopForm = @__ctrl;
            @__ctrl.ID = "TopForm";
            if ((this.ContentTemplates != null)) {
                this.__Template_TopForm = ((System.Web.UI.ITemplate)(this.ContentTemplates["TopForm"]));
            }
            if ((this.__Template_TopForm != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_TopForm);
            }
            else {
                ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Placeholder for the page title area, rendered inside the workingArea div ahead of the
        /// subtabs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlPageTitleArea() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.PageTitleArea = @__ctrl;
            @__ctrl.ID = "PageTitleArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_PageTitleArea = ((System.Web.UI.ITemplate)(this.ContentTemplates["PageTitleArea"]));
            }
            if ((this.__Template_PageTitleArea != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_PageTitleArea);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Placeholder for subtabs, rendered between the page title area and the wrapper panel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlSubtabsArea() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.SubtabsArea = @__ctrl;
            @__ctrl.ID = "SubtabsArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_SubtabsArea = ((System.Web.UI.ITemplate)(this.ContentTemplates["SubtabsArea"]));
            }
            if ((this.__Template_SubtabsArea != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_SubtabsArea);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Placeholder at the top of the wrapper panel; no default content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlReactContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.ReactContent = @__ctrl;
            @__ctrl.ID = "ReactContent";
            if ((this.ContentTemplates != null)) {
                this.__Template_ReactContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["ReactContent"]));
            }
            if ((this.__Template_ReactContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_ReactContent);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Placeholder nested inside the toolbar panel; the panel stays in the markup even when
        /// this is empty.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlToolbarArea() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.ToolbarArea = @__ctrl;
            @__ctrl.ID = "ToolbarArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_ToolbarArea = ((System.Web.UI.ITemplate)(this.ContentTemplates["ToolbarArea"]));
            }
            if ((this.__Template_ToolbarArea != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_ToolbarArea);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Toolbar panel, rendered as a div with class wkaToolbarArea around the toolbar
        /// placeholder and whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlWkaToolbarArea() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.WkaToolbarArea = @__ctrl;
            // The theme skin is applied before ID and CssClass are set, so the explicit CssClass
            // set below takes precedence over any skin value.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "WkaToolbarArea";
            @__ctrl.CssClass = "wkaToolbarArea";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlToolbarArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Slider placeholder, placed directly in the wrapper panel between the toolbar and filter
        /// panels without its own div.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlSliderArea() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.SliderArea = @__ctrl;
            @__ctrl.ID = "SliderArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_SliderArea = ((System.Web.UI.ITemplate)(this.ContentTemplates["SliderArea"]));
            }
            if ((this.__Template_SliderArea != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_SliderArea);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Filter placeholder, wrapped by the filter panel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlFilterArea() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.FilterArea = @__ctrl;
            @__ctrl.ID = "FilterArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_FilterArea = ((System.Web.UI.ITemplate)(this.ContentTemplates["FilterArea"]));
            }
            if ((this.__Template_FilterArea != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_FilterArea);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Filter panel with class wkaFilterArea; same skin-then-properties order as the other
        /// panels.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlWkaFilterArea() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.WkaFilterArea = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "WkaFilterArea";
            @__ctrl.CssClass = "wkaFilterArea";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlFilterArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Main content placeholder, first control in the content panel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlContentArea() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.ContentArea = @__ctrl;
            @__ctrl.ID = "ContentArea";
            if ((this.ContentTemplates != null)) {
                this.__Template_ContentArea = ((System.Web.UI.ITemplate)(this.ContentTemplates["ContentArea"]));
            }
            if ((this.__Template_ContentArea != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_ContentArea);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the web API statistics user control that follows the main content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_webapistats_ascx __BuildControlWebApiStats() {
            uc_webapistats_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_webapistats_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_webapistats_ascx))));
            }
            else {
                @__ctrl = new uc_webapistats_ascx();
            }
            this.WebApiStats = @__ctrl;
            // The user control is tied to the current page before its ID is set, so it joins the
            // page's life cycle as a child control.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "WebApiStats";
            return @__ctrl;
        }
        
        /// <summary>
        /// Content panel with class wkaContentArea. It holds the page content and then the
        /// statistics control, so the statistics always render after the page content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlWkaContentArea() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.WkaContentArea = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "WkaContentArea";
            @__ctrl.CssClass = "wkaContentArea";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlContentArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            uc_webapistats_ascx @__ctrl2 = this.__BuildControlWebApiStats();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n                "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Wrapper panel with class wkaWrapperArea. Its children come in this order: React content
        /// placeholder, toolbar panel, slider placeholder, filter panel, content panel, and a
        /// closing clearer div written as literal markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlWkaWrapperArea() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.WkaWrapperArea = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "WkaWrapperArea";
            @__ctrl.CssClass = "wkaWrapperArea";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\t\t\t\t"));
            // The React placeholder is built first, so its output precedes every other area in the
            // wrapper.
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlReactContent();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n                <!-- opzioni via codice: (showSubtabs, showFilter, showToolbar) in q" +
                        "uesta pagina / (narrowFilter) in pagina utente -->\r\n                "));
            // The HTML comments written around the panels are literal text sent to the browser and
            // do not affect the control tree.
            global::System.Web.UI.WebControls.Panel @__ctrl2 = this.__BuildControlWkaToolbarArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <!-- END [wkaToolbarArea] -->\r\n                "));
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl3 = this.__BuildControlSliderArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.WebControls.Panel @__ctrl4 = this.__BuildControlWkaFilterArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <!-- END [wkaFilterArea] -->\r\n                "));
            // The content panel comes last, so the clearer div in the literal after it ends the
            // wrapper.
            global::System.Web.UI.WebControls.Panel @__ctrl5 = this.__BuildControlWkaContentArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl5);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <!-- END [wkaContentArea] -->\r\n                <div class=\"clearer\"" +
                        ">\r\n                </div>\r\n            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Label for a date/time display with class FormLabel; it has no Text here, so it renders
        /// an empty span until code-behind sets one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControlcurrentDateTime() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.currentDateTime = @__ctrl;
            // Skin first, then ID and CssClass, matching the panels.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "currentDateTime";
            @__ctrl.CssClass = "FormLabel";
            return @__ctrl;
        }
        
        /// <summary>
        /// Panel with class wkaUpdatedArea holding only the date/time label; it becomes the last
        /// child of the form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlWkaUpdatedArea() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.WkaUpdatedArea = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "WkaUpdatedArea";
            @__ctrl.CssClass = "wkaUpdatedArea";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.__BuildControlcurrentDateTime();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the server form and adds exactly ten children in a fixed order, which
        /// __Renderform1 depends on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            // Children 0 to 4 are the React literals, in order: preloaded state, script paths,
            // style paths, legacy app, render.
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.__BuildControlReactPreloadedState();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.__BuildControlReactScriptPaths();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.Literal @__ctrl3 = this.__BuildControlReactStylePaths();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.WebControls.Literal @__ctrl4 = this.__BuildControlReactAppLegacy();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.WebControls.Literal @__ctrl5 = this.__BuildControlReactRender();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl5);
            // Children 5 to 9 are TopForm, PageTitleArea, SubtabsArea, the wrapper panel and the
            // updated-area panel.
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl6 = this.__BuildControlTopForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl7 = this.__BuildControlPageTitleArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl8 = this.__BuildControlSubtabsArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.WebControls.Panel @__ctrl9 = this.__BuildControlWkaWrapperArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl9);
            global::System.Web.UI.WebControls.Panel @__ctrl10 = this.__BuildControlWkaUpdatedArea();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl10);
            // Whitespace and markup between the children are not added as child controls, so
            // indexes 0 to 9 map directly to the ten controls above. The delegate writes that
            // markup instead.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderform1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form body by rendering children by position. Inserting, removing or
        /// reordering a child in __BuildControlform1 shifts these indexes, and the wrong control
        /// (or an out-of-range index) would be rendered.
        /// </summary>
        private void __Renderform1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            // The anti-forgery helper writes its hidden token field first inside the form, so
            // every postback from this form carries it.
            __w.Write(System.Web.Helpers.AntiForgery.GetHtml());
            __w.Write("\r\n\r\n        ");
            // Indexes 0 to 4 render the five React literals back to back, ahead of any visible
            // content.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n        ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n        ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n\r\n        ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n\r\n        ");
            parameterContainer.Controls[5].RenderControl(__w);
            // Children 6 to 9 (page title, subtabs, wrapper, updated area) are enclosed in the div
            // with id workingArea; TopForm at index 5 stays outside it.
            __w.Write("\r\n        <div id=\"workingArea\">\r\n            ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n            <!-- END [wkaWrapperArea] -->\r\n            ");
            // The updated-area panel is rendered last, after the wrapper's closing comment and
            // still inside workingArea.
            parameterContainer.Controls[9].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n    ");
        }
        
        /// <summary>
        /// Adds the page skeleton to the master itself: the XHTML Transitional doctype and &lt;html
        /// id="frmWkaHtml"&gt; as literal text, then the head control, the body opening with its
        /// CSS classes, the form, and the closing tags.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.workingarea_master @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www." +
                        "w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.o" +
                        "rg/1999/xhtml\" id=\"frmWkaHtml\">\r\n"));
            // The head is built before the form, so head placeholders consume their content
            // templates first.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.__BuildControlHead1();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body class=\"se-app se-font-technical\">\r\n    "));
            // The form holds all body content; the body tag itself is plain literal text, not a
            // server control.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControlform1();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        /// <summary>
        /// Page-framework entry point that builds the whole control tree for this instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the tree is built. The placeholder builders
            // read ContentTemplates during this call, so templates must already be attached to the
            // master when it runs.
            base.FrameworkInitialize();
            // Passing this makes the master page the root that receives the doctype literal, head
            // and form as its direct children.
            this.__BuildControlTree(this);
        }
    }
}
