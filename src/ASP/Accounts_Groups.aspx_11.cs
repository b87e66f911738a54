#pragma warning disable 1591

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
    using Dalvato.Go.Frontend.Website;
    using Dalvato.Go.Presentation.Web.Settings;
    
    
    /// <summary>
    ///settings_accounts_groups_aspx class
    ///</summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class settings_accounts_groups_aspx : Dalvato.Go.Presentation.Web.Settings.AccountsGroups, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so one value is shared by every instance in the application domain; it starts
        /// false and is set true by the first constructor that builds the dependency list, which
        /// lets later constructors skip building the array.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds whatever GetWrappedFileDependencies returned for the 18 virtual paths; it is typed
        /// object and is handed back unchanged to AddWrappedFileDependencies in FrameworkInitialize
        /// on every request.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// The constructor always sets AppRelativeVirtualPath on the new instance, but builds the
        /// dependency array only while the static flag is still false, so normally only the first
        /// instance pays that cost.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_accounts_groups_aspx() {
            // Only assigned inside the first-time branch below; on later constructions it stays
            // unassigned and is never read.
            string[] dependencies;
            ((Dalvato.Go.Presentation.Web.Settings.AccountsGroups)(this)).AppRelativeVirtualPath = "~/Settings/Accounts_Groups.aspx";
            // The flag gates the work, not the field: if the list is needed again, clearing the
            // flag is the only way to force a rebuild.
            if ((global::ASP.settings_accounts_groups_aspx.@__initialized == false)) {
                // The array size must match the highest index used plus one: indices 0 to 17 hold
                // 16 user control files, the page's own markup and the master page, so adding a
                // path means raising this count too.
                dependencies = new string[18];
                dependencies[0] = "~/UC/GenericCheckBox.ascx";
                dependencies[1] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[2] = "~/UC/GenericContainer.ascx";
                dependencies[3] = "~/UC/GeneralMessage.ascx";
                // The page's own markup file is listed alongside its controls, so a change to it
                // counts as a change to a dependency of this page.
                dependencies[4] = "~/Settings/Accounts_Groups.aspx";
                dependencies[5] = "~/UC/MngLevSub.ascx";
                dependencies[6] = "~/UC/GenericText.ascx";
                dependencies[7] = "~/UC/GenericSelect.ascx";
                dependencies[8] = "~/UC/ToolBar.ascx";
                dependencies[9] = "~/UC/SubtabItem.ascx";
                dependencies[10] = "~/UC/WebApiStats.ascx";
                dependencies[11] = "~/UC/PageTitle.ascx";
                dependencies[12] = "~/UC/MenuGeneral.ascx";
                // Listed because __BuildControlTree sets this same path as MasterPageFile; the two
                // strings have to stay in step.
                dependencies[13] = "~/WorkingArea.master";
                dependencies[14] = "~/UC/SubtabMenuAccounts.ascx";
                dependencies[15] = "~/UC/GenericTextArea.ascx";
                dependencies[16] = "~/UC/GenericTextBox.ascx";
                dependencies[17] = "~/UC/GenericGrid.ascx";
                // Converts the plain virtual path array into the wrapped form that
                // AddWrappedFileDependencies accepts; the result is kept for all later requests.
                global::ASP.settings_accounts_groups_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the list is stored; from here on, every new instance reuses the
                // static list.
                global::ASP.settings_accounts_groups_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context's profile to DefaultProfile; if the configured profile object is of
        /// another type, the cast throws InvalidCastException on first access rather than returning
        /// null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives typed access to the application object; the cast throws InvalidCastException if
        /// the running application instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Every user control builder below follows this shape. It resolves the control from
        /// HttpRuntime.WebObjectActivator when one is registered, or else constructs it directly.
        /// It then stores it in the inherited field, initializes it as a user control of this page,
        /// sets its ID and applies the markup's property values.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_toolbar_ascx @__BuildControlToolBar1() {
            uc_toolbar_ascx @__ctrl;
            // When an activator is registered it must return an instance of the requested type; a
            // null result would pass through the cast and fail at the first member access below.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new uc_toolbar_ascx();
            }
            // The field is assigned before any property is set, so code in the base class sees the
            // same object the tree will contain.
            this.ToolBar1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "ToolBar1";
            // Turns on both the page-level and record-level edit command groups of the toolbar.
            @__ctrl.PageEditCommandsVisible = true;
            @__ctrl.RecordEditCommandsVisible = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the ToolbarArea placeholder with the toolbar, wrapped in whitespace literals so
        /// the rendered markup keeps its line breaks.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            // The toolbar is fully built and configured before it is added, so its properties are
            // in place when it joins the tree.
            uc_toolbar_ascx @__ctrl2 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Builds the message control shown at the top of the content area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            // ExtraCssClass is passed as a string attribute through IAttributeAccessor instead of
            // a typed property; the control decides how the value "actionfeedback" is applied.
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Plain HTML controls such as this h5 are created with new directly and do not go through
        /// the activator.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlGroupsListTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.GroupsListTitle = @__ctrl;
            // TemplateControl is set explicitly because the control is built inside a content
            // template; it ties the element to this page for resolving URLs and naming.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "GroupsListTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// A list column that shows each group's Name. Its disabling field is IsActive, the same
        /// field the detail form's checkbox edits, and it is marked selectable.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictext_ascx @__BuildControlcolGroupName() {
            uc_generictext_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictext_ascx))));
            }
            else {
                @__ctrl = new uc_generictext_ascx();
            }
            this.colGroupName = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "colGroupName";
            @__ctrl.FieldName = "Name";
            @__ctrl.DisablingFieldName = "IsActive";
            @__ctrl.Selectable = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// A list column that shows each group's Description; the detail form's text area is bound
        /// to the same field name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictext_ascx @__BuildControlcolGroupDescription() {
            uc_generictext_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictext_ascx))));
            }
            else {
                @__ctrl = new uc_generictext_ascx();
            }
            this.colGroupDescription = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "colGroupDescription";
            @__ctrl.FieldName = "Description";
            return @__ctrl;
        }
        
        /// <summary>
        /// The row template of the groups list: Id is named as the row key field, a header row is
        /// shown, and the "disabled" CSS class is named for rows the columns mark as disabled.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcontainer_ascx @__BuildControlgroupContainer() {
            uc_genericcontainer_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new uc_genericcontainer_ascx();
            }
            this.groupContainer = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "groupContainer";
            @__ctrl.IdFieldName = "Id";
            @__ctrl.ShowHeader = true;
            @__ctrl.RowDisabledCssClass = "disabled";
            // Children are added in the order the markup lists them, name column first and then
            // description, with whitespace literals between them.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_generictext_ascx @__ctrl2 = this.@__BuildControlcolGroupName();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                "));
            System.Web.UI.Control @__ctrl3 = @__ctrl;
            uc_generictext_ascx @__ctrl4 = this.@__BuildControlcolGroupDescription();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// The outer list grid; IsList is set true here, while the permissions grid sets it false.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericgrid_ascx @__BuildControlgGridGroups() {
            uc_genericgrid_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new uc_genericgrid_ascx();
            }
            this.gGridGroups = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "gGridGroups";
            // Set before the row container is built and added below, so the grid already has this
            // flag when its child arrives.
            @__ctrl.IsList = true;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                            "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_genericcontainer_ascx @__ctrl2 = this.@__BuildControlgroupContainer();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Only an ID is set; the connector sits between the list column and the detail column of
        /// the content table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericclientserverconnector_ascx @__BuildControlGenericClientServerConnector1() {
            uc_genericclientserverconnector_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericclientserverconnector_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericclientserverconnector_ascx))));
            }
            else {
                @__ctrl = new uc_genericclientserverconnector_ascx();
            }
            this.GenericClientServerConnector1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "GenericClientServerConnector1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Heading element above the detail grid, built like the list title.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlGroupDetailsTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.GroupDetailsTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "GroupDetailsTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Checkbox in the detail form bound to IsActive. Selected is set to true at build time,
        /// and its label is rendered as HTML on the right.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcheckbox_ascx @__BuildControldecEnabled() {
            uc_genericcheckbox_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcheckbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new uc_genericcheckbox_ascx();
            }
            this.decEnabled = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "decEnabled";
            @__ctrl.FieldName = "IsActive";
            @__ctrl.Selected = true;
            @__ctrl.HasHtmlLabel = true;
            // Span is a byte property, so the literal is cast; any value has to fit in 0 to 255.
            @__ctrl.Span = ((byte)(2));
            @__ctrl.LabelOnTheLeft = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// First row of the detail form, holding only the enabled checkbox, with its header row
        /// hidden.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcontainer_ascx @__BuildControlGenericContainer1() {
            uc_genericcontainer_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new uc_genericcontainer_ascx();
            }
            this.GenericContainer1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.RowCssClass = "isenabled";
            @__ctrl.ID = "GenericContainer1";
            @__ctrl.ShowHeader = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_genericcheckbox_ascx @__ctrl2 = this.@__BuildControldecEnabled();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// A caption for the name row: it sets IsHeader and no FieldName, so no data field is named
        /// for it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictext_ascx @__BuildControllblName() {
            uc_generictext_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictext_ascx))));
            }
            else {
                @__ctrl = new uc_generictext_ascx();
            }
            this.lblName = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.IsHeader = true;
            @__ctrl.ID = "lblName";
            return @__ctrl;
        }
        
        /// <summary>
        /// Text box in the detail form bound to Name, the same field shown by the list's name
        /// column.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictextbox_ascx @__BuildControldecName() {
            uc_generictextbox_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictextbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new uc_generictextbox_ascx();
            }
            this.decName = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "decName";
            @__ctrl.FieldName = "Name";
            return @__ctrl;
        }
        
        /// <summary>
        /// Second detail row, pairing the name caption with the name text box under the "inputtext"
        /// row class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcontainer_ascx @__BuildControlGenericContainer2() {
            uc_genericcontainer_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new uc_genericcontainer_ascx();
            }
            this.GenericContainer2 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "GenericContainer2";
            @__ctrl.RowCssClass = "inputtext";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_generictext_ascx @__ctrl2 = this.@__BuildControllblName();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                "));
            System.Web.UI.Control @__ctrl3 = @__ctrl;
            uc_generictextbox_ascx @__ctrl4 = this.@__BuildControldecName();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Caption for the description row, configured like the name caption.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictext_ascx @__BuildControllblDescription() {
            uc_generictext_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictext_ascx))));
            }
            else {
                @__ctrl = new uc_generictext_ascx();
            }
            this.lblDescription = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.IsHeader = true;
            @__ctrl.ID = "lblDescription";
            return @__ctrl;
        }
        
        /// <summary>
        /// Multi-line editor bound to Description.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictextarea_ascx @__BuildControldecDescription() {
            uc_generictextarea_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictextarea_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictextarea_ascx))));
            }
            else {
                @__ctrl = new uc_generictextarea_ascx();
            }
            this.decDescription = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "decDescription";
            @__ctrl.FieldName = "Description";
            // RowCount is a byte, so the height of 3 is cast; values above 255 cannot be
            // expressed.
            @__ctrl.RowCount = ((byte)(3));
            return @__ctrl;
        }
        
        /// <summary>
        /// Third detail row, pairing the description caption with the text area under the
        /// "inputarea" row class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcontainer_ascx @__BuildControlGenericContainer4() {
            uc_genericcontainer_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new uc_genericcontainer_ascx();
            }
            this.GenericContainer4 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "GenericContainer4";
            @__ctrl.RowCssClass = "inputarea";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_generictext_ascx @__ctrl2 = this.@__BuildControllblDescription();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                "));
            System.Web.UI.Control @__ctrl3 = @__ctrl;
            uc_generictextarea_ascx @__ctrl4 = this.@__BuildControldecDescription();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Detail grid: IsList is not set, so the control's own default applies. It holds the
        /// enabled, name and description rows in that order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericgrid_ascx @__BuildControlgGridGroupDetails() {
            uc_genericgrid_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new uc_genericgrid_ascx();
            }
            this.gGridGroupDetails = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "gGridGroupDetails";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                            "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_genericcontainer_ascx @__ctrl2 = this.@__BuildControlGenericContainer1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                            "));
            System.Web.UI.Control @__ctrl3 = @__ctrl;
            uc_genericcontainer_ascx @__ctrl4 = this.@__BuildControlGenericContainer2();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                            "));
            System.Web.UI.Control @__ctrl5 = @__ctrl;
            uc_genericcontainer_ascx @__ctrl6 = this.@__BuildControlGenericContainer4();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Heading above the permissions table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlGroupPermissionsTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.GroupPermissionsTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "GroupPermissionsTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Rendered as a label element inside the permissions table's header cell, not as an h5
        /// like the titles.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlcolPermissions() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.colPermissions = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "colPermissions";
            return @__ctrl;
        }
        
        /// <summary>
        /// Category caption in the permissions grid, bound to Description with its label rendered
        /// as HTML.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictext_ascx @__BuildControlcategoryDescription() {
            uc_generictext_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictext_ascx))));
            }
            else {
                @__ctrl = new uc_generictext_ascx();
            }
            this.categoryDescription = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "categoryDescription";
            @__ctrl.FieldName = "Description";
            @__ctrl.HasHtmlLabel = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Wraps the category caption; its table class "optsgroup" matches the permissions grid's
        /// MainTableCssClass.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcontainer_ascx @__BuildControlContainer10() {
            uc_genericcontainer_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new uc_genericcontainer_ascx();
            }
            this.Container10 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "Container10";
            @__ctrl.TableCssClass = "optsgroup";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_generictext_ascx @__ctrl2 = this.@__BuildControlcategoryDescription();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Only an ID is set, with no FieldName or Label.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictext_ascx @__BuildControltext10() {
            uc_generictext_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictext_ascx))));
            }
            else {
                @__ctrl = new uc_generictext_ascx();
            }
            this.text10 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "text10";
            return @__ctrl;
        }
        
        /// <summary>
        /// Checkbox for each permission entry, bound to Id rather than to a true/false field; how
        /// the id maps to a checked state is left to the checkbox control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcheckbox_ascx @__BuildControldecPermissions() {
            uc_genericcheckbox_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcheckbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new uc_genericcheckbox_ascx();
            }
            this.decPermissions = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.FieldName = "Id";
            @__ctrl.ID = "decPermissions";
            return @__ctrl;
        }
        
        /// <summary>
        /// Description text shown next to each permission checkbox, rendered with an HTML label.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictext_ascx @__BuildControltext12() {
            uc_generictext_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictext_ascx))));
            }
            else {
                @__ctrl = new uc_generictext_ascx();
            }
            this.text12 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "text12";
            @__ctrl.FieldName = "Description";
            @__ctrl.HasHtmlLabel = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// One permission entry: the checkbox first, then its description.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcontainer_ascx @__BuildControlContainer12() {
            uc_genericcontainer_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new uc_genericcontainer_ascx();
            }
            this.Container12 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "Container12";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                        "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_genericcheckbox_ascx @__ctrl2 = this.@__BuildControldecPermissions();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                        "));
            System.Web.UI.Control @__ctrl3 = @__ctrl;
            uc_generictext_ascx @__ctrl4 = this.@__BuildControltext12();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Bound to Permissions, with an HTML label and the fixed label text "dati". Unlike the
        /// other text controls, this one is itself a parent: the permission entry container is
        /// nested inside it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generictext_ascx @__BuildControltext11() {
            uc_generictext_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generictext_ascx))));
            }
            else {
                @__ctrl = new uc_generictext_ascx();
            }
            this.text11 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "text11";
            @__ctrl.HasHtmlLabel = true;
            @__ctrl.FieldName = "Permissions";
            @__ctrl.Label = "dati";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                    "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_genericcontainer_ascx @__ctrl2 = this.@__BuildControlContainer12();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Second block of the permissions grid, holding the unbound text control followed by the
        /// Permissions text control and its nested entries.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericcontainer_ascx @__BuildControlContainer11() {
            uc_genericcontainer_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new uc_genericcontainer_ascx();
            }
            this.Container11 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "Container11";
            @__ctrl.TableCssClass = "optsgroup";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_generictext_ascx @__ctrl2 = this.@__BuildControltext10();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                "));
            System.Web.UI.Control @__ctrl3 = @__ctrl;
            uc_generictext_ascx @__ctrl4 = this.@__BuildControltext11();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Permissions grid: marked nested and not a list, with the "optsgroup" main table class.
        /// Building it runs its builders depth first: Container10 with its caption, then
        /// Container11, text10, text11, Container12, decPermissions and text12. Their fields are
        /// assigned in that order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_genericgrid_ascx @__BuildControlgGridGroupPermissions() {
            uc_genericgrid_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new uc_genericgrid_ascx();
            }
            this.gGridGroupPermissions = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "gGridGroupPermissions";
            @__ctrl.MainTableCssClass = "optsgroup";
            @__ctrl.IsNested = true;
            @__ctrl.IsList = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                            "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_genericcontainer_ascx @__ctrl2 = this.@__BuildControlContainer10();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                            "));
            System.Web.UI.Control @__ctrl3 = @__ctrl;
            uc_genericcontainer_ascx @__ctrl4 = this.@__BuildControlContainer11();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the ContentArea placeholder. Controls are interleaved with raw HTML literals that
        /// open tags in one literal and close them in a later one, so an edit to one literal must
        /// stay balanced with the others.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The inline script runs on the browser's domready event and creates a clientDataEntry
            // for 'list'. window.addEvent and clientDataEntry must already be defined on the page
            // when it runs, or the browser raises a script error.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    <script language=""JavaScript"" type=""text/JavaScript"">
		window.addEvent('domready',function() {
				var myClientDataEntry = new clientDataEntry('list');
			});
    </script>
    "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            // The message control is placed above the data entry table.
            uc_generalmessage_ascx @__ctrl2 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Opens the outer box, the data entry table, its first row and the list cell, and
            // leaves them open for later literals to close.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    <div id=""boxSettingsAccountsGroups"">
        <table class=""wkaDataEntry"">
            <tr>
                <td class=""wdeRecordList"">
                    <blockquote id=""boxAccountGroupList"" class=""list"">
                        "));
            System.Web.UI.Control @__ctrl3 = @__ctrl;
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4 = this.@__BuildControlGroupsListTitle();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                        "));
            System.Web.UI.Control @__ctrl5 = @__ctrl;
            // The groups list grid, with its row container and both columns already nested inside,
            // goes under the list title.
            uc_genericgrid_ascx @__ctrl6 = this.@__BuildControlgGridGroups();
            @__parser.AddParsedSubObject(@__ctrl6);
            // Closes the list cell and opens the detail cell, where the connector and the detail
            // blockquote follow.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                    </blockquote>
                </td>
                <td class=""wdeRecordDetail"">
                    "));
            System.Web.UI.Control @__ctrl7 = @__ctrl;
            // The connector is placed in the detail cell ahead of the detail blockquote.
            uc_genericclientserverconnector_ascx @__ctrl8 = this.@__BuildControlGenericClientServerConnector1();
            @__parser.AddParsedSubObject(@__ctrl8);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                    <blockquote id=""boxAccountGroupDetail"" class=""detail"">
                        "));
            System.Web.UI.Control @__ctrl9 = @__ctrl;
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl10 = this.@__BuildControlGroupDetailsTitle();
            @__parser.AddParsedSubObject(@__ctrl10);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                        "));
            System.Web.UI.Control @__ctrl11 = @__ctrl;
            // The detail grid, with its three rows, follows the detail title.
            uc_genericgrid_ascx @__ctrl12 = this.@__BuildControlgGridGroupDetails();
            @__parser.AddParsedSubObject(@__ctrl12);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                        "));
            System.Web.UI.Control @__ctrl13 = @__ctrl;
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl14 = this.@__BuildControlGroupPermissionsTitle();
            @__parser.AddParsedSubObject(@__ctrl14);
            // Opens a nested table whose header cell holds the permissions label and whose data
            // cell holds a scrolling div.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                        <table>
                            <tr>
                                <th>
                                    "));
            System.Web.UI.Control @__ctrl15 = @__ctrl;
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl16 = this.@__BuildControlcolPermissions();
            @__parser.AddParsedSubObject(@__ctrl16);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                </th>
                                <td>
                                    <div class=""scroller"">
                                        "));
            System.Web.UI.Control @__ctrl17 = @__ctrl;
            // The nested permissions grid is placed inside the scroller div.
            uc_genericgrid_ascx @__ctrl18 = this.@__BuildControlgGridGroupPermissions();
            @__parser.AddParsedSubObject(@__ctrl18);
            // Closes every element still open: the scroller, the nested table, the detail
            // blockquote and cell, the outer table and the outer box.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                    </div>
                                </td>
                            </tr>
                        </table>
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
"));
        }
        
        /// <summary>
        /// Builds the account subtab menu; only its ID is set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_subtabmenuaccounts_ascx @__BuildControlSubtabMenuAccounts1() {
            uc_subtabmenuaccounts_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_subtabmenuaccounts_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_subtabmenuaccounts_ascx))));
            }
            else {
                @__ctrl = new uc_subtabmenuaccounts_ascx();
            }
            this.SubtabMenuAccounts1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "SubtabMenuAccounts1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the SubtabsArea placeholder with the subtab menu.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_subtabmenuaccounts_ascx @__ctrl2 = this.@__BuildControlSubtabMenuAccounts1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Builds the page title control; only its ID is set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_pagetitle_ascx @__BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(((System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the PageTitleArea placeholder with the title control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    "));
            System.Web.UI.Control @__ctrl1 = @__ctrl;
            uc_pagetitle_ascx @__ctrl2 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Sets the master page, runs the culture hook and registers the four content templates.
        /// The templates only wrap method delegates, so none of the controls above exist until the
        /// master instantiates each template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(settings_accounts_groups_aspx @__ctrl) {
            // Must match the master page path in the dependency list; changing one without the
            // other leaves that list out of step with the page actually used.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Called before any template is registered, so culture settings are in place before
            // any content control is created.
            this.InitializeCulture();
            // Each name must match a ContentPlaceHolder ID in the master page; a name with no
            // matching placeholder makes ASP.NET throw an HttpException when the master is
            // applied.
            base.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            base.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            base.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            base.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            // Only whitespace literals are added to the page itself; all visible content goes
            // through the four templates above.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Runs the base initialization first, then builds the control tree, then registers the
        /// shared file dependencies. Request validation is switched on last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Reuses the static list built by the first constructor, so every request registers
            // the same 18 dependencies.
            base.AddWrappedFileDependencies(global::ASP.settings_accounts_groups_aspx.@__fileDependencies);
            // Enables request validation: form, query string and cookie values are checked when
            // first read, and input that looks like markup raises HttpRequestValidationException.
            base.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same fixed value for every instance, so all instances of this page report
        /// one type hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1666617468;
        }
        
        /// <summary>
        /// Adds no behaviour of its own; the request is handled entirely by the base class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
