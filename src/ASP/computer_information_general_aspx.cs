/*
 * Builds and serves a page with a plant name field and separate year, month, day, hour and minute
 * text boxes, laid out inside the WorkingArea master page. The constructor records, once per page
 * type, the eleven files the page depends on. FrameworkInitialize then calls __BuildControlTree,
 * which sets the master page and static client IDs and registers five content templates; each
 * template method creates its controls and lays them out for one placeholder of the master. Each
 * small __BuildControl method creates one control, stores it in a member inherited from
 * Information_General, sets its ID and markup attributes, and returns it to the template method,
 * which appends it between literal HTML fragments in render order. A browser script in the main
 * content copies the local date and time into the five text boxes, found by their static IDs.
 */
namespace ASP {
    #line 1 "..\..\Computer\Information_General.aspx"
    
    #line default
    #line hidden
    
    #line 17 "..\..\Computer\Information_General.aspx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Computer\Information_General.aspx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Computer\Information_General.aspx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Computer\Information_General.aspx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Computer\Information_General.aspx"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Computer\Information_General.aspx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Computer\Information_General.aspx"
    using Dalvato.Go.Frontend.Web.Security;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Computer\Information_General.aspx"
    using System.Resources;
    
    #line default
    #line hidden
    
    #line 28 "..\..\Computer\Information_General.aspx"
    using Dalvato.Go.Frontend.Web.Resources;
    
    #line default
    #line hidden
    
    #line 33 "..\..\Computer\Information_General.aspx"
    using Dalvato.Go.Presentation.Web;
    
    #line default
    #line hidden
    
    #line 34 "..\..\Computer\Information_General.aspx"
    using Dalvato.Go.Presentation.Web.Shortcuts;
    
    #line default
    #line hidden
    
    #line 35 "..\..\Computer\Information_General.aspx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Computer\Information_General.aspx"
    
    #line default
    #line hidden
    
    #line 30 "..\..\Computer\Information_General.aspx"
    using Telvis = Dalvato.Go.Frontend.Web.ModelBinding.Telvis;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Computer\Information_General.aspx"
    using System.Web.SessionState;
    
    #line default
    #line hidden
    
    #line 23 "..\..\Computer\Information_General.aspx"
    using Dalvato.Go.Backend.Shared.Pod;
    
    #line default
    #line hidden
    using System.Diagnostics;
    using System.Web.Configuration;
    using System.Web.Profile;
    using Dalvato.Go.Presentation.Web.Computer;

