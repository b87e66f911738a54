/*
 * Builds the user accounts settings page. On each request the framework calls FrameworkInitialize,
 * which runs __BuildControlTree to set the master page, static client IDs and five content
 * templates. Each template is backed by a __BuildControl method that creates its user controls,
 * stores them in inherited members, sets their properties and appends them with literal markup in
 * rendering order. The content area holds a list grid of groups with nested users next to a detail
 * grid of editing fields, followed by inline script and styles that find those fields by client id
 * or CSS class. A static flag and a static field, shared by all instances, cache the page's file
 * dependencies; the first constructor call that finds the flag unset fills them.
 */
namespace ASP {
    using System;


    /// <summary>
    /// Derives from the AccountsUsers code-behind, whose members (ToolBar1, gGridUsers, decPassword
    /// and the rest) receive the controls built below, so the code-behind works with the same
    /// instances that are placed in the tree. IRequiresSessionState tells ASP.NET to load
    /// read/write session state before the handler runs. IHttpHandler is met through ProcessRequest
    /// at the end of the class.
    /// </summary>
    public class settings_accounts_users_aspx : Dalvato.Go.Presentation.Web.Settings.AccountsUsers, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        #region Fields and Properties

        /// <summary>
        /// Becomes true once the shared dependency field has been filled. Because it is static,
        /// every instance of this page in the application domain sees the same value, and later
        /// constructions skip the setup.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped form of the 18 virtual paths listed in the constructor. It is typed as
        /// object because it is never inspected here, only handed back to
        /// AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_accounts_users_aspx() {
            // Set before anything else on the instance, because the base page resolves relative
            // paths for this request from its app-relative virtual path.
            base.AppRelativeVirtualPath = "~/Settings/Accounts_Users.aspx";
            // The first constructor call that finds the flag false builds the list. Later calls
            // reuse the stored value, so most requests pay only for this check.
            if ((global::ASP.settings_accounts_users_aspx.@__initialized == false)) {
                // Eighteen entries: sixteen user controls, the page's own markup file and its
                // master. The array size must equal the highest index plus one. With size 18 the
                // indices 0 to 17 fit, and a nineteenth assignment at index 18 would throw
                // IndexOutOfRangeException.
                string[] dependencies = new string[18];
                dependencies[0] = "~/UC/GenericCheckBox.ascx";
                dependencies[1] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[2] = "~/UC/GenericContainer.ascx";
                dependencies[3] = "~/UC/GeneralMessage.ascx";
                dependencies[4] = "~/UC/MngLevSub.ascx";
                dependencies[5] = "~/UC/GenericText.ascx";
                dependencies[6] = "~/UC/GenericSelect.ascx";
                dependencies[7] = "~/UC/ToolBar.ascx";
                dependencies[8] = "~/UC/SubtabItem.ascx";
                dependencies[9] = "~/UC/WebApiStats.ascx";
                dependencies[10] = "~/UC/PageTitle.ascx";
                dependencies[11] = "~/UC/MenuGeneral.ascx";
                dependencies[12] = "~/Settings/Accounts_Users.aspx";
                dependencies[13] = "~/WorkingArea.master";
                dependencies[14] = "~/UC/SubtabMenuAccounts.ascx";
                dependencies[15] = "~/UC/GenericTextArea.ascx";
                dependencies[16] = "~/UC/GenericTextBox.ascx";
                dependencies[17] = "~/UC/GenericGrid.ascx";
                // GetWrappedFileDependencies turns the path array into the form that
                // AddWrappedFileDependencies accepts. The flag is set only after this call
                // returns. If the call throws, the flag stays false and the next constructor tries
                // again.
                global::ASP.settings_accounts_users_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.settings_accounts_users_aspx.@__initialized = true;
            }
        }

        /// <summary>
        ///Profile property.
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The context's profile is cast directly, not with as. A profile object of any
                // other type therefore throws InvalidCastException here instead of giving null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        ///ApplicationInstance property.
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Gives typed access to the application object built from Global.asax. The direct
                // cast throws if the running application instance has another type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        #endregion

        #region Methods here and there (look for "__BuildControl")

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            // The ScriptArea template adds no child controls. It installs a render delegate
            // instead, so when the placeholder renders its children it calls __RenderScript1
            // rather than walking a child list.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderScript1));
        }

        /// <summary>
        /// Writes a single script tag for passwordValidation.js. That script supplies
        /// passwordValidation.Validator, which the ContentArea script's domready handler
        /// constructs. The ver query value changes the URL whenever ScriptVersion changes, so
        /// browsers fetch the file again instead of reusing a copy cached under the old URL.
        /// </summary>
        private void @__RenderScript1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/pa" +
