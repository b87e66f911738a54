/*
 * Builds a page that shows a progress image and a message label inside a popup frame. The first
 * constructor call builds the list of markup files the page depends on and keeps it in a static
 * field. On each request, FrameworkInitialize first builds the control tree, then attaches those
 * dependencies, then turns on request input validation. The tree registers three content templates
 * by placeholder name: "ToolbarArea" holds only a style block, "ContentArea" holds the progress
 * markup around LabelMessage, and "PageTitleArea" holds a PageTitle user control. The master page
 * fills the matching placeholders from these templates later in the lifecycle.
 */
namespace ASP {
    using Dalvato.Go.Shared.Common;
    using Dalvato.Go.Shared.Constants;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Dalvato.Go.Presentation.Web;
    using Dalvato.Go.Presentation.Web.Lab;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Shared.Cda;
    using Dalvato.Go.Presentation.Web.Fw;
    using Dalvato.Go.Presentation.Web.Model.Table;
    using Dalvato.Go.Presentation.Web.Model.DB.Fm;
    using Dalvato.Go.Presentation.Web.Model.DB.Fw;
    
    
    #line 1 "..\..\UC\PopupGenericFrameWait.aspx"
    public class uc_popupgenericframewait_aspx : global::Dalvato.Go.Presentation.Web.UC.PopupGenericFrameWait, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time dependency setup in the constructor, so later instances reuse
        /// __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list. It is built once and attached to every instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_popupgenericframewait_aspx() {
            this.AppRelativeVirtualPath = "~/UC/PopupGenericFrameWait.aspx";
            // Only the first construction, while __initialized is still false, builds the
            // dependency list.
            if ((global::ASP.uc_popupgenericframewait_aspx.@__initialized == false)) {
                string[] dependencies;
                #line 1 "..\..\UC\PopupGenericFrameWait.aspx"
                // There are eleven paths, and the page's own file is one of them. A change to any
                // listed file marks the page as out of date.
                dependencies = new string [] {
                        "~/UC/GenericText.ascx",
                        "~/UC/GeneralMessage.ascx",
                        "~/UC/GenericContainer.ascx",
                        "~/UC/GenericSelect.ascx",
                        "~/UC/NetworkGridControl.ascx",
                        "~/UC/GenericCheckBox.ascx",
                        "~/UC/GenericGrid.ascx",
                        "~/UC/PopupGenericFrameWait.aspx",
                        "~/UC/PageTitle.ascx",
                        "~/UC/GenericTextArea.ascx",
                        "~/UC/GenericTextBox.ascx"};
                #line default
                // Converts the string array into the wrapped form that AddWrappedFileDependencies
                // accepts in FrameworkInitialize.
                global::ASP.uc_popupgenericframewait_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.uc_popupgenericframewait_aspx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // This throws InvalidCastException if the profile provider does not yield a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast requires the running application to be ASP.global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the "ToolbarArea" template. It adds no controls, only a style block. The styles
        /// stop scrolling on html#frmWkaHtml, pin the toolbar at 50px high and hide #WkaToolbarArea
        /// and #WkaUpdatedArea through visibility:hidden.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            
            #line 1 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n     <style type=\"text/css\">\r\n\r\n         html#frmWkaHtml {\r\n             overflow:hidden; /* no scroll!! the televisgo default is overflow y */\r\n             background-color:#e6e6e6;\r\n         }\r\n\r\n        #workingArea {\r\n            margin : 0;\r\n            overflow: hidden;\r\n        }\r\n\r\n         #workingArea .wkaWrapperArea.showToolbar .wkaToolbarArea {\r\n             position: fixed;\r\n             z-index:100;\r\n             width: 100%;\r\n             height: 50px;\r\n             padding: 0px;\r\n             margin: 0px;\r\n         }\r\n\r\n         #workingArea .wkaWrapperArea.showToolbar .wkaContentArea {\r\n             padding-top: 40px;\r\n         }\r\n\r\n         #WkaToolbarArea {\r\n             visibility:hidden;\r\n         }\r\n\r\n         #WkaUpdatedArea {\r\n             visibility:hidden;\r\n         }\r\n\r\n         #HeaderLabelWaitMessage\r\n         {\r\n             display: block;\r\n             padding-top: 20px;\r\n         }\r\n\r\n     </style>\r\n\r\n"));
        }
        
