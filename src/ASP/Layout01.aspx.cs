/*
 * Builds the server control tree for the page at ~/Tools/Layout01.aspx, which renders inside the
 * master page ~/WorkingArea.master through five named content templates. FrameworkInitialize
 * drives the process: it calls __BuildControlTree, which sets the master page, runs culture
 * initialization and registers one template-building method per placeholder name. The master then
 * invokes those methods to fill its placeholders. Each __BuildControl helper creates one control,
 * stores it in the matching page field and returns it, so a template method can append it between
 * literal HTML fragments in render order. A static dependency list, filled by the first instance,
 * is shared by all later instances.
 */
namespace ASP {
    
    
    /// <summary>
    ///tools_layout01_aspx 的 ASP.NET 類別。
    ///</summary>
    public class tools_layout01_aspx : global::Dalvato.Go.Presentation.Web.Tools.Layout01, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance in the AppDomain; once true, later constructors
        /// skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the eight virtual paths gathered in the constructor; FrameworkInitialize
        /// attaches it to each instance through AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's app-relative path, then fills the shared dependency list on the first
        /// construction only.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public tools_layout01_aspx() {
            ((global::Dalvato.Go.Presentation.Web.Tools.Layout01)(this)).AppRelativeVirtualPath = "~/Tools/Layout01.aspx";
            // The check and the later assignment are separate steps, so two instances built at the
            // same moment can both enter this block; each builds the same list, so the result is
            // the same.
            if ((global::ASP.tools_layout01_aspx.@__initialized == false)) {
                string[] dependencies;
                // The array size must equal the number of paths assigned below; adding a ninth
                // path without growing it throws IndexOutOfRangeException.
                dependencies = new string[8];
                dependencies[0] = "~/Tools/Layout01.aspx";
                dependencies[1] = "~/UC/MenuGeneral.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/UC/WebApiStats.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/GeneralMessage.ascx";
                dependencies[7] = "~/UC/ToolBar.ascx";
                // Converts the path array into the wrapped form once, so each request reuses it
                // instead of rebuilding it.
                global::ASP.tools_layout01_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the dependencies are stored, so no instance sees the flag true
                // while the field is still null.
                global::ASP.tools_layout01_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the request's profile; the cast throws InvalidCastException if
        /// Context.Profile is set but is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the running application object as global_asax; the cast fails the same way
        /// if the application instance is of another type.
        /// </summary>
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the toolbar user control for the ToolbarArea template, exposes it through the
        /// toolBar field and turns on its layout list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_toolbar_ascx @__BuildControltoolBar() {
    global::uc_toolbar_ascx @__ctrl;
    // When a WebObjectActivator is registered, the control comes from that service so dependencies
    // can be injected; otherwise it is constructed directly. The activator must return an
    // instance, because the steps below call into it right away.
    if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
        @__ctrl = (global::uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_toolbar_ascx)));
    }
    else {
        @__ctrl = new global::uc_toolbar_ascx();
    }
    
    #line 210 "Layout01.aspx"
// The field is set before initialization, so page code can reach the control as soon as the
// template has been built.
this.toolBar = @__ctrl;

#line default
#line hidden
        ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
        ((global::System.Web.UI.Control)(@__ctrl)).ID = "toolBar";
    
    #line 210 "Layout01.aspx"
// Assigned after InitializeAsUserControl, which builds the control's own child tree, so the
// property is applied to a fully initialized control.
@__ctrl.LayoutListVisible = true;

#line default
#line hidden
    return @__ctrl;
}
        
        /// <summary>
        /// Creates the general-message user control for ContentArea. Its ExtraCssClass value
        /// "actionstop" is passed as a string attribute through IAttributeAccessor, not assigned
        /// through a property.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generalmessage_ascx @__BuildControlGeneralMessage() {
    global::uc_generalmessage_ascx @__ctrl;
    if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
        @__ctrl = (global::uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generalmessage_ascx)));
    }
    else {
        @__ctrl = new global::uc_generalmessage_ascx();
    }
    
    #line 212 "Layout01.aspx"