"sswordValidation.js?ver=");
            // Example: a ScriptVersion of 42 produces a src ending in
            // passwordValidation.js?ver=42, followed by the closing quote and script tag written
            // on the next call.
            @__w.Write(Dalvato.Go.Frontend.Web.Global.ScriptVersion);
            @__w.Write("\">\r\n    </script>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            global::ASP.uc_toolbar_ascx @__ctrl;
            // When the application has registered a WebObjectActivator, which is the dependency
            // injection hook on HttpRuntime, the control is resolved through it. Otherwise it is
            // constructed directly. The same pattern is repeated in every user control builder
            // below.
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx)))); else @__ctrl = new global::ASP.uc_toolbar_ascx();
            // The control is stored in the inherited member before it is configured, so the
            // code-behind and the control tree share one instance.
            this.ToolBar1 = @__ctrl;
            // Ties the user control to this page and runs its own initialization. This is done
            // before the ID and properties are set, and every builder below uses the same order.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            // Turns on both edit command groups. The ContentArea script looks for buttons with the
            // ids ilbEdit, ilbAdd and ilbCancel, and wires all three only when ilbEdit is present.
            @__ctrl.PageEditCommandsVisible = true;
            @__ctrl.RecordEditCommandsVisible = true;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // Fills ToolbarArea with the toolbar between two whitespace literals.
            // AddParsedSubObject appends children in call order, and that order is the order they
            // render in.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_toolbar_ascx @__ctrl1 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx)))); else @__ctrl = new global::ASP.uc_generalmessage_ascx();
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            // ExtraCssClass is passed through IAttributeAccessor as a plain name and value pair.
            // How 'actionfeedback' is applied is left to the control's own SetAttribute handling.
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlUsersListTitle() {
            // A server-side h5 element, not a user control. It is created with new whatever the
            // WebObjectActivator setting, and TemplateControl is set so the element belongs to
            // this page.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.UsersListTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "UsersListTitle";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControllcolGroupName() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.lcolGroupName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "lcolGroupName";
            // First column of UsersListGroupedByGroups. It shows each group's Name with the cell
            // classes 'evidence spanned'.
            @__ctrl.FieldName = "Name";
            @__ctrl.CellCssClass = "evidence spanned";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControllcolUserName() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.lcolUserName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "lcolUserName";
            // Also reads Name, but for each user row nested under a group. DisablingFieldName
            // points at IsActive, the same field the detail checkbox decEnabled binds. Selectable
            // is set on this column and on no other control in the page.
            @__ctrl.FieldName = "Name";
            @__ctrl.DisablingFieldName = "IsActive";
            @__ctrl.Selectable = true;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControllcolUserDescription() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.lcolUserDescription = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "lcolUserDescription";
            // The list reads Description, while the detail text area binds UserDescription.
            // Renaming one binding does not affect the other.
            @__ctrl.FieldName = "Description";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControluserContainer() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.userContainer = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "userContainer";
            // Inner container for users. Rows get the 'disabled' class when disabled, and a header
            // row is shown. Its two children, the user name and description texts, are appended in
            // that order.
            @__ctrl.RowDisabledCssClass = "disabled";
            @__ctrl.ShowHeader = true;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            global::ASP.uc_generictext_ascx @__ctrl1 = this.@__BuildControllcolUserName();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            global::ASP.uc_generictext_ascx @__ctrl2 = this.@__BuildControllcolUserDescription();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControllcolUsers() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.lcolUsers = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "lcolUsers";
            // Bound to the Users field. Apart from whitespace its only child is userContainer,
            // which gives the nesting gGridUsers, then UsersListGroupedByGroups, then lcolUsers,
            // then userContainer.
            @__ctrl.FieldName = "Users";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            global::ASP.uc_genericcontainer_ascx @__ctrl1 = this.@__BuildControluserContainer();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlUsersListGroupedByGroups() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.UsersListGroupedByGroups = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "UsersListGroupedByGroups";
            // Outer container of the list. It uses the same RowDisabledCssClass and ShowHeader
            // values as userContainer, and holds the group name column followed by the users
            // column.
            @__ctrl.RowDisabledCssClass = "disabled";
            @__ctrl.ShowHeader = true;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictext_ascx @__ctrl1 = this.@__BuildControllcolGroupName();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            // Its own builder in turn builds userContainer and both user columns, so this one call
            // creates the whole nested user subtree before it is appended.
            global::ASP.uc_generictext_ascx @__ctrl2 = this.@__BuildControllcolUsers();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericgrid_ascx @__BuildControlgGridUsers() {
            global::ASP.uc_genericgrid_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericgrid_ascx)))); else @__ctrl = new global::ASP.uc_genericgrid_ascx();
            this.gGridUsers = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridUsers";
            // IsList is set on this grid only. The detail grid sets MainTableCssClass and IsNested
            // instead.
            @__ctrl.IsList = true;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_genericcontainer_ascx @__ctrl1 = this.@__BuildControlUsersListGroupedByGroups();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericclientserverconnector_ascx @__BuildControlGenericClientServerConnector1() {
            global::ASP.uc_genericclientserverconnector_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericclientserverconnector_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericclientserverconnector_ascx)))); else @__ctrl = new global::ASP.uc_genericclientserverconnector_ascx();
            this.GenericClientServerConnector1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            // Only its ID is configured. It is placed at the start of the detail cell, ahead of
            // the detail blockquote.
            @__ctrl.ID = "GenericClientServerConnector1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlUserDetailTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.UserDetailTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            // Second h5 heading, rendered above the detail grid. It is built the same way as
            // UsersListTitle.
            @__ctrl.ID = "UserDetailTitle";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcheckbox_ascx @__BuildControldecEnabled() {
            global::ASP.uc_genericcheckbox_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcheckbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcheckbox_ascx)))); else @__ctrl = new global::ASP.uc_genericcheckbox_ascx();
            this.decEnabled = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decEnabled";
            // Binds IsActive as a checkbox with Span 2. The label is rendered as HTML and not
            // placed on the left.
            @__ctrl.FieldName = "IsActive";
            @__ctrl.Span = 2;
            @__ctrl.HasHtmlLabel = true;
            @__ctrl.LabelOnTheLeft = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlGenericContainer1() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.GenericContainer1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.RowCssClass = "isenabled";
            @__ctrl.ID = "GenericContainer1";
            // No header row, unlike the two list containers, which both set ShowHeader to true.
            // The row class 'isenabled' is assigned before the ID.
            @__ctrl.ShowHeader = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_genericcheckbox_ascx @__ctrl1 = this.@__BuildControldecEnabled();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControldetGroup() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.detGroup = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            // Each detail container below pairs a GenericText with IsHeader true and an input
            // control, and appends them in that order.
            @__ctrl.IsHeader = true;
            @__ctrl.ID = "detGroup";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericselect_ascx @__BuildControldecGroup() {
            global::ASP.uc_genericselect_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericselect_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericselect_ascx)))); else @__ctrl = new global::ASP.uc_genericselect_ascx();
            this.decGroup = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decGroup";
            // Options take their key from Id and their displayed text from Name. AddFirstRow is
            // true here but false for both expiration date selects.
            @__ctrl.PropertyKey = "Id";
            @__ctrl.PropertyToDisplay = "Name";
            @__ctrl.AddFirstRow = true;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlGenericContainer3() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.GenericContainer3 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainer3";
            // Row with class 'combomenu' holding the group header text and then the group select.
            @__ctrl.RowCssClass = "combomenu";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictext_ascx @__ctrl1 = this.@__BuildControldetGroup();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_genericselect_ascx @__ctrl2 = this.@__BuildControldecGroup();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControldetUserName() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.detUserName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.IsHeader = true;
            @__ctrl.ID = "detUserName";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictextbox_ascx @__BuildControldecName() {
            global::ASP.uc_generictextbox_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictextbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictextbox_ascx)))); else @__ctrl = new global::ASP.uc_generictextbox_ascx();
            this.decName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decName";
            // Binds UserName, whereas the list column for the same users reads Name.
            @__ctrl.FieldName = "UserName";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlcntName() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.cntName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cntName";
            // Row with class 'inputtext'. cntPasswordExpirationDate uses the same class alongside
            // its own.
            @__ctrl.RowCssClass = "inputtext";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictext_ascx @__ctrl1 = this.@__BuildControldetUserName();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictextbox_ascx @__ctrl2 = this.@__BuildControldecName();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControldetPassword() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.detPassword = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.IsHeader = true;
            @__ctrl.ID = "detPassword";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictextbox_ascx @__BuildControldecPassword() {
            global::ASP.uc_generictextbox_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictextbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictextbox_ascx)))); else @__ctrl = new global::ASP.uc_generictextbox_ascx();
            this.decPassword = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decPassword";
            // The domready script attaches passwordValidator to the id 'decPassword'. The lookup
            // depends on that ID reaching the client unprefixed under ClientIDMode.Static.
            @__ctrl.IsPassword = true;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlGenericContainer2() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.GenericContainer2 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            // Row class 'inputpass', holding the password header and the password box.
            @__ctrl.RowCssClass = "inputpass";
            @__ctrl.ID = "GenericContainer2";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictext_ascx @__ctrl1 = this.@__BuildControldetPassword();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictextbox_ascx @__ctrl2 = this.@__BuildControldecPassword();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControldetDescription() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.detDescription = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.IsHeader = true;
            @__ctrl.ID = "detDescription";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictextarea_ascx @__BuildControldecDescription() {
            global::ASP.uc_generictextarea_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictextarea_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictextarea_ascx)))); else @__ctrl = new global::ASP.uc_generictextarea_ascx();
            this.decDescription = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decDescription";
            // Binds UserDescription in a text area of 3 rows.
            @__ctrl.FieldName = "UserDescription";
            @__ctrl.RowCount = 3;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlGenericContainer5() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.GenericContainer5 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            // Row class 'inputarea', which cntLink also uses.
            @__ctrl.RowCssClass = "inputarea";
            @__ctrl.ID = "GenericContainer5";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictext_ascx @__ctrl1 = this.@__BuildControldetDescription();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictextarea_ascx @__ctrl2 = this.@__BuildControldecDescription();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControldetLink() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.detLink = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.IsHeader = true;
            @__ctrl.ID = "detLink";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictextarea_ascx @__BuildControldecLink() {
            global::ASP.uc_generictextarea_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictextarea_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictextarea_ascx)))); else @__ctrl = new global::ASP.uc_generictextarea_ascx();
            this.decLink = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decLink";
            // Binds UserLink in a 6-row text area. The domready script sets display none on the
            // element two parents above 'decLink', so the field is built on the server but hidden
            // in the browser.
            @__ctrl.FieldName = "UserLink";
            @__ctrl.RowCount = 6;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlcntLink() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.cntLink = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cntLink";
            @__ctrl.RowCssClass = "inputarea";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictext_ascx @__ctrl1 = this.@__BuildControldetLink();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_generictextarea_ascx @__ctrl2 = this.@__BuildControldecLink();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControldetPasswordExpirationDate() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx)))); else @__ctrl = new global::ASP.uc_generictext_ascx();
            this.detPasswordExpirationDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.IsHeader = true;
            @__ctrl.ID = "detPasswordExpirationDate";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictextbox_ascx @__BuildControldecPasswordExpirationDate() {
            global::ASP.uc_generictextbox_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_generictextbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictextbox_ascx)))); else @__ctrl = new global::ASP.uc_generictextbox_ascx();
            this.decPasswordExpirationDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decPasswordExpirationDate";
            // ReadFromPost is false on this control only. The domready script also disables the
            // element, and browsers do not submit disabled fields, so this box shows a value but
            // sends none back.
            @__ctrl.ReadFromPost = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericselect_ascx @__BuildControldecPasswordExpirationDatesForAdd() {
            global::ASP.uc_genericselect_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericselect_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericselect_ascx)))); else @__ctrl = new global::ASP.uc_genericselect_ascx();
            this.decPasswordExpirationDatesForAdd = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decPasswordExpirationDatesForAdd";
            @__ctrl.PropertyKey = "Id";
            @__ctrl.PropertyToDisplay = "Name";
            // This CellCssClass is the hook the script uses. epirationDatesSetUI takes the first
            // element with class tdPasswordExpirationDatesForAdd and shows it only after Add is
            // clicked. If the class is renamed here but not in the script, the lookup returns
            // undefined and the style assignment throws.
            @__ctrl.CellCssClass = "tdPasswordExpirationDatesForAdd";
            @__ctrl.AddFirstRow = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericselect_ascx @__BuildControldecPasswordExpirationDatesForEdit() {
            global::ASP.uc_genericselect_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericselect_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericselect_ascx)))); else @__ctrl = new global::ASP.uc_genericselect_ascx();
            this.decPasswordExpirationDatesForEdit = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decPasswordExpirationDatesForEdit";
            @__ctrl.PropertyKey = "Id";
            @__ctrl.PropertyToDisplay = "Name";
            // Counterpart of the Add select. The script shows the element with class
            // tdPasswordExpirationDatesForEdit only after Edit is clicked, and hides it at load
            // and on Cancel.
            @__ctrl.CellCssClass = "tdPasswordExpirationDatesForEdit";
            @__ctrl.AddFirstRow = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlcntPasswordExpirationDate() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx)))); else @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            this.cntPasswordExpirationDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cntPasswordExpirationDate";
            // Two classes. inputtext is shared with cntName. password-expiration-container is
            // targeted by the inline style block, which lays this row's cells out inline-block at
            // 120px wide and sets the fonts of its inputs and selects.
            @__ctrl.RowCssClass = "inputtext password-expiration-container";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                               "));
            global::ASP.uc_generictext_ascx @__ctrl1 = this.@__BuildControldetPasswordExpirationDate();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                               "));
            global::ASP.uc_generictextbox_ascx @__ctrl2 = this.@__BuildControldecPasswordExpirationDate();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                               "));
            // Children are appended as header, date box, Add select and Edit select. The script
            // toggles only the two selects and leaves the header and the disabled box visible.
            global::ASP.uc_genericselect_ascx @__ctrl3 = this.@__BuildControldecPasswordExpirationDatesForAdd();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                               "));
            global::ASP.uc_genericselect_ascx @__ctrl4 = this.@__BuildControldecPasswordExpirationDatesForEdit();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericgrid_ascx @__BuildControlgGridUserDetail() {
            global::ASP.uc_genericgrid_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericgrid_ascx)))); else @__ctrl = new global::ASP.uc_genericgrid_ascx();
            this.gGridUserDetail = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridUserDetail";
            // Detail grid with table class wdeRecordDetailSection and IsNested false.
            @__ctrl.MainTableCssClass = "wdeRecordDetailSection";
            @__ctrl.IsNested = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            // Seven containers in row order: enabled checkbox, group, name, password, description,
            // link and expiration date. Each builder call creates a container with its children
            // before it is appended here.
            global::ASP.uc_genericcontainer_ascx @__ctrl1 = this.@__BuildControlGenericContainer1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_genericcontainer_ascx @__ctrl2 = this.@__BuildControlGenericContainer3();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_genericcontainer_ascx @__ctrl3 = this.@__BuildControlcntName();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_genericcontainer_ascx @__ctrl4 = this.@__BuildControlGenericContainer2();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_genericcontainer_ascx @__ctrl5 = this.@__BuildControlGenericContainer5();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_genericcontainer_ascx @__ctrl6 = this.@__BuildControlcntLink();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                           "));
            global::ASP.uc_genericcontainer_ascx @__ctrl7 = this.@__BuildControlcntPasswordExpirationDate();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n                        "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            // Fills ContentArea with inline script and style, the message control, and a two-cell
            // table that has the list on the left (wdeRecordList) and the detail on the right
            // (wdeRecordDetail). Controls are interleaved with literal HTML, so the literal
            // strings together must keep every opened tag closed in the right order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // On domready the script hides the link row, attaches a password validator to
            // decPassword and calls forceRefresh so a value already present is checked, then wires
            // the toolbar buttons. epirationDatesSetUI always disables decPasswordExpirationDate,
            // shows the Add cell only for Add and the Edit cell only for Edit, and hides both at
            // load and on Cancel. Example: clicking ilbEdit calls epirationDatesSetUI(false,
            // true), which sets the Add cell's display to none and the Edit cell's to
            // inline-block.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxSettingsAccountsUsers\">\r\n        <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n\r\n" +