        /// <summary>
        /// Creates LabelMessage, the label that carries the wait text. Its Text is not set here, so
        /// it renders empty unless something assigns it later.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelMessage() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            // Assigned to the inherited field before configuration, so code-behind sees the same
            // instance the template adds.
            this.LabelMessage = @__ctrl;
            #line 52 "..\..\UC\PopupGenericFrameWait.aspx"
            // TemplateControl points the label at this page, because it is built inside a template
            // rather than directly under the page.
            @__ctrl.TemplateControl = ((System.Web.UI.TemplateControl)(this));
            
            #line default
            #line 52 "..\..\UC\PopupGenericFrameWait.aspx"
            // The skin is applied before the ID from markup, so values set from markup win over
            // the stylesheet theme.
            @__ctrl.ApplyStyleSheetSkin(this);
            #line 52 "..\..\UC\PopupGenericFrameWait.aspx"
            @__ctrl.ID = "LabelMessage";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the "ContentArea" template. The markup is split into two literals, with the label
        /// between them. The first ends with an opening h4 tag and the second begins with the
        /// closing tag, so the label's output sits inside the heading with id
        /// HeaderLabelWaitMessage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(global::System.Web.UI.Control @__ctrl) {
            #line 1 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n    <div style=\"text-align:center; padding:30px;\">\r\n        <img src=\"../media/img/Common/Ajax/Progress1.gif\" />\r\n        <h4 id=\"HeaderLabelWaitMessage\">"));
            // The label must be added between the two literals; adding it elsewhere moves the
            // message outside the h4.
            global::System.Web.UI.WebControls.Label LabelMessage1 = this.@__BuildControlLabelMessage();
            #line 1 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(LabelMessage1);
            
            #line default
            #line 52 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("</h4>\r\n    </div>\r\n\r\n    <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->\r\n    <div id=\"pnlWrapperGenericPopup\" style=\"padding:0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n\r\n"));
            
            #line default
        }
        
        /// <summary>
        /// Creates the PageTitle1 user control for the title template and stores it in the
        /// inherited PageTitle1 field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            // The control is created with new instead of being loaded from a file. This call
            // attaches it to the page and initializes it as a user control, so its litHtml child
            // gets built.
            @__ctrl.InitializeAsUserControl(this.Page);
            #line 69 "..\..\UC\PopupGenericFrameWait.aspx"
            @__ctrl.ID = "PageTitle1";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the "PageTitleArea" template: PageTitle1 with a whitespace literal on each side.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(global::System.Web.UI.Control @__ctrl) {
            #line 69 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_pagetitle_ascx PageTitle11 = this.@__BuildControlPageTitle1();
            #line 1 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(PageTitle11);
            
            #line default
            #line 72 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            
            #line default
        }
        
        /// <summary>
        /// Builds the page's control tree. It registers the three content templates and adds only
        /// whitespace literals as direct children.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_popupgenericframewait_aspx @__ctrl) {
            // Runs first, so culture settings are in place before any template or control is
            // created.
            this.InitializeCulture();
            // Only delegates are registered here; the builders run when the master page
            // instantiates each template. The names must match ContentPlaceHolder IDs in the
            // master page, or content mapping fails at run time.
            this.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("ContentArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            #line 1 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line 49 "..\..\UC\PopupGenericFrameWait.aspx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n"));
            
            #line default
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the tree is built, and only then are dependencies
            // attached and validation enabled.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Every instance attaches the same shared dependency object built by the first
            // constructor call.
            this.AddWrappedFileDependencies(global::ASP.uc_popupgenericframewait_aspx.@__fileDependencies);
            // Turns on request validation, so later reads of form fields, query string or cookies
            // containing potentially dangerous input throw HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed value that the framework reads as this page type's hash, for example when it
            // checks view state.
            return 311116985;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Delegates to the base handler; the override only makes this class the IHttpHandler
            // entry point for the request.
            base.ProcessRequest(context);
        }
    }
}
