/*
 * Serves one settings page by building its control tree inside a master page layout. When the
 * runtime calls FrameworkInitialize, the page sets its master page and registers four content
 * templates, each keyed by a placeholder name. It also attaches a list of file dependencies that
 * is built once, the first time the type is constructed. When a template runs, it calls small
 * factory methods that create each control, store it in a field of the base page, assign its ID
 * and settings, and add it between fixed markup strings. The order of those add calls is the order
 * in which the controls and markup render. The base page reads and fills the stored fields, such
 * as the setting editors, the title literals and the language drop-down.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Implementing IRequiresSessionState makes the runtime load session state with read-write
    /// access before the page runs. IHttpHandler makes this class the direct handler for requests
    /// to its path.
    /// </summary>
    public class settings_generic_twin_aspx : Dalvato.Go.Presentation.Web.Settings.Generic_TWin, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// The static flag is shared by every instance of the page type, so the dependency list
        /// below is built only by the first instance constructed and then reused.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the wrapped form of the sixteen virtual paths. FrameworkInitialize passes it to
        /// AddWrappedFileDependencies on every request, so the master page, the user controls and
        /// the page file all count as dependencies of this page.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_generic_twin_aspx() {
            string[] dependencies;
            // Set on every instance, not only the first one, so that relative paths and the master
            // page file resolve against the Settings folder.
            this.AppRelativeVirtualPath = "~/Settings/Generic_TWin.aspx";
            if ((settings_generic_twin_aspx.__initialized == false)) {
                // The array size must equal the number of entries assigned below. Adding a user
                // control to the page means adding a path here and raising the size, or an
                // IndexOutOfRangeException is thrown on the first construction.
                dependencies = new string[16];
                dependencies[0] = "~/UC/SettingsNeedRestartLegend.ascx";
                dependencies[1] = "~/UC/SettingsBoolean.ascx";
                dependencies[2] = "~/UC/SettingsTimeSpan.ascx";
                dependencies[3] = "~/UC/SubtabMenuGenericSettings.ascx";
                dependencies[4] = "~/UC/MngLevSub.ascx";
                dependencies[5] = "~/UC/ToolBar.ascx";
                dependencies[6] = "~/UC/GeneralMessage.ascx";
                dependencies[7] = "~/UC/PageTitle.ascx";
                dependencies[8] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[9] = "~/WorkingArea.master";
                dependencies[10] = "~/UC/GeneralMessageServiceNeedRestart.ascx";
                dependencies[11] = "~/Settings/Generic_TWin.aspx";
                dependencies[12] = "~/UC/WebApiStats.ascx";
                dependencies[13] = "~/UC/SubtabItem.ascx";
                dependencies[14] = "~/UC/SettingsNumber.ascx";
                dependencies[15] = "~/UC/MenuGeneral.ascx";
                // The wrapped list is stored before the flag is set. Later instances skip this
                // block and read only the stored object.
                settings_generic_twin_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                settings_generic_twin_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// A typed view of the request's profile. The cast throws InvalidCastException if
        /// Context.Profile is of any other type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives page code typed access to the application object as global_asax. As with Profile,
        /// the cast fails if the running application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Every factory in this class follows the same steps. It asks
        /// HttpRuntime.WebObjectActivator for an instance when one is registered, so a
        /// dependency-injection container can supply it, and otherwise constructs the control
        /// directly. The control is stored in the base page field so page code can reach it. It is
        /// then attached with InitializeAsUserControl, which lets the user control build its own
        /// markup in the context of this page. Finally its ID is set, which decides its
        /// naming-container ID and the keys its posted values and view state use.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_subtabmenugenericsettings_ascx __BuildControlSubtabMenuGenericSettings1() {
            uc_subtabmenugenericsettings_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_subtabmenugenericsettings_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_subtabmenugenericsettings_ascx))));
            }
            else {
                @__ctrl = new uc_subtabmenugenericsettings_ascx();
            }
            this.SubtabMenuGenericSettings1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuGenericSettings1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template callback registered for the SubtabsArea placeholder. The master page invokes it
        /// with the container control, and all the work is done in __BuildControlTree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent4(System.Web.UI.Control __ctrl) {
            this.__BuildControlTree(__ctrl);
        }
        
        /// <summary>
        /// This overload takes a plain Control and is distinct from the overload further down that
        /// takes the page type. The call this.__BuildControlTree(this) in FrameworkInitialize picks
        /// the page overload, because settings_generic_twin_aspx is the more specific parameter
        /// type.
        /// </summary>
        private void __BuildControlTree(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Whitespace literals keep the spacing of the page markup around the control, so the
            // rendered HTML matches the source layout.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.Control @__ctrl1 = __ctrl;
            uc_subtabmenugenericsettings_ascx __ctrl2 = this.__BuildControlSubtabMenuGenericSettings1();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the toolbar shown in the ToolbarArea placeholder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_toolbar_ascx __BuildControlToolBar1() {
            uc_toolbar_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new uc_toolbar_ascx();
            }
            this.ToolBar1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            // Turns on the toolbar's page edit commands for this page. The value is set after the
            // ID, while the control is being created, so it is in place before the control's later
            // lifecycle stages.
            @__ctrl.PageEditCommandsVisible = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Template callback for the ToolbarArea placeholder. It delegates to __BuildControlTree1,
        /// which places the single toolbar between two whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            this.__BuildControlTree1(__ctrl);
        }
        
        private void __BuildControlTree1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.Control @__ctrl1 = __ctrl;
            uc_toolbar_ascx __ctrl2 = this.__BuildControlToolBar1();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// The field is named GeneralMessageSystemNeedRestart while the control type is
        /// uc_generalmessageserviceneedrestart_ascx. Page code must use the field name as it
        /// stands.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_generalmessageserviceneedrestart_ascx __BuildControlGeneralMessageSystemNeedRestart() {
            uc_generalmessageserviceneedrestart_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessageserviceneedrestart_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessageserviceneedrestart_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessageserviceneedrestart_ascx();
            }
            this.GeneralMessageSystemNeedRestart = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessageSystemNeedRestart";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the general message control, which is placed in the content area just after the
        /// restart message and receives the same actionfeedback attribute.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the legend shown at the top of the box div, ahead of both setting groups.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_settingsneedrestartlegend_ascx __BuildControlSettingsNeedRestartLegend1() {
            uc_settingsneedrestartlegend_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_settingsneedrestartlegend_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_settingsneedrestartlegend_ascx))));
            }
            else {
                @__ctrl = new uc_settingsneedrestartlegend_ascx();
            }
            this.SettingsNeedRestartLegend1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SettingsNeedRestartLegend1";
            return @__ctrl;
        }

        /// <summary>
        /// Plain web controls such as this Literal are not user controls, so they get
        /// TemplateControl set to this page instead of InitializeAsUserControl. No Text is assigned
        /// here, so the group title is empty unless page code fills it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControlliteralEwsGroupTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalEwsGroupTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalEwsGroupTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the on/off setting editor, which is the first entry inside the first group's
        /// table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_settingsboolean_ascx __BuildControlsettingsBooleanEwsEnabled() {
            uc_settingsboolean_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_settingsboolean_ascx))));
            }
            else {
                @__ctrl = new uc_settingsboolean_ascx();
            }
            this.settingsBooleanEwsEnabled = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "settingsBooleanEwsEnabled";
            return @__ctrl;
        }
        
        /// <summary>
        /// MaxLength caps input at five characters, for example 65535 fits exactly and 100000 does
        /// not. The length limit alone does not check the numeric range.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_settingsnumber_ascx __BuildControlsettingsNumberEwsHttpsPort() {
            uc_settingsnumber_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_settingsnumber_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_settingsnumber_ascx))));
            }
            else {
                @__ctrl = new uc_settingsnumber_ascx();
            }
            this.settingsNumberEwsHttpsPort = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.MaxLength = 5;
            @__ctrl.ID = "settingsNumberEwsHttpsPort";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption literal for the language row. Like the other literals, it is created
        /// with no text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControlliteralEwsLanguageTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalEwsLanguageTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalEwsLanguageTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// ApplyStyleSheetSkin applies any theme skin for DropDownList before the ID is set. No
        /// items are added here, so the list renders empty unless page code binds or adds items.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList __BuildControlddlEwsLanguage() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.ddlEwsLanguage = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ddlEwsLanguage";
            // With AutoPostBack false, changing the selection does not submit the form. The chosen
            // value reaches the server only with the next postback, such as a toolbar save.
            @__ctrl.AutoPostBack = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the heading literal for the second setting group. It is left empty here, like
        /// the other titles.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControlliteralSendingLifeTestNotificationsGroupTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalSendingLifeTestNotificationsGroupTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalSendingLifeTestNotificationsGroupTitle";
            return @__ctrl;
        }

        /// <summary>
        /// All four time-span editors use MaxLength 11. If their accepted format changes, they
        /// should stay in step.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_settingstimespan_ascx __BuildControlsettingsTimeSpanSendingLifeTestPeriod() {
            uc_settingstimespan_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_settingstimespan_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_settingstimespan_ascx))));
            }
            else {
                @__ctrl = new uc_settingstimespan_ascx();
            }
            this.settingsTimeSpanSendingLifeTestPeriod = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.MaxLength = 11;
            @__ctrl.ID = "settingsTimeSpanSendingLifeTestPeriod";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second time-span editor of the second group. It is rendered after the period
        /// editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_settingstimespan_ascx __BuildControlsettingsTimeSpanSendingLifeTestDelay() {
            uc_settingstimespan_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_settingstimespan_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_settingstimespan_ascx))));
            }
            else {
                @__ctrl = new uc_settingstimespan_ascx();
            }
            this.settingsTimeSpanSendingLifeTestDelay = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.MaxLength = 11;
            @__ctrl.ID = "settingsTimeSpanSendingLifeTestDelay";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third time-span editor. It follows the same steps as the other three and is
        /// placed third in the group.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_settingstimespan_ascx __BuildControlsettingsTimeSpanSendingLifeTestRetryTimeout() {
            uc_settingstimespan_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_settingstimespan_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_settingstimespan_ascx))));
            }
            else {
                @__ctrl = new uc_settingstimespan_ascx();
            }
            this.settingsTimeSpanSendingLifeTestRetryTimeout = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.MaxLength = 11;
            @__ctrl.ID = "settingsTimeSpanSendingLifeTestRetryTimeout";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the last time-span editor. It is rendered just before the closing markup of the
        /// second group.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_settingstimespan_ascx __BuildControlsettingsTimeSpanSendingLifeTestRetryDuration() {
            uc_settingstimespan_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_settingstimespan_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_settingstimespan_ascx))));
            }
            else {
                @__ctrl = new uc_settingstimespan_ascx();
            }
            this.settingsTimeSpanSendingLifeTestRetryDuration = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.MaxLength = 11;
            @__ctrl.ID = "settingsTimeSpanSendingLifeTestRetryDuration";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template callback for the ContentArea placeholder, which holds the main form of the
        /// page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            this.__BuildControlTree2(__ctrl);
        }
        
        /// <summary>
        /// Adds markup and controls in order: an inline script, the two message controls, then a
        /// box div holding the legend and two tables of settings. Each literal string ends partway
        /// through an element that a later string closes. Moving or removing a control therefore
        /// means keeping the HTML fragments balanced.
        /// </summary>
        private void __BuildControlTree2(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The script adds a beforeunload listener that calls stopImmediatePropagation, so any
            // beforeunload listeners added to the window after it do not run. On domready it
            // creates a clientDataEntry object in single mode.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r" +
                        "\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        window.addEvent" +
                        "Listener(\'beforeunload\', function (event) {\r\n            event.stopImmediatePro" +
                        "pagation();\r\n        });\r\n\r\n        window.addEvent(\'domready\', function () {\r\n  " +
                        "          var myClientDataEntry = new clientDataEntry(\'single\');\r\n        });\r\n  " +
                        "  </script>\r\n     \r\n    "));
            System.Web.UI.Control @__ctrl1 = __ctrl;
            uc_generalmessageserviceneedrestart_ascx __ctrl2 = this.__BuildControlGeneralMessageSystemNeedRestart();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    "));
            System.Web.UI.Control @__ctrl3 = __ctrl;
            uc_generalmessage_ascx __ctrl4 = this.__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(__ctrl4);
            // Opens div id box, which is closed only in the last literal of this method.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <div id=\"box\">\r\n        "));
            System.Web.UI.Control @__ctrl5 = __ctrl;
            uc_settingsneedrestartlegend_ascx __ctrl6 = this.__BuildControlSettingsNeedRestartLegend1();
            @__parser.AddParsedSubObject(__ctrl6);
            // Opens the first setting group: a table row, a detail blockquote and an h5 that
            // receives the group title literal.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td c" +
                        "lass=\"wdeRecordDetail\">\r\n                    <blockquote class=\"detail\">\r\n           " +
                        "             <h5>\r\n                            "));
            System.Web.UI.Control @__ctrl7 = __ctrl;
            System.Web.UI.WebControls.Literal __ctrl8 = this.__BuildControlliteralEwsGroupTitle();
            @__parser.AddParsedSubObject(__ctrl8);
            // Closes the heading and opens the inner table. The boolean and number editors are
            // added into this table directly.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n                  " +
                        "          "));
            System.Web.UI.Control @__ctrl9 = __ctrl;
            uc_settingsboolean_ascx __ctrl10 = this.__BuildControlsettingsBooleanEwsEnabled();
            @__parser.AddParsedSubObject(__ctrl10);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            System.Web.UI.Control @__ctrl11 = __ctrl;
            uc_settingsnumber_ascx __ctrl12 = this.__BuildControlsettingsNumberEwsHttpsPort();
            @__parser.AddParsedSubObject(__ctrl12);
            // The language row is written out here as a table row: a 16-pixel spacer cell, a
            // header cell for the caption literal and a data cell for the drop-down.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <tr>\r\n                                <td style=" +
                        "\"width: 16px\"></td>\r\n                                <th>\r\n                           " +
                        "         "));
            System.Web.UI.Control @__ctrl13 = __ctrl;
            System.Web.UI.WebControls.Literal __ctrl14 = this.__BuildControlliteralEwsLanguageTitle();
            @__parser.AddParsedSubObject(__ctrl14);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                </th>\r\n                                <td>\r\n" +
                        "                                    "));
            System.Web.UI.Control @__ctrl15 = __ctrl;
            System.Web.UI.WebControls.DropDownList __ctrl16 = this.__BuildControlddlEwsLanguage();
            @__parser.AddParsedSubObject(__ctrl16);
            // Closes the language row and the whole first group, then opens the second group with
            // the same table, blockquote and h5 structure.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n      " +
                        "                  </table>\r\n                    </blockquote>\r\n                " +
                        "</td>\r\n            </tr>\r\n        </table>\r\n        <table class=\"wkaDataEntry" +
                        "\">\r\n            <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n           " +
                        "         <blockquote class=\"detail\">\r\n                        <h5>\r\n              " +
                        "              "));
            System.Web.UI.Control @__ctrl17 = __ctrl;
            System.Web.UI.WebControls.Literal __ctrl18 = this.__BuildControlliteralSendingLifeTestNotificationsGroupTitle();
            @__parser.AddParsedSubObject(__ctrl18);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n                  " +
                        "          "));
            System.Web.UI.Control @__ctrl19 = __ctrl;
            uc_settingstimespan_ascx __ctrl20 = this.__BuildControlsettingsTimeSpanSendingLifeTestPeriod();
            @__parser.AddParsedSubObject(__ctrl20);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            System.Web.UI.Control @__ctrl21 = __ctrl;
            uc_settingstimespan_ascx __ctrl22 = this.__BuildControlsettingsTimeSpanSendingLifeTestDelay();
            @__parser.AddParsedSubObject(__ctrl22);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            System.Web.UI.Control @__ctrl23 = __ctrl;
            uc_settingstimespan_ascx __ctrl24 = this.__BuildControlsettingsTimeSpanSendingLifeTestRetryTimeout();
            @__parser.AddParsedSubObject(__ctrl24);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            System.Web.UI.Control @__ctrl25 = __ctrl;
            uc_settingstimespan_ascx __ctrl26 = this.__BuildControlsettingsTimeSpanSendingLifeTestRetryDuration();
            @__parser.AddParsedSubObject(__ctrl26);
            // Closes the inner table, the blockquote, the outer table and finally the box div that
            // was opened before the legend.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n                    </blockquote>\r\n          " +
                        "      </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Creates the page title control for the PageTitleArea placeholder. It follows the same
        /// activator-or-new steps as the other factories.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_pagetitle_ascx __BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template callback for the PageTitleArea placeholder. It delegates to
        /// __BuildControlTree3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent5(System.Web.UI.Control __ctrl) {
            this.__BuildControlTree3(__ctrl);
        }
        
        private void __BuildControlTree3(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.Control @__ctrl1 = __ctrl;
            uc_pagetitle_ascx __ctrl2 = this.__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// MasterPageFile is set first, and the content templates are only registered here, not
        /// run. The master page later creates its placeholders and calls the template whose name
        /// matches each placeholder ID. A name that matches no placeholder in the master page is an
        /// error when the master is applied.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(settings_generic_twin_aspx __ctrl) {
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            // InitializeCulture runs before any template is registered, so culture settings chosen
            // by the page are in force before any control is created.
            this.InitializeCulture();
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent4));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent5));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // These three literals are whitespace from the page file outside its content sections.
            // The real page content comes only from the four templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Steps run in order: the base setup, then building the tree and registering the
        /// templates, then attaching the shared file dependencies.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(settings_generic_twin_aspx.__fileDependencies);
            // ValidateInput makes later reads of Form, QueryString and Cookies check their values.
            // Input that looks like markup raises HttpRequestValidationException when it is first
            // read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same fixed value for every instance. The runtime uses this hash to tie the
        /// page's control hierarchy to its view state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -157167806;
        }
        
        /// <summary>
        /// The IHttpHandler entry point. All request processing, including the call into
        /// FrameworkInitialize, happens inside the base implementation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