"            var passwordValidator = null;\r\n\r\n            window.addEvent('domready', function () {\r\n" +
"                var myClientDataEntry = new clientDataEntry('list');\r\n\r\n" +
"                $('decLink').getParent().getParent().setStyle('display', 'none');\r\n\r\n" +
"                passwordValidator = new passwordValidation.Validator('mail', false);\r\n" +
"                passwordValidator.initialize('decPassword'); // TODO verify id\r\n" +
"                passwordValidator.forceRefresh(); // field has already a value to validate\r\n\r\n\r\n" +
"                myClientDataEntry = new clientDataEntry('list');\r\n\r\n" +
"                if ($('ilbEdit')) {\r\n" +
"                    $('ilbEdit').addEvent('click', details_onEdit);\r\n" +
"                    $('ilbAdd').addEvent('click', details_onAdd);\r\n" +
"                    $('ilbCancel').addEvent('click', details_onCancel);\r\n\r\n" +
"                    epirationDatesSetUI(false, false);\r\n" +
"                }\r\n\r\n\r\n" +
"                function details_onAdd() {\r\n" +
"                    epirationDatesSetUI(true, false);\r\n" +
"                }\r\n\r\n" +
"                function details_onEdit() {\r\n" +
"                    epirationDatesSetUI(false, true );\r\n" +
"                }\r\n\r\n" +
"                function details_onCancel() {\r\n" +
"                    epirationDatesSetUI(false, false);\r\n" +
"                }\r\n\r\n" +
"                function epirationDatesSetUI(isAdd, isEdit) {\r\n\r\n" +
"                    $('decPasswordExpirationDate').disabled = true;\r\n\r\n" +
"                    const addTd = document.getElementsByClassName('tdPasswordExpirationDatesForAdd')[0];\r\n" +
"                    if (isAdd)\r\n" +
"                        addTd.style.display = 'inline-block';\r\n" +
"                    else\r\n" +
"                        addTd.style.display = 'none';\r\n\r\n" +
"                    const editTd = document.getElementsByClassName('tdPasswordExpirationDatesForEdit')[0];\r\n" +
"                    if (isEdit)\r\n" +
"                        editTd.style.display = 'inline-block';\r\n" +
"                    else\r\n" +
"                        editTd.style.display = 'none';\r\n" +
"                }\r\n\r\n" +
"            });\r\n" +
"        </script>\r\n\r\n" +
"        <style>\r\n\r\n" +
"            .password-expiration-container td {\r\n" +
"                display: inline-block;\r\n" +
"                width: 120px;\r\n" +
"                padding-right: 5px !important;\r\n" +
"            }\r\n\r\n" +
"                .password-expiration-container td input {\r\n" +
"                    width: 100% !important;\r\n" +
"                    font-family: Verdana, sans-serif;\r\n" +
"                    font-size: 12px;\r\n" +
"                    padding: 1px 2px;\r\n" +
"                }\r\n\r\n" +
"                .password-expiration-container td select {\r\n" +
"                    font-family: Verdana, sans-serif;\r\n" +
"                    font-size: 12px;\r\n" +
"                    padding: 1px 2px;\r\n" +
"                }\r\n\r\n\r\n" +
"        </style>\r\n\r\n" +
"        "));
            // The message control renders after the style block and ahead of the table, so its
            // output comes before both the list and the detail.
            global::ASP.uc_generalmessage_ascx @__ctrl1 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl1);
            // Opens the table, the first row, the list cell and the list blockquote. These tags
            // are closed in the literal appended after gGridUsers.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td cl" +
