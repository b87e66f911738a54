#pragma warning disable 1591

namespace ASP {
    #line 1 ".\Settings\Networks_Energy.aspx"
    using System;
    
    #line default
    #line hidden
    
    #line 1 ".\Settings\Networks_Energy.aspx"
    
    #line default
    #line hidden

    #line 1 ".\Settings\Networks_Energy.aspx"
    
    #line default
    #line hidden

    #line 1 ".\Settings\Networks_Energy.aspx"
    
    #line default
    #line hidden
    
    #line 1 ".\Settings\Networks_Energy.aspx"
    
    #line default
    #line hidden
    
    #line 1 ".\Settings\Networks_Energy.aspx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 1 ".\Settings\Networks_Energy.aspx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 1 ".\Settings\Networks_Energy.aspx"
    using System.Web.UI;
    
    #line default
    #line hidden

    #line 1 ".\Settings\Networks_Energy.aspx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 1 ".\Settings\Networks_Energy.aspx"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden

    #line 1 ".\Settings\Networks_Energy.aspx"
    
    #line default
    #line hidden

    #line 10 ".\Settings\Networks_Energy.aspx"
    
    #line default
    #line hidden

    #line 11 ".\Settings\Networks_Energy.aspx"
    using Dalvato.Go.BL2.Interface;
    
    #line default
    #line hidden
    
    #line 12 ".\Settings\Networks_Energy.aspx"
    using Dalvato.Go.BL2.Interface.Implementation;
    
    #line default
    #line hidden
    
    #line 13 ".\Settings\Networks_Energy.aspx"
    using Dalvato.Go.Presentation.Web.Common;
    
    #line default
    #line hidden
    
    #line 14 ".\Settings\Networks_Energy.aspx"
    using Dalvato.Go.Presentation.Web.UC;
    
    #line default
    #line hidden
    