this.GeneralMessage = @__ctrl;

#line default
#line hidden
        ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
        ((global::System.Web.UI.Control)(@__ctrl)).ID = "GeneralMessage";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionstop");
    return @__ctrl;
}
        
        /// <summary>
        /// Creates the h5 heading above the layout list. It is built with new rather than through
        /// the activator, because HtmlGenericControl needs the tag name in its constructor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlLayoutListTitle() {
    global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
    @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
    
    #line 217 "Layout01.aspx"
this.LayoutListTitle = @__ctrl;

#line default
#line hidden
    // Ties the control to this page as its template owner, so relative paths and resources resolve
    // against the page.
    @__ctrl.TemplateControl = this;
    
        @__ctrl.ID = "LayoutListTitle";
    return @__ctrl;
}
        
        /// <summary>
        /// Creates the empty Literal that sits inside the list blockquote; whatever text is set on
        /// layoutList at run time is written there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllayoutList() {
    global::System.Web.UI.WebControls.Literal @__ctrl;
    if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
        @__ctrl = (global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal)));
    }
    else {
        @__ctrl = new global::System.Web.UI.WebControls.Literal();
    }
    
    #line 219 "Layout01.aspx"
this.layoutList = @__ctrl;

#line default
#line hidden
    @__ctrl.TemplateControl = this;
    
        @__ctrl.ID = "layoutList";
    return @__ctrl;
}
        
        /// <summary>
        /// Creates the hidden field named layoutCurrentlySelected, placed after the list table in
        /// ContentArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField @__BuildControllayoutCurrentlySelected() {
    global::System.Web.UI.WebControls.HiddenField @__ctrl;
    if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
        @__ctrl = (global::System.Web.UI.WebControls.HiddenField)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.HiddenField)));
    }
    else {
        @__ctrl = new global::System.Web.UI.WebControls.HiddenField();
    }
    
    #line 224 "Layout01.aspx"
this.layoutCurrentlySelected = @__ctrl;

#line default
#line hidden
    @__ctrl.TemplateControl = this;
    
        @__ctrl.ID = "layoutCurrentlySelected";
    return @__ctrl;
}
        
        /// <summary>
        /// Creates the hidden field named deviceCurrentlySelected, placed right after the layout
        /// hidden field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField @__BuildControldeviceCurrentlySelected() {
    global::System.Web.UI.WebControls.HiddenField @__ctrl;
    if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
        @__ctrl = (global::System.Web.UI.WebControls.HiddenField)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.HiddenField)));
    }
    else {
        @__ctrl = new global::System.Web.UI.WebControls.HiddenField();
    }
    
    #line 225 "Layout01.aspx"
this.deviceCurrentlySelected = @__ctrl;

#line default
#line hidden
    @__ctrl.TemplateControl = this;
    
        @__ctrl.ID = "deviceCurrentlySelected";
    return @__ctrl;
}
        
        /// <summary>
        /// Creates the page-title user control shown in the PageTitleArea placeholder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_pagetitle_ascx @__BuildControlPageTitle1() {
    global::uc_pagetitle_ascx @__ctrl;
    if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
        @__ctrl = (global::uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_pagetitle_ascx)));
    }
    else {
        @__ctrl = new global::uc_pagetitle_ascx();
    }
    
    #line 234 "Layout01.aspx"
this.PageTitle1 = @__ctrl;