"ass=\"wdeRecordList\">\r\n                    <blockquote id=\"boxAccountUserList\" class=\"li" +
"st\">\r\n                        "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControlUsersListTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            // One call builds the whole list: the grid, the group container, both group columns
            // and the nested user container.
            global::ASP.uc_genericgrid_ascx @__ctrl3 = this.@__BuildControlgGridUsers();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n                <" +
"td class=\"wdeRecordDetail\">\r\n                    "));
            global::ASP.uc_genericclientserverconnector_ascx @__ctrl4 = this.@__BuildControlGenericClientServerConnector1();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <blockquote id=\"boxAccountUserDetail\" class=\"detail\">" +
"\r\n                        "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl5 = this.@__BuildControlUserDetailTitle();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            global::ASP.uc_genericgrid_ascx @__ctrl6 = this.@__BuildControlgGridUserDetail();
            @__parser.AddParsedSubObject(@__ctrl6);
            // Closes the detail blockquote, its cell, the row, the table and the
            // boxSettingsAccountsUsers div opened in the first literal of this template.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n            </" +
"tr>\r\n        </table>\r\n    </div>\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_subtabmenuaccounts_ascx @__BuildControlSubtabMenuAccounts1() {
            global::ASP.uc_subtabmenuaccounts_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_subtabmenuaccounts_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabmenuaccounts_ascx)))); else @__ctrl = new global::ASP.uc_subtabmenuaccounts_ascx();
            this.SubtabMenuAccounts1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuAccounts1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            // Fills SubtabsArea with the accounts subtab menu, which is configured by its ID only.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_subtabmenuaccounts_ascx @__ctrl1 = this.@__BuildControlSubtabMenuAccounts1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) @__ctrl = ((global::ASP.uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx)))); else @__ctrl = new global::ASP.uc_pagetitle_ascx();
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            // Fills PageTitleArea with the page title control, configured by its ID only.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(settings_accounts_users_aspx @__ctrl) {
            // MasterPageFile may be set no later than PreInit. Setting it here, during
            // FrameworkInitialize, comes before that stage.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Static client IDs keep ids such as decPassword, decLink and
            // decPasswordExpirationDate free of prefixes in the output, and the inline script's
            // $() lookups rely on that.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // Calls the InitializeCulture hook before any content is created, so a culture it sets
            // is already in place when the templates are built.
            this.InitializeCulture();
            // Each name must match a ContentPlaceHolder ID in WorkingArea.master, because the
            // master throws when a content template names a placeholder it lacks. The builder
            // methods run later, when the master instantiates the templates, not during this call.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScript1)));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Plain whitespace between the page's top-level elements. On a page with a master, the
            // master replaces the page's own child controls, so these literals do not reach the
            // output.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        #endregion

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first. The control tree is built next, so the inherited members are
            // assigned before any page event runs.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the 18 cached paths as file dependencies of this response. The cached
            // value relies on the constructor having run, which always happens before this method
            // on the same instance.
            this.AddWrappedFileDependencies(global::ASP.settings_accounts_users_aspx.@__fileDependencies);
            // Turns on request validation, so later reads of form, query string or cookie values
            // are checked and raise HttpRequestValidationException on values that fail.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Get hash code of this type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed number for this page type. The page framework uses it to identify
            // the type when it checks view state, so changing it stops view state rendered under
            // the old value from matching.
            return 877141330;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Entry point required by IHttpHandler. It passes the context to the base page, which
            // runs the full page lifecycle for this request.
            base.ProcessRequest(context);
        }
    }
}