    #line 15 ".\Settings\Networks_Energy.aspx"
    using Dalvato.Go.Presentation.Web.Settings;

    
    #line 9 ".\Settings\Networks_Energy.aspx"
    // The page handler class. It implements IRequiresSessionState, so session state is loaded for
    // its requests, and IHttpHandler, whose ProcessRequest is the entry point.
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    
    #line default
    #line hidden
    public class settings_networks_energy_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Energy, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the dependency list has been built. It is static, so only the first instance
        /// constructed in the application domain fills __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the dependency paths. It is shared by every instance and read
        /// in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the page's virtual path on every construction, then builds the dependency list only
        /// while __initialized is false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_networks_energy_aspx() {
            string[] dependencies;
            // The virtual path is set on each instance because it is an instance property, even
            // when the static setup below is skipped.
            base.AppRelativeVirtualPath = "~/Settings/Networks_Energy.aspx";
            if ((ASP.settings_networks_energy_aspx.@__initialized == false)) {
                // The array size must match the indices filled below: ten entries, 0 through 9.
                // Adding a user control or master to the markup means growing both together.
                dependencies = new string[10];
                dependencies[0] = "~/Settings/Networks_Energy.aspx";
                dependencies[1] = "~/UC/MngLevSub.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/SubtabMenuNetworks.ascx";
                dependencies[4] = "~/UC/GeneralMessage.ascx";
                dependencies[5] = "~/UC/PageTitle.ascx";
                dependencies[6] = "~/WorkingArea.master";
                dependencies[7] = "~/UC/WebApiStats.ascx";
                dependencies[8] = "~/UC/SubtabItem.ascx";
                dependencies[9] = "~/UC/MenuGeneral.ascx";
                // GetWrappedFileDependencies converts the path array into the form that
                // AddWrappedFileDependencies later accepts.
                ASP.settings_networks_energy_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is raised after the dependencies are stored, so later instances read a
                // filled __fileDependencies.
                ASP.settings_networks_energy_aspx.@__initialized = true;
            }
        }

        #line 1 ".\Settings\Networks_Energy.aspx"
        /// <summary>
        /// Strongly typed view of the request's profile. The cast throws InvalidCastException if
        /// Context.Profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line default
        #line hidden
        
        #line 1 ".\Settings\Networks_Energy.aspx"
        /// <summary>
        /// Strongly typed view of the running HttpApplication. The cast expects it to be the
        /// global_asax class.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line default
        #line hidden

        #line 22 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Creates the Literal placed between the script tags in the ScriptArea template. Whatever Text
    /// the page later gives jsDateTimePickerDictionaries is rendered at that spot.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControljsDateTimePickerDictionaries() {
            System.Web.UI.WebControls.Literal @__ctrl;
            // When the application has registered a WebObjectActivator, the control is resolved
            // through it, so dependency injection can supply it. Otherwise the plain constructor
            // is used below.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            
            #line 22 ".\Settings\Networks_Energy.aspx"
            // Storing the instance in the page field is what lets the code-behind reach the
            // control. The field stays null until the ScriptArea template is instantiated.
            this.jsDateTimePickerDictionaries = @__ctrl;
            
            #line default
            #line hidden
            
            #line 22 ".\Settings\Networks_Energy.aspx"
            // Binds the literal to this page as its template control, so template-relative
            // behaviour resolves against the page.
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            // The ID is assigned last. With the page's ClientIDMode set to Static, this is also
            // the id rendered to the client.
            @__ctrl.ID = "jsDateTimePickerDictionaries";
            
            #line default
            #line hidden
            
            #line 22 ".\Settings\Networks_Energy.aspx"
            return @__ctrl;
        }
        
        #line default
        #line hidden

        #line 25 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Same pattern as the dictionaries literal, for the jsTimeSpanPicker literal, which sits just
    /// before the stylesheet links in the ScriptArea template.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControljsTimeSpanPicker() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            
            #line 25 ".\Settings\Networks_Energy.aspx"
            this.jsTimeSpanPicker = @__ctrl;
            
            #line default
            #line hidden
            
            #line 25 ".\Settings\Networks_Energy.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            @__ctrl.ID = "jsTimeSpanPicker";
            
            #line default
            #line hidden
            
            #line 25 ".\Settings\Networks_Energy.aspx"
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Fills the ScriptArea placeholder when the master page instantiates that template; __ctrl
        /// is the container it supplies. Children are appended in markup order: two script
        /// includes, the dictionaries literal, a line break, the time-span literal, then two
        /// stylesheet links. Changing the order of the AddParsedSubObject calls changes the
        /// rendered order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            // A single local is reused for both literals, because each one is appended before the
            // next is built.
            System.Web.UI.WebControls.Literal @__ctrl1;
            #line 20 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/date" +
                        "picker.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" " +
                        "src=\"/script/js/jxlib.js\"></script>\r\n    "));
            
            #line 22 ".\Settings\Networks_Energy.aspx"
            // The literal is created, stored in its page field and only then added to the
            // container, so the field is already set when the control joins the tree.
            @__ctrl1 = this.@__BuildControljsDateTimePickerDictionaries();
            
            #line default
            #line hidden
            
            #line 22 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 22 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 25 ".\Settings\Networks_Energy.aspx"
            // Second literal. It is followed directly by the link tags, with no line break between
            // them.
            @__ctrl1 = this.@__BuildControljsTimeSpanPicker();
            
            #line default
            #line hidden
            
            #line 25 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 25 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl(" <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/datepicker_vista.css" +
                        "\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/jxt/jxtheme.css" +
                        "\" />\r\n"));
        }

        #line 27 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Creates the label of the registration interval row inside the horizontalToolbar div.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelRegistrationInterval() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            #line 27 ".\Settings\Networks_Energy.aspx"
            this.labelRegistrationInterval = @__ctrl;
            
            #line default
            #line hidden
            
            #line 27 ".\Settings\Networks_Energy.aspx"
            // Applies the page theme's skin to the label before its ID is set.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            // The ID is what FindControl and the static client id rely on, so renaming it here
            // breaks lookups that use the old name.
            @__ctrl.ID = "labelRegistrationInterval";
            
            #line default
            #line hidden
            
            #line 27 ".\Settings\Networks_Energy.aspx"
            return @__ctrl;
        }
        
        #line default
        #line hidden

        #line 30 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Creates the registration interval text box. It follows the label's steps: resolve or
    /// construct, store in the field, apply the skin, set the ID.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControltextBoxRegistrationInterval() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            
            #line 30 ".\Settings\Networks_Energy.aspx"
            this.textBoxRegistrationInterval = @__ctrl;
            
            #line default
            #line hidden
            
            #line 30 ".\Settings\Networks_Energy.aspx"
            // Text boxes are skinnable too, so the theme applies here as it does for the label.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            @__ctrl.ID = "textBoxRegistrationInterval";
            
            #line default
            #line hidden
            
            #line 30 ".\Settings\Networks_Energy.aspx"
            return @__ctrl;
        }
        
        #line default
        #line hidden

        #line 33 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Builds the horizontalToolbar div and nests the label and text box inside an inner div of
    /// class wkaHorizontalControlBar.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlhorizontalToolbar() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // Unlike the other controls, the div is always constructed directly with the tag name
            // "div" and never goes through WebObjectActivator.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            this.horizontalToolbar = @__ctrl;
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            // The div is bound to the page as its template control, the same way the literals are.
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            @__ctrl.ID = "horizontalToolbar";
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "horizontalToolbar");
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <div class=\"wkaHorizontalControlBar\">\r\n            "));
            
            #line 27 ".\Settings\Networks_Energy.aspx"
            // The label is built in the middle of filling the div, so it becomes a child of the
            // div rather than of the content container.
            System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllabelRegistrationInterval();
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            
            #line default
            #line hidden
            
            #line 30 ".\Settings\Networks_Energy.aspx"
            // The text box follows the label with a line break between them, giving the order
            // label, whitespace, text box inside the inner div.
            System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControltextBoxRegistrationInterval();
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </div>\r\n    "));
            // The returned div already holds its full subtree. The caller only has to append it.
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 37 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Creates the GeneralMessage1 user control below the toolbar div.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            ASP.uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_generalmessage_ascx();
            }
            
            #line 37 ".\Settings\Networks_Energy.aspx"
            this.GeneralMessage1 = @__ctrl;
            
            #line default
            #line hidden
            
            #line 37 ".\Settings\Networks_Energy.aspx"
            // InitializeAsUserControl ties the user control to this page, so its own content and
            // events are set up before the control is used.
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            @__ctrl.ID = "GeneralMessage1";
            
            #line default
            #line hidden
            
            #line 37 ".\Settings\Networks_Energy.aspx"
            // The message is fixed to the Warning type at build time. Code-behind can still change
            // Type later.
            @__ctrl.Type = Dalvato.Go.Presentation.Web.UC.GeneralMessageType.Warning;
            
            #line default
            #line hidden
            
            #line 37 ".\Settings\Networks_Energy.aspx"
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Fills the ContentArea placeholder: first the toolbar div with the registration interval
        /// fields, then the warning message, each followed by a line break.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            ASP.uc_generalmessage_ascx @__ctrl2;
            #line 31 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            // The div is returned with its label and text box already inside, so a single append
            // adds the whole block.
            @__ctrl1 = this.@__BuildControlhorizontalToolbar();
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 37 ".\Settings\Networks_Energy.aspx"
            // The message is appended after the toolbar, so it renders below the registration
            // interval fields.
            @__ctrl2 = this.@__BuildControlGeneralMessage1();
            
            #line default
            #line hidden
            
            #line 37 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            
            #line default
            #line hidden
            
            #line 37 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        #line 41 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Creates the ToolBar1 user control for the ToolbarArea placeholder.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            ASP.uc_toolbar_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_toolbar_ascx();
            }
            
            #line 41 ".\Settings\Networks_Energy.aspx"
            this.ToolBar1 = @__ctrl;
            
            #line default
            #line hidden
            
            #line 41 ".\Settings\Networks_Energy.aspx"
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            @__ctrl.ID = "ToolBar1";
            
            #line default
            #line hidden
            
            #line 41 ".\Settings\Networks_Energy.aspx"
            // Turns on the toolbar's grid editing option for this page. The property is set after
            // the ID, while the page is building its controls.
            @__ctrl.GridEditingVisible = true;
            
            #line default
            #line hidden
            
            #line 41 ".\Settings\Networks_Energy.aspx"
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Fills ToolbarArea with the single ToolBar1 control, surrounded by line breaks.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            ASP.uc_toolbar_ascx @__ctrl1;
            #line 39 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line 41 ".\Settings\Networks_Energy.aspx"
            // The toolbar field stays null until the master instantiates this template, so
            // code-behind must not read it earlier.
            @__ctrl1 = this.@__BuildControlToolBar1();
            
            #line default
            #line hidden
            
            #line 41 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 41 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        #line 44 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Creates the SubtabMenuNetworks1 user control. Only the standard steps are applied here; no
    /// properties are set on it.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_subtabmenunetworks_ascx @__BuildControlSubtabMenuNetworks1() {
            ASP.uc_subtabmenunetworks_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_subtabmenunetworks_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_subtabmenunetworks_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_subtabmenunetworks_ascx();
            }
            
            #line 44 ".\Settings\Networks_Energy.aspx"
            this.SubtabMenuNetworks1 = @__ctrl;
            
            #line default
            #line hidden
            
            #line 44 ".\Settings\Networks_Energy.aspx"
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            @__ctrl.ID = "SubtabMenuNetworks1";
            
            #line default
            #line hidden
            
            #line 44 ".\Settings\Networks_Energy.aspx"
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Fills SubtabsArea with the network sub-tab menu.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            ASP.uc_subtabmenunetworks_ascx @__ctrl1;
            #line 42 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line 44 ".\Settings\Networks_Energy.aspx"
            @__ctrl1 = this.@__BuildControlSubtabMenuNetworks1();
            
            #line default
            #line hidden
            
            #line 44 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 44 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        #line 46 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Creates the PageTitle1 user control with no properties set.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            ASP.uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_pagetitle_ascx();
            }
            
            #line 46 ".\Settings\Networks_Energy.aspx"
            this.PageTitle1 = @__ctrl;
            
            #line default
            #line hidden
            
            #line 46 ".\Settings\Networks_Energy.aspx"
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            
            #line 1 ".\Settings\Networks_Energy.aspx"
            @__ctrl.ID = "PageTitle1";
            
            #line default
            #line hidden
            
            #line 46 ".\Settings\Networks_Energy.aspx"
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Fills PageTitleArea with the page title control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            ASP.uc_pagetitle_ascx @__ctrl1;
            #line 47 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line 46 ".\Settings\Networks_Energy.aspx"
            @__ctrl1 = this.@__BuildControlPageTitle1();
            
            #line default
            #line hidden
            
            #line 46 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 46 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        #line 20 ".\Settings\Networks_Energy.aspx"
    /// <summary>
    /// Configures the page itself: it picks the master, sets the ID mode, applies the culture and
    /// registers one template per placeholder. Each CompiledTemplateBuilder only wraps a build
    /// method, and that method runs when the master page instantiates the matching template. The
    /// placeholder names passed to AddContentTemplate must match ContentPlaceHolder IDs in
    /// WorkingArea.master.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.settings_networks_energy_aspx @__ctrl) {
            
            #line 20 ".\Settings\Networks_Energy.aspx"
            // The master page is set while the tree is built, before the page's PreInit-stage
            // processing applies it.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            
            #line default
            #line hidden
            
            #line 20 ".\Settings\Networks_Energy.aspx"
            // Static mode makes each child's rendered id equal its ID instead of a path prefixed
            // by its naming containers. Scripts and CSS can therefore target names such as
            // textBoxRegistrationInterval directly.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            
            #line default
            #line hidden
            
            #line 20 ".\Settings\Networks_Energy.aspx"
            // Culture is applied here, before any content template has run, so controls created
            // later see it.
            this.InitializeCulture();
            
            #line default
            #line hidden
            
            #line 20 ".\Settings\Networks_Energy.aspx"
            // The ScriptArea template is added first. Registration order only decides the order of
            // entries; placement on the page comes from the master.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScript1)));
            
            #line default
            #line hidden
            
            #line 31 ".\Settings\Networks_Energy.aspx"
            // ContentArea holds the page's editable fields and the warning message.
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            
            #line default
            #line hidden
            
            #line 39 ".\Settings\Networks_Energy.aspx"
            // ToolbarArea holds ToolBar1.
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            
            #line default
            #line hidden
            
            #line 42 ".\Settings\Networks_Energy.aspx"
            // SubtabsArea holds the network sub-tab menu.
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            
            #line default
            #line hidden
            
            #line 47 ".\Settings\Networks_Energy.aspx"
            // PageTitleArea holds the title control.
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            
            #line default
            #line hidden
            
            #line 20 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 27 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 30 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 33 ".\Settings\Networks_Energy.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Runs the setup in the order described in the overview. The tree has to exist before the
        /// dependencies and validation steps act on the request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, so the page is ready before child controls and templates are
            // attached to it.
            base.FrameworkInitialize();
            // The page passes itself as the root, and the configuration above is applied to this
            // instance.
            this.@__BuildControlTree(this);
            // Registers the shared file dependencies with this request's response. It reads the
            // static field filled in the constructor.
            this.AddWrappedFileDependencies(ASP.settings_networks_energy_aspx.@__fileDependencies);
            // Turns on request validation. Form, query string and cookie values are checked when
            // they are read, and HttpRequestValidationException is thrown for content that looks
            // dangerous.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed hash that identifies this page type to the framework. View state tied to
        /// the page type is checked against it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // The value is a constant; changing it makes view state saved under the old value fail
            // to match.
            return 1721169147;
        }

        /// <summary>
        /// The handler entry point for each request. It defers entirely to the base Page pipeline,
        /// which in turn calls FrameworkInitialize.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