#line default
#line hidden
        ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
        ((global::System.Web.UI.Control)(@__ctrl)).ID = "PageTitle1";
    return @__ctrl;
}
        
        /// <summary>
        /// Page entry point for building controls; it runs before the page life-cycle events.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built first, so the master page file and content templates are in place
            // before any later page event needs them.
            this.__BuildControlTree(this);
            // Attaches the shared file dependencies built in the constructor.
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation, so form, query-string and cookie values are checked
            // when they are first read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant that the framework uses as this page type's hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 866635948;
        }
        
        /// <summary>
        /// Forwards straight to the base handler; together with IHttpHandler it lets the runtime
        /// treat this class as the request handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Fills ScriptArea with client script. On DOM ready, moving the mouse over any element
        /// with class layoutDeviceScope copies its associated attribute into the element with id
        /// layoutCurrentlySelected. deviceSelected(layout, coordinates) then navigates to
        /// /Tools/Layout02.aspx, passing the two arguments as layoutId and device in the query
        /// string.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContentScript(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));



    
            // The script finds the hidden field by the plain id layoutCurrentlySelected, so
            // renaming the HiddenField's ID changes which element it finds.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"javascript\" type=\"text/javascript\">\r\n        window.addEv" +
                    "ent(\'domready\', function() {\r\n            var sensible = $$(\'.layoutDeviceSco" +
                    "pe\');\r\n            var currentLayout = $(\'layoutCurrentlySelected\');\r\n\r\n            " +
                    "// Flag management necessary under FireFox.\r\n            var selectOpened = fals" +
                    "e;\r\n\r\n            sensible.addEvents({\r\n                click: function(e) {\r\n       " +
                    "             selectOpened = !selectOpened;\r\n                    e.stopPropagati" +
                    "on();\r\n                }\r\n            });\r\n\r\n            $$(\'body\')[0].addEvents" +
                    "({\r\n                click: function() {\r\n                    selectOpened = false;\r" +
                    "\n                }\r\n            });\r\n\r\n            sensible.each(function(s) {\r\n   " +
                    "             s.addEvents({\r\n                    mouseenter: function() {\r\n            " +
                    "            var layoutName = this.get(\'associated\');\r\n                        c" +
                    "urrentLayout.set(\'value\', layoutName);\r\n                    },\r\n                    m" +
                    "ouseleave: function() {\r\n                    }\r\n                });\r\n            })" +
                    ";\r\n        });\r\n\r\n        function deviceSelected(layout, coordinates) {\r\n            v" +
                    "ar x = \'/Tools/Layout02.aspx?layoutId=\' + layout + \'&device=\' + coordinates;\r\n        " +
                    "    window.location.href = x;\r\n            // window.top.frmOperational.window" +
                    ".location.href = x; // #2022_GET_RID_OF_FRAMES\r\n        }\r\n    </script>\r\n"));
        }

        /// <summary>
        /// Fills ToolbarArea with the toolbar control, surrounded by whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));


    
            #line 210 "Layout01.aspx"
            // The control is built and stored in toolBar before it is added, so it exists even if
            // adding it fails.
            global::uc_toolbar_ascx @__ctrl1 = this.@__BuildControltoolBar();
            
            #line default
            #line hidden
            

#line default
#line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            
          @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));



    
        }

        /// <summary>
        /// Fills ContentArea. The order of the AddParsedSubObject calls is the render order:
        /// message, opening frame markup, list title, list literal, closing table markup, then the
        /// two hidden fields.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));


    
            #line 212 "Layout01.aspx"
            global::uc_generalmessage_ascx @__ctrl1 = this.@__BuildControlGeneralMessage();
            
            #line default
            #line hidden
            

#line default
#line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            // Opens the boxLayoutListFrame div, the wkaDataEntry table and the boxLayoutList
            // blockquote; these are closed by the literal added after the list, so changing one
            // fragment means changing its partner too.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxLayoutListFrame\">\r\n        <table " +
                    "class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td class=\"wdeRecordList" +
                    "\">\r\n                    <blockquote id=\"boxLayoutList\" class=\"list\">\r\n            " +
                    "            "));


    
            #line 217 "Layout01.aspx"
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControlLayoutListTitle();
            
            #line default
            #line hidden
            