    /// <summary>
    /// Serves requests for ~/Computer/Information_General.aspx by adding the markup's control tree
    /// to Information_General. IRequiresSessionState makes ASP.NET load read-write session state
    /// before the page runs, and IHttpHandler lets the runtime call ProcessRequest directly.
    /// </summary>
    public class computer_information_general_aspx : Dalvato.Go.Presentation.Web.Computer.Information_General, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Static flag shared by every instance of this page type in the application domain. It
        /// becomes true once the dependency list has been built, so later constructions skip that
        /// work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the eleven dependency paths. FrameworkInitialize reads it on every
        /// request, and the first constructor call assigns it before any instance reaches
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the per-instance virtual path on every construction. On the first construction
        /// only, it also builds the dependency list: the page itself, its master page and nine user
        /// controls, each given as an app-relative path.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public computer_information_general_aspx() {
            string[] dependencies;
            // Assigned on every construction because it is per-instance state, unlike the two
            // static fields.
            this.AppRelativeVirtualPath = "~/Computer/Information_General.aspx";
            if ((ASP.computer_information_general_aspx.@__initialized == false)) {
                // The array size must match the number of entries assigned below; adding a
                // dependency means growing it, or the extra index throws IndexOutOfRangeException.
                dependencies = new string[11];
                dependencies[0] = "~/UC/SubtabMenuComputerInfo.ascx";
                dependencies[1] = "~/UC/GeneralMessage.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/ToolBar.ascx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[6] = "~/WorkingArea.master";
                dependencies[7] = "~/Computer/Information_General.aspx";
                dependencies[8] = "~/UC/WebApiStats.ascx";
                dependencies[9] = "~/UC/SubtabItem.ascx";
                dependencies[10] = "~/UC/MenuGeneral.ascx";
                // GetWrappedFileDependencies turns the path array into the object form that
                // AddWrappedFileDependencies takes later. The result is kept in a static field so
                // later requests reuse it.
                ASP.computer_information_general_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after __fileDependencies is stored, so a true flag implies the
                // dependency object is already available.
                ASP.computer_information_general_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the current request's profile. The cast throws InvalidCastException if the
        /// configured profile object is not a DefaultProfile. It needs a live Context, so it is
        /// usable only while a request is being processed.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(((global::System.Web.HttpContext)(this.Context)).Profile));
            }
        }
        
        /// <summary>
        /// Typed access to this request's application object, cast to global_asax; like Profile, it
        /// reads through Context and so works only during a request.
        /// </summary>
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(((global::System.Web.HttpContext)(this.Context)).ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the toolbar user control through HttpRuntime.WebObjectActivator when one is
        /// registered, so a service container can supply the instance, and with new otherwise. An
        /// activator must return a real uc_toolbar_ascx, because the result is dereferenced
        /// straight away. The other control builders in this class follow the same pattern.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_toolbar_ascx @__BuildControlToolBar1() {
            global::uc_toolbar_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new global::uc_toolbar_ascx();
            }
            // Stored in the inherited ToolBar1 member before further setup, so code in
            // Information_General works on this exact instance.
            this.ToolBar1 = @__ctrl;
            // Binds the user control to this page before its ID and properties are set.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            
            #line 7 "..\..\Computer\Information_General.aspx"
            // Value comes from the attribute on the toolbar tag; what it changes is decided inside
            // uc_toolbar_ascx.
            @__ctrl.PageEditCommandsVisible=true;
            
            #line default
            #line hidden
            
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Body of the ToolbarArea template. It fills the container the master page passes in with
        /// whitespace, the toolbar and a closing newline.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // AddParsedSubObject appends children exactly as parsed markup would, so the order of
            // the calls below is the order they render in.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::uc_toolbar_ascx @__ctrl1;
            
            #line 6 "..\..\Computer\Information_General.aspx"
            @__ctrl1 = this.@__BuildControlToolBar1();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the modalPopupCSSLink literal with no Text. It renders nothing unless other code
        /// assigns Text before rendering. TemplateControl = this ties it to the page as its
        /// template owner.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.modalPopupCSSLink = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        /// <summary>
        /// Body of the CssArea template: only the modalPopupCSSLink literal between whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlCss1(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.WebControls.Literal @__ctrl1;
            
            #line 9 "..\..\Computer\Information_General.aspx"
            @__ctrl1 = this.@__BuildControlmodalPopupCSSLink();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the message user control that sits at the top of the main content. ExtraCssClass
        /// is passed through IAttributeAccessor.SetAttribute rather than a typed property, so its
        /// effect depends on how uc_generalmessage_ascx handles attributes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            
            #line 12 "..\..\Computer\Information_General.aspx"
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            
            #line default
            #line hidden
            
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds GenericClientServerConnector1 with no attributes from markup; the main form
        /// places it at the start of the record-detail cell, ahead of the detail block.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericclientserverconnector_ascx @__BuildControlGenericClientServerConnector1() {
            global::uc_genericclientserverconnector_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericclientserverconnector_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericclientserverconnector_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericclientserverconnector_ascx();
            }
            this.GenericClientServerConnector1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericClientServerConnector1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal whose Text becomes the content of the detail block's h5 heading; no
        /// Text is set here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlComputerInfoTitle() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.ComputerInfoTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "ComputerInfoTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal used as the label in the plant name row's header cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitPlantName() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litPlantName = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litPlantName";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the plantName text box. ApplyStyleSheetSkin applies any TextBox skin from the
        /// page theme before the ID is set. With no MaxLength, the browser does not limit the
        /// length of the name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlplantName() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.plantName = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "plantName";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitDate() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litDate = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litDate";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the year box. MaxLength 4 becomes the HTML maxlength attribute, which limits
        /// typing in the browser only; the server receives whatever text is posted.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlyear() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.year = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "year";
            @__ctrl.MaxLength = 4;
            @__ctrl.ID = "year";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the month box. It shares the monthorday CSS class with the day box and is limited
        /// to two typed characters, enough for 1 to 12.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlmonth() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.month = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "monthorday";
            @__ctrl.MaxLength = 2;
            @__ctrl.ID = "month";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the day box, limited to two characters in the browser, enough for 1 to 31.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlday() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.day = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "monthorday";
            @__ctrl.MaxLength = 2;
            @__ctrl.ID = "day";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal used as the label of the time row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitTime() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litTime = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litTime";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the hour box. The client script writes getHours(), which ranges from 0 to 23, so
        /// its value always fits the two-character limit.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlhour() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.hour = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "hourorminute";
            @__ctrl.MaxLength = 2;
            @__ctrl.ID = "hour";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the minute box. The client script writes getMinutes(), from 0 to 59, which fits
        /// in two characters.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlminute() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.minute = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "hourorminute";
            @__ctrl.MaxLength = 2;
            @__ctrl.ID = "minute";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal in the last row. The client script looks up an element with id
        /// buttonClientDate, and no markup in this class carries that id, so it has to come from
        /// this literal's Text or from elsewhere on the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitButtonClientDate() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litButtonClientDate = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litButtonClientDate";
            return @__ctrl;
        }
        
        /// <summary>
        /// Body of the ContentArea template. It adds the client script, then the message control,
        /// then a box with a table holding the connector, the heading, the plant name row, the date
        /// row, the time row and the button row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // When the DOM is ready, the script creates clientDataEntry('single') and binds
            // fillWithClientDate to clicks on buttonClientDate. fillWithClientDate reads the
            // browser's local clock. The month gets getMonth()+1 because getMonth() counts from
            // zero: March gives 2, so the box gets 3. Values are not zero-padded: a time of 08:05
            // fills hour with 8 and minute with 5. The lookups by id only match because the page
            // uses ClientIDMode.Static.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">         \r\n        window" +
                        ".addEvent(\'domready\',function() {\r\n            var myClientDataEntry = new c" +
                        "lientDataEntry(\'single\');\r\n            $(\'buttonClientDate\').addEvent(\'click\'," +
                        " fillWithClientDate);\r\n\t\t     \r\n        });\r\n\r\n        function fillWith" +
                        "ClientDate()\r\n        {\r\n            var localDateTime = new Date();\r\n      " +
                        "      $(\'year\').value = localDateTime.getFullYear();\r\n            $(\'month" +
                        "\').value = localDateTime.getMonth()+1;\r\n            $(\'day\').value = localDa" +
                        "teTime.getDate();\r\n            $(\'hour\').value = localDateTime.getHours();\r" +
                        "\n            $(\'minute\').value = localDateTime.getMinutes();\r\n        }\r\n" +
                        "\r\n    </script>\r\n\r\n    "));
            global::uc_generalmessage_ascx @__ctrl1;
            
            #line 17 "..\..\Computer\Information_General.aspx"
            // The message control is placed before the box, so feedback appears above the form.
            @__ctrl1 = this.@__BuildControlGeneralMessage1();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            // Opens the box div and the data-entry table; the following fragments close these
            // elements in reverse order.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"box\">\r\n        <table class=\"wkaDataEntry\">\r\n           " +
                        " <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n                    "));
            global::uc_genericclientserverconnector_ascx @__ctrl2;
            
            #line 27 "..\..\Computer\Information_General.aspx"
            @__ctrl2 = this.@__BuildControlGenericClientServerConnector1();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl2);
            // Opens the detail blockquote and its h5, which the ComputerInfoTitle literal fills.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <blockquote id=\"boxAccountUserDetail\" class=\"detail\">" +
                        "\r\n                        <h5>\r\n                            "));
            global::System.Web.UI.WebControls.Literal @__ctrl3;
            
            #line 30 "..\..\Computer\Information_General.aspx"
            @__ctrl3 = this.@__BuildControlComputerInfoTitle();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl3);
            // Closes the heading and starts the inner table. The first row pairs the plant name
            // label with its text box.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        <table>\r\n                            <tr>\r\n                        " +
                        "        <th>\r\n                                    "));
            global::System.Web.UI.WebControls.Literal @__ctrl4;
            
            #line 33 "..\..\Computer\Information_General.aspx"
            @__ctrl4 = this.@__BuildControllitPlantName();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                <td>\r\n                                 " +
                        "   "));
            global::System.Web.UI.WebControls.TextBox @__ctrl5;
            
            #line 36 "..\..\Computer\Information_General.aspx"
            @__ctrl5 = this.@__BuildControlplantName();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl5);
            // Starts the date row, the first of three rows with the timeElement class: date, time
            // and the button.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                            <tr class=" +
                        "\"timeElement\">\r\n                                <th>\r\n                         " +
                        "           "));
            global::System.Web.UI.WebControls.Literal @__ctrl6;
            
            #line 41 "..\..\Computer\Information_General.aspx"
            @__ctrl6 = this.@__BuildControllitDate();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                <td>\r\n                                 " +
                        "   "));
            global::System.Web.UI.WebControls.TextBox @__ctrl7;
            
            #line 44 "..\..\Computer\Information_General.aspx"
            @__ctrl7 = this.@__BuildControlyear();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl7);
            // The dash is plain text between boxes. Year, month and day post back as three
            // separate fields, not one date string.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    -\r\n                                    "));
            global::System.Web.UI.WebControls.TextBox @__ctrl8;
            
            #line 46 "..\..\Computer\Information_General.aspx"
            @__ctrl8 = this.@__BuildControlmonth();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl8);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    -\r\n                                    "));
            global::System.Web.UI.WebControls.TextBox @__ctrl9;
            
            #line 48 "..\..\Computer\Information_General.aspx"
            @__ctrl9 = this.@__BuildControlday();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl9);
            // Closes the date row and opens the time row, which repeats the label-then-boxes
            // layout with hour and minute.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                               <tr class=" +
                        "\"timeElement\">\r\n                                <th>\r\n                         " +
                        "           "));
            global::System.Web.UI.WebControls.Literal @__ctrl10;
            
            #line 52 "..\..\Computer\Information_General.aspx"
            @__ctrl10 = this.@__BuildControllitTime();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl10);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                <td>\r\n                                 " +
                        "   "));
            global::System.Web.UI.WebControls.TextBox @__ctrl11;
            
            #line 55 "..\..\Computer\Information_General.aspx"
            @__ctrl11 = this.@__BuildControlhour();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl11);
            // Same dash separator as in the date row, here between hour and minute.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    -\r\n                                    "));
            global::System.Web.UI.WebControls.TextBox @__ctrl12;
            
            #line 57 "..\..\Computer\Information_General.aspx"
            @__ctrl12 = this.@__BuildControlminute();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl12);
            // The button row has only a header cell, holding litButtonClientDate.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                            <tr class=" +
                        "\"timeElement\">\r\n                                <th>\r\n                         " +
                        "           "));
            global::System.Web.UI.WebControls.Literal @__ctrl13;
            
            #line 61 "..\..\Computer\Information_General.aspx"
            @__ctrl13 = this.@__BuildControllitButtonClientDate();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl13);
            // Closes every element opened above, from the row out to the box div. Any element
            // added to the form has to keep this nesting intact.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                </th>\r\n                            </tr>\r\n   " +
                        "                     </table>\r\n                    </blockquote>\r\n            " +
                        "    </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Builds the subtab menu user control for the computer information section; it has no
        /// attributes from markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_subtabmenucomputerinfo_ascx @__BuildControlSubtabComputerInfo1() {
            global::uc_subtabmenucomputerinfo_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_subtabmenucomputerinfo_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_subtabmenucomputerinfo_ascx))));
            }
            else {
                @__ctrl = new global::uc_subtabmenucomputerinfo_ascx();
            }
            this.SubtabComputerInfo1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabComputerInfo1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Body of the SubtabsArea template: only the subtab menu between whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::uc_subtabmenucomputerinfo_ascx @__ctrl1;
            
            #line 80 "..\..\Computer\Information_General.aspx"
            @__ctrl1 = this.@__BuildControlSubtabComputerInfo1();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the page title user control; it has no attributes from markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new global::uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Body of the PageTitleArea template: only the page title control between whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::uc_pagetitle_ascx @__ctrl1;
            
            #line 83 "..\..\Computer\Information_General.aspx"
            @__ctrl1 = this.@__BuildControlPageTitle1();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Sets up the page before any content exists. It sets the master page and static client
        /// IDs, runs InitializeCulture, then registers five content templates keyed by
        /// ContentPlaceHolder IDs of WorkingArea.master. Each key must match a placeholder ID in
        /// the master.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.computer_information_general_aspx @__ctrl) {
            // ASP.NET accepts a MasterPageFile change only up to PreInit; setting it during
            // FrameworkInitialize is within that window.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // With Static mode, each control renders its ID unchanged. For example, year renders
            // id="year", not a name prefixed by the content placeholder, and the client script
            // depends on this.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.@Static;
            // InitializeCulture is virtual, so an override in Information_General runs here,
            // before any child control is created by the templates.
            this.InitializeCulture();
            // Only registers the builder; __BuildControlContent2 and the other template methods
            // run later, when the master page instantiates each template into its placeholder.
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlCss1)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            // The page's own direct children are only newline literals.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs the setup steps in a fixed order: the base initialization, then the control tree,
        /// then the file dependencies, then input validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Reads the static dependency object that the constructor filled on the first
            // instance.
            this.AddWrappedFileDependencies(ASP.computer_information_general_aspx.@__fileDependencies);
            // Turns on request validation for Form, QueryString and Cookies. Checks happen when
            // those collections are read, so this must run before any code reads posted values
            // such as the text boxes. A value that looks like markup then raises
            // HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value that the page framework uses to identify this page type in
        /// view-state checks; it must stay the same between rendering a page and handling its
        /// postback.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -2145187103;
        }
        
        /// <summary>
        /// Passes straight to Page.ProcessRequest, which runs the full page lifecycle, including
        /// FrameworkInitialize above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