#line default
#line hidden
            // The h5 title is appended inside the open blockquote, ahead of the list content.
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));


    
            #line 219 "Layout01.aspx"
            global::System.Web.UI.WebControls.Literal @__ctrl3 = this.@__BuildControllayoutList();
            
            #line default
            #line hidden
            

#line default
#line hidden
            @__parser.AddParsedSubObject(@__ctrl3);
            // Closes the blockquote, cell, row and table, but leaves the frame div open so the
            // hidden fields render inside it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r" +
                    "\n        </table>\r\n        "));


    
            #line 224 "Layout01.aspx"
            // Both hidden fields sit inside boxLayoutListFrame; the closing div is added only
            // after the second one.
            global::System.Web.UI.WebControls.HiddenField @__ctrl4 = this.@__BuildControllayoutCurrentlySelected();
            
            #line default
            #line hidden
            

#line default
#line hidden
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));


    
            #line 225 "Layout01.aspx"
            global::System.Web.UI.WebControls.HiddenField @__ctrl5 = this.@__BuildControldeviceCurrentlySelected();
            
            #line default
            #line hidden
            

#line default
#line hidden
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n"));



    
        }
        
        /// <summary>
        /// Fills PageTitleArea with the page-title control between whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent5(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));


    
            #line 234 "Layout01.aspx"
            global::uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            
            #line default
            #line hidden
            

#line default
#line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));



    
        }
        
        /// <summary>
        /// Wires the page to its master: sets the master file, runs culture setup, then registers
        /// one compiled template per placeholder name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(tools_layout01_aspx @__ctrl) {

                // Set during FrameworkInitialize, before PreInit ends, which is the only time the
                // framework accepts a master page change.
                @__ctrl.MasterPageFile = "~/WorkingArea.master";
    
            // Runs culture initialization before any template builds a control, so
            // culture-dependent output uses the request culture.
            this.InitializeCulture();
    
        // Each name passed to AddContentTemplate must match a ContentPlaceHolder ID in
        // ~/WorkingArea.master; a name with no match makes the page fail when the master is
        // applied.
        this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContentCSS)));

        // The template is stored as a delegate and not run here; the master calls
        // __BuildControlContentScript when it builds the ScriptArea placeholder.
        this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContentScript)));
        ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

        // The toolbar is built only when the master instantiates ToolbarArea, so the toolBar field
        // stays null until then.
        this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
        ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

        // The same deferred rule applies to GeneralMessage, LayoutListTitle, layoutList and both
        // hidden fields, which all come from this template.
        this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
        ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

        // PageTitle1 is assigned only when PageTitleArea is built.
        this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
        ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
    }

        /// <summary>
        /// Fills CssArea with screen styles for the layout list and device selection.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContentCSS(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The rules for td.layoutDeviceScope select and #layoutDeviceSelection target elements
            // that none of this page's static markup contains, so they must come from controls or
            // content filled in elsewhere. The link color overrides the default for anchors inside
            // the record-list table.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style media=\"screen\" type=\"text/css\">\r\n        th.wide {\r\n            width:" +
                    " 100%;\r\n        }\r\n\r\n        td.layoutDeviceScope select {\r\n            width: 10" +
                    "0%;\r\n            max-width: 400px;\r\n        }\r\n\r\n        #layoutDeviceSelection {" +
                    "\r\n            visibility: hidden;\r\n            display: none;\r\n            float: le" +
                    "ft;\r\n            z-index: 10000;\r\n        }\r\n\r\n        .disabled {\r\n            font-s" +
                    "tyle: italic;\r\n            color: Gray;\r\n        }\r\n\r\n        /* avoid defau" +
                    "lt red text color*/\r\n        table.wkaDataEntry td.wdeRecordList blockquote tabl" +
                    "e tbody td a {\r\n            color:#01124A;\r\n        }\r\n\r\n        table.wkaD" +
                    "ataOverview {\r\n            width: 100%;\r\n        }\r\n        \r\n        th.expanded {" +
                    "\r\n            width: 100%\r\n        }\r\n    </style>\r\n"));
        }
    }
}
