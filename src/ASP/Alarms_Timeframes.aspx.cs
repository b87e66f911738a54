/*
 * Builds the server control tree for the alarm timeframes settings page, which renders inside the
 * WorkingArea master page. FrameworkInitialize calls __BuildControlTree, which names the master
 * page and registers seven content templates. When the master instantiates a template, its
 * delegate runs the __BuildControl methods; these create the controls, set their IDs and
 * properties, store them in members that are not declared in this class, and append them between
 * pieces of literal markup. The content area pairs a timeframe list grid with detail grids for
 * name, type and period, plus browser script that shows or hides day, week and month inputs based
 * on two selectors. A static file-dependency list is built by the first instance and reused by
 * later ones.
 */
namespace ASP {
    using System;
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
    using Dalvato.Go.Presentation.Web.Settings;


    /// <summary>
    /// Page handler for ~/Settings/Alarms_Timeframes.aspx. IRequiresSessionState gives its requests
    /// read-write session state. The control members it assigns, such as ToolBar1 and
    /// gGridTimeframes, come from the Alarms_Timeframes base rather than from this class.
    /// </summary>
    public class settings_alarms_timeframes_aspx : Alarms_Timeframes, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Set to true by the first constructor once __fileDependencies is filled, so later
        /// instances skip rebuilding the list. Being static, it lasts for the application domain.
        /// </summary>
        static bool __initialized;

        /// <summary>
        /// Wrapped form of the 23 virtual paths listed in the constructor.
        /// GetWrappedFileDependencies produces it, and each instance hands it to
        /// AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_alarms_timeframes_aspx() {
            string[] dependencies;
            // Gives the page its app-relative path, which the framework uses as the base for
            // resolving ~ and relative URLs for this page.
            this.AppRelativeVirtualPath = "~/Settings/Alarms_Timeframes.aspx";
            if ((ASP.settings_alarms_timeframes_aspx.__initialized == false)) {
                // 23 entries: 21 user controls under ~/UC, the page file itself at index 16 and
                // the master page at index 17. The list names more controls than this class builds
                // directly; GenericRadio and PopupStartStop, for example, have no builder below,
                // so an entry here does not imply a builder.
                dependencies = new string[23];
                dependencies[0] = "~/UC/GenericCheckBox.ascx";
                dependencies[1] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[2] = "~/UC/GenericLiteral.ascx";
                dependencies[3] = "~/UC/GenericContainer.ascx";
                dependencies[4] = "~/UC/GenericDirectOutput.ascx";
                dependencies[5] = "~/UC/GenericRadio.ascx";
                dependencies[6] = "~/UC/MngLevSub.ascx";
                dependencies[7] = "~/UC/GenericText.ascx";
                dependencies[8] = "~/UC/GenericSelect.ascx";
                dependencies[9] = "~/UC/ToolBar.ascx";
                dependencies[10] = "~/UC/SubtabItem.ascx";
                dependencies[11] = "~/UC/WebApiStats.ascx";
                dependencies[12] = "~/UC/GeneralMessage.ascx";
                dependencies[13] = "~/UC/PopupStartStop.ascx";
                dependencies[14] = "~/UC/PageTitle.ascx";
                dependencies[15] = "~/UC/LiteralPageJsonStartupData.ascx";
                dependencies[16] = "~/Settings/Alarms_Timeframes.aspx";
                dependencies[17] = "~/WorkingArea.master";
                dependencies[18] = "~/UC/MenuGeneral.ascx";
                dependencies[19] = "~/UC/SubtabMenuSettingsAlarms.ascx";
                dependencies[20] = "~/UC/GenericTextArea.ascx";
                dependencies[21] = "~/UC/GenericTextBox.ascx";
                dependencies[22] = "~/UC/GenericGrid.ascx";
                // Wraps the paths first and sets the flag afterwards, so the flag is not true
                // while __fileDependencies is still null.
                ASP.settings_alarms_timeframes_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.settings_alarms_timeframes_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the request's profile. The cast passes null through but throws
        /// InvalidCastException if the configured profile is a class other than DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Typed view of the running HttpApplication as global_asax, the class behind Global.asax.
        /// The cast throws InvalidCastException if the application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Template for the master's ScriptArea placeholder. It adds one literal with two script
        /// tags that load offlinenetworks.js and visualCalendar.js from the site root. The
        /// ContentArea script calls offlineNetworkExt.Helpers.initialize at domready and expects
        /// that object to exist by then.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlScript1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/offlinenet" +
                        "works.js\"></script> \r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" s" +
                        "rc=\"/script/js/visualCalendar.js\"></script> \r\n"));
        }

        /// <summary>
        /// Creates the toolbar user control. Like the other user-control builders below, it asks
        /// HttpRuntime.WebObjectActivator for an instance when one is registered, so a
        /// dependency-injection container can supply it, and falls back to the plain constructor
        /// otherwise. The provider's result is cast, so an object of another type throws. The
        /// instance is stored in ToolBar1 before InitializeAsUserControl ties it to this.Page; it
        /// then gets its ID and properties.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_toolbar_ascx __BuildControlToolBar1() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_toolbar_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_toolbar_ascx))));
            }
            else {
                __ctrl = new ASP.uc_toolbar_ascx();
            }
            this.ToolBar1 = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            // ToolBar1 is also the prefix of the ids the ContentArea script looks up,
            // 'ToolBar1$ilbEdit' and 'ToolBar1$ilbAdd'. If this ID were renamed, the script's
            // existence check would fail and skip wiring its Edit and Add click handlers.
            __ctrl.ID = "ToolBar1";
            __ctrl.PageEditCommandsVisible = true;
            __ctrl.RecordEditCommandsVisible = true;
            return __ctrl;
        }

        /// <summary>
        /// Template for ToolbarArea, which wraps the toolbar in line-break literals. The whitespace
        /// literals here and throughout only reproduce the spacing of the page markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.Control __ctrl1 = __ctrl;
            ASP.uc_toolbar_ascx __ctrl2 = this.__BuildControlToolBar1();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Template for TopForm, which receives just a line break, so this page contributes no
        /// controls to that area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControltopForm(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// A plain Literal, not a user control, so it gets TemplateControl = this instead of
        /// InitializeAsUserControl. Its Text is not set in this class, and the literal renders
        /// nothing while Text is empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControlmodalPopupCSSLink() {
            System.Web.UI.WebControls.Literal __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.modalPopupCSSLink = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "modalPopupCSSLink";
            return __ctrl;
        }

        /// <summary>
        /// Template for CssArea, which adds modalPopupCSSLink and then an inline style block. The
        /// timePosition classes place elements on a two-row, three-column grid. The first digit
        /// picks the row: 0 is at top 0px and 1 at top 40px. The second digit picks the column: 0
        /// is at left 0 and 100px wide, 1 is a 20px bold centred symbol cell at left 110px, and 2
        /// is at left 140px and 100px wide. For example, timePosition12 is at top 40px, left 140px.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlcssContent(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.Control __ctrl1 = __ctrl;
            System.Web.UI.WebControls.Literal __ctrl2 = this.__BuildControlmodalPopupCSSLink();
            __parser.AddParsedSubObject(__ctrl2);
            // timePosition11 first shares the top 0px rule with timePosition01, and a later rule
            // then sets top 40px. At equal specificity the later rule wins, so it sits on the
            // second row. Likewise, timePanel declares width twice and the later 100px applies,
            // not 300px.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style media=\"screen\" type=\"text/css\">\r\n        .timePosition00 {\r\n        " +
                        "    position: absolute;\r\n            top: 0px;\r\n            left: 0px;\r\n      " +
                        "      width: 100px;\r\n        }\r\n\r\n        .timePosition01, .timePosition11 {\r\n  " +
                        "          position: absolute;\r\n            top: 0px;\r\n            left: 110px;" +
                        "\r\n            font-size: 12px;\r\n            font-weight: bold;\r\n          " +
                        "  width: 20px;\r\n            text-align: center;\r\n        }\r\n\r\n        .timePosition" +
                        "02 {\r\n            position: absolute;\r\n            top: 0px;\r\n            left: 1" +
                        "40px;\r\n            width: 100px;\r\n        }\r\n\r\n        .timePosition10 {\r\n       " +
                        "     position: absolute;\r\n            top: 40px;\r\n            left: 0px;\r\n     " +
                        "       width: 100px;\r\n        }\r\n\r\n        .timePosition11 {\r\n            top: 40px;" +
                        "\r\n        }\r\n\r\n        .timePosition12 {\r\n            position: absolute;\r\n  " +
                        "          top: 40px;\r\n            left: 140px;\r\n            width: 100px;\r\n   " +
                        "     }\r\n\r\n        .timePanel {\r\n            position: relative;\r\n            wi" +
                        "dth: 300px;\r\n            height: 70px;\r\n            margin: 0;\r\n            pad" +
                        "ding: 0;\r\n            width: 100px;\r\n        }\r\n\r\n        .timeDaySelector {\r\n       " +
                        "     width: 60px;\r\n        }\r\n    </style>\r\n"));
        }

        /// <summary>
        /// Builds LiteralJsStartupData, which is added at the top of ContentArea ahead of the
        /// inline scripts. Those scripts read startUpData.isOffline at domready, so this control's
        /// output is expected to define startUpData.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_literalpagejsonstartupdata_ascx __BuildControlLiteralJsStartupData() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_literalpagejsonstartupdata_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_literalpagejsonstartupdata_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_literalpagejsonstartupdata_ascx))));
            }
            else {
                __ctrl = new ASP.uc_literalpagejsonstartupdata_ascx();
            }
            this.LiteralJsStartupData = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "LiteralJsStartupData";
            return __ctrl;
        }

        /// <summary>
        /// Builds the message control. ExtraCssClass is passed through
        /// IAttributeAccessor.SetAttribute as a string attribute rather than assigned as a
        /// property, so how "actionfeedback" takes effect depends on the control's own attribute
        /// handling.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_generalmessage_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generalmessage_ascx))));
            }
            else {
                __ctrl = new ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return __ctrl;
        }

        /// <summary>
        /// Creates an h5 element with new rather than through WebObjectActivator, as
        /// GroupDetailsTitle is created. Its heading text is not set in this class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlGroupsListTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.GroupsListTitle = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "GroupsListTitle";
            return __ctrl;
        }

        /// <summary>
        /// One of the two list columns, bound to FieldName "Name" with IsActive as its
        /// DisablingFieldName. It is the column marked Selectable; the description column has
        /// neither setting.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generictext_ascx __BuildControlcolGroupName() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_generictext_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generictext_ascx))));
            }
            else {
                __ctrl = new ASP.uc_generictext_ascx();
            }
            this.colGroupName = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "colGroupName";
            __ctrl.FieldName = "Name";
            __ctrl.DisablingFieldName = "IsActive";
            __ctrl.Selectable = true;
            // Whitespace from the markup becomes a child literal of the column control.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            return __ctrl;
        }

        /// <summary>
        /// Second list column, bound to the Description field. HasHtmlLabel is false here, as it is
        /// on ltdo.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericliteral_ascx __BuildControlcolGroupDescription() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_genericliteral_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericliteral_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericliteral_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericliteral_ascx();
            }
            this.colGroupDescription = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "colGroupDescription";
            __ctrl.FieldName = "Description";
            __ctrl.HasHtmlLabel = false;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            return __ctrl;
        }

        /// <summary>
        /// Row container for the list grid. It sets IdFieldName to "Id", ShowHeader to true and
        /// RowDisabledCssClass to "disabled". Children are appended in markup order, name column
        /// first and then description.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericcontainer_ascx __BuildControlgroupContainer() {
            System.Web.UI.IParserAccessor __parser;
            ASP.uc_generictext_ascx __ctrl1;
            ASP.uc_genericliteral_ascx __ctrl2;

            ASP.uc_genericcontainer_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericcontainer_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericcontainer_ascx();
            }
            this.groupContainer = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "groupContainer";
            __ctrl.IdFieldName = "Id";
            __ctrl.ShowHeader = true;
            __ctrl.RowDisabledCssClass = "disabled";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            // __parser1 is the same container object as __parser, reached by implicit conversion
            // instead of a cast, so both add to the same child list.
            global::System.Web.UI.IParserAccessor __parser1 = __ctrl;
            __ctrl1 = this.__BuildControlcolGroupName();
            __parser1.AddParsedSubObject(__ctrl1);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            __ctrl2 = this.__BuildControlcolGroupDescription();
            __parser1.AddParsedSubObject(__ctrl2);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            return __ctrl;
        }

        /// <summary>
        /// Top-level list grid, and the one grid here with IsList set to true;
        /// gGridTimeframesDetails and gGridExtra leave it at its default. Its one user-control
        /// child is groupContainer.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericgrid_ascx __BuildControlgGridTimeframes() {
            System.Web.UI.IParserAccessor __parser;
            ASP.uc_genericcontainer_ascx __ctrl1;

            ASP.uc_genericgrid_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericgrid_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericgrid_ascx();
            }
            this.gGridTimeframes = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "gGridTimeframes";
            __ctrl.IsList = true;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::System.Web.UI.IParserAccessor __parser1 = __ctrl;
            __ctrl1 = this.__BuildControlgroupContainer();
            __parser1.AddParsedSubObject(__ctrl1);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            return __ctrl;
        }

        /// <summary>
        /// Connector control built with an ID and no other settings. ContentArea places it at the
        /// start of the detail cell, right after the list cell closes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericclientserverconnector_ascx __BuildControlGenericClientServerConnector1() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_genericclientserverconnector_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericclientserverconnector_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericclientserverconnector_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericclientserverconnector_ascx();
            }
            this.GenericClientServerConnector1 = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "GenericClientServerConnector1";
            return __ctrl;
        }

        /// <summary>
        /// Heading for the detail side, built the same way as GroupsListTitle.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlGroupDetailsTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.GroupDetailsTitle = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "GroupDetailsTitle";
            return __ctrl;
        }

        /// <summary>
        /// Header label shown beside cName in GenericContainer2. Its text is not set in this class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generictext_ascx __BuildControllblName() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_generictext_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generictext_ascx))));
            }
            else {
                __ctrl = new ASP.uc_generictext_ascx();
            }
            this.lblName = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.IsHeader = true;
            __ctrl.ID = "lblName";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            return __ctrl;
        }

        /// <summary>
        /// Detail textbox for the same Name field that the list column shows, with Span 2. The
        /// ContentArea script looks it up as 'cName' and drops any handlers already on it with
        /// removeEvents. On keydown with code 13 (Enter), the script logs to the console and stops
        /// the event's propagation, so Enter in this box does not bubble up to handlers on ancestor
        /// elements.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generictextbox_ascx __BuildControlcName() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_generictextbox_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_generictextbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generictextbox_ascx))));
            }
            else {
                __ctrl = new ASP.uc_generictextbox_ascx();
            }
            this.cName = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "cName";
            __ctrl.Span = ((byte)(2));
            __ctrl.FieldName = "Name";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            return __ctrl;
        }

        /// <summary>
        /// First detail row, with class "inputtext", holding the name label and textbox.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericcontainer_ascx __BuildControlGenericContainer2() {
            System.Web.UI.IParserAccessor __parser;
            ASP.uc_generictext_ascx __ctrl1;
            ASP.uc_generictextbox_ascx __ctrl2;

            ASP.uc_genericcontainer_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericcontainer_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericcontainer_ascx();
            }
            this.GenericContainer2 = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "GenericContainer2";
            __ctrl.RowCssClass = "inputtext";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            global::System.Web.UI.IParserAccessor __parser1 = __ctrl;
            __ctrl1 = this.__BuildControllblName();
            __parser1.AddParsedSubObject(__ctrl1);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            __ctrl2 = this.__BuildControlcName();
            __parser1.AddParsedSubObject(__ctrl2);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            return __ctrl;
        }

        /// <summary>
        /// Header label for the type row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generictext_ascx __BuildControllblType() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_generictext_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generictext_ascx))));
            }
            else {
                __ctrl = new ASP.uc_generictext_ascx();
            }
            this.lblType = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.IsHeader = true;
            __ctrl.ID = "lblType";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            return __ctrl;
        }

        /// <summary>
        /// Type selector whose option values come from Id and whose text comes from Name. The
        /// script branches on selectedIndex, not on value: index 0 is treated as day, 1 as week and
        /// any other index as month, so the layout follows the option order of the bound list. The
        /// script also disables this select when the toolbar's Edit button is clicked and
        /// re-enables it on Add, so the type cannot be changed in the browser while an existing
        /// record is being edited.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericselect_ascx __BuildControlcType() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_genericselect_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericselect_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericselect_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericselect_ascx();
            }
            this.cType = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "cType";
            __ctrl.PropertyKey = "Id";
            __ctrl.PropertyToDisplay = "Name";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            return __ctrl;
        }

        /// <summary>
        /// Period selector, bound the same way as cType. For week or month types, selectedIndex 0
        /// places from-day at timePosition00, to-day at 10, fromTime at 02 and toTime at 12, so
        /// each row reads day then time, and the B symbols show. Any other index puts to-day at 02
        /// and fromTime at 10, so row one holds the two days and row two the two times, with the A
        /// symbols shown.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericselect_ascx __BuildControlcContinuous() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_genericselect_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericselect_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericselect_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericselect_ascx();
            }
            this.cContinuous = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "cContinuous";
            __ctrl.PropertyKey = "Id";
            __ctrl.PropertyToDisplay = "Name";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            return __ctrl;
        }

        /// <summary>
        /// Second detail row, with class "inputarea", holding the type label and both selectors, so
        /// type and period share one row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericcontainer_ascx __BuildControlGenericContainer3() {
            System.Web.UI.IParserAccessor __parser;
            ASP.uc_generictext_ascx __ctrl1;
            ASP.uc_genericselect_ascx __ctrl2;

            ASP.uc_genericcontainer_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericcontainer_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericcontainer_ascx();
            }
            this.GenericContainer3 = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "GenericContainer3";
            __ctrl.RowCssClass = "inputarea";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            global::System.Web.UI.IParserAccessor __parser1 = __ctrl;
            __ctrl1 = this.__BuildControllblType();
            __parser1.AddParsedSubObject(__ctrl1);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            __ctrl2 = this.__BuildControlcType();
            __parser1.AddParsedSubObject(__ctrl2);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            // The script hides this selector when type index 0 (day) is chosen, through the
            // hideDay list, and shows it again for week and month.
            ASP.uc_genericselect_ascx __ctrl3 = this.__BuildControlcContinuous();
            __parser1.AddParsedSubObject(__ctrl3);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            return __ctrl;
        }

        /// <summary>
        /// Detail grid holding the name row and then the type row. IsList is not set here, unlike
        /// on gGridTimeframes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericgrid_ascx __BuildControlgGridTimeframesDetails() {
            System.Web.UI.IParserAccessor __parser;
            ASP.uc_genericcontainer_ascx __ctrl1;
            ASP.uc_genericcontainer_ascx __ctrl2;

            ASP.uc_genericgrid_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericgrid_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericgrid_ascx();
            }
            this.gGridTimeframesDetails = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "gGridTimeframesDetails";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            global::System.Web.UI.IParserAccessor __parser1 = __ctrl;
            __ctrl1 = this.__BuildControlGenericContainer2();
            __parser1.AddParsedSubObject(__ctrl1);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            __ctrl2 = this.__BuildControlGenericContainer3();
            __parser1.AddParsedSubObject(__ctrl2);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            return __ctrl;
        }

        /// <summary>
        /// Direct-output control with HasHtmlLabel false. It is the one user control inside
        /// gcDirect.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericdirectoutput_ascx __BuildControlltdo() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_genericdirectoutput_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericdirectoutput_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericdirectoutput_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericdirectoutput_ascx();
            }
            this.ltdo = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "ltdo";
            __ctrl.HasHtmlLabel = false;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            return __ctrl;
        }

        /// <summary>
        /// Single-row container for ltdo, sharing the "inputarea" row class with GenericContainer3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericcontainer_ascx __BuildControlgcDirect() {
            System.Web.UI.IParserAccessor __parser;
            ASP.uc_genericdirectoutput_ascx __ctrl1;

            ASP.uc_genericcontainer_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericcontainer_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericcontainer_ascx();
            }
            this.gcDirect = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "gcDirect";
            __ctrl.RowCssClass = "inputarea";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            global::System.Web.UI.IParserAccessor __parser1 = __ctrl;
            __ctrl1 = this.__BuildControlltdo();
            __parser1.AddParsedSubObject(__ctrl1);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            return __ctrl;
        }

        /// <summary>
        /// Third grid, which wraps gcDirect. It is placed after gGridTimeframesDetails inside the
        /// same left-floated div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_genericgrid_ascx __BuildControlgGridExtra() {
            System.Web.UI.IParserAccessor __parser;
            ASP.uc_genericcontainer_ascx __ctrl1;

            ASP.uc_genericgrid_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_genericgrid_ascx))));
            }
            else {
                __ctrl = new ASP.uc_genericgrid_ascx();
            }
            this.gGridExtra = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "gGridExtra";
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            global::System.Web.UI.IParserAccessor __parser1 = __ctrl;
            __ctrl1 = this.__BuildControlgcDirect();
            __parser1.AddParsedSubObject(__ctrl1);
            __parser1.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            return __ctrl;
        }

        /// <summary>
        /// Template for ContentArea, the main body. Children go in this order: startup data, the
        /// offline init script, the timeframe form script and the message control. A two-cell table
        /// follows: the left cell holds the list title and list grid, and the right cell holds the
        /// connector, the detail title, the details grid and the extra grid.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n     "));
            System.Web.UI.Control __ctrl1 = __ctrl;
            ASP.uc_literalpagejsonstartupdata_ascx __ctrl2 = this.__BuildControlLiteralJsStartupData();
            __parser.AddParsedSubObject(__ctrl2);
            // Second script block, written with MooTools ($, addEvent, domready).
            // update_kind_details_visibility runs once at domready and again whenever cType or
            // cContinuous changes. For a day type it hides the week and month day pickers,
            // cContinuous and panelSymbol1, puts fromTime at timePosition00 and toTime at 02, and
            // shows the A symbols. For a week type it hides the month pickers and shows the week
            // ones plus panelSymbol1; a month type does the reverse.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n" +
                        "            //<![CDATA[\r\n" +
                        "\r\n" +
                        "               window.addEvent('domready', function () {\r\n" +
                        "                   offlineNetworkExt.Helpers.initialize(startUpData.isOffline);\r\n" +
                        "               });\r\n" +
                        "\r\n" +
                        "            //]]>\r\n" +
                        "    </script>\r\n" +
                        "\r\n" +
                        "    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n" +
                        "        //<![CDATA[\r\n" +
                        "        function setSymbolVisibility(first) {\r\n" +
                        "            if (first) {\r\n" +
                        "                $('Symbol0A').style.display = '';\r\n" +
                        "                $('Symbol0B').style.display = 'none';\r\n" +
                        "                $('Symbol1A').style.display = '';\r\n" +
                        "                $('Symbol1B').style.display = 'none';\r\n" +
                        "            } else {\r\n" +
                        "                $('Symbol0A').style.display = 'none';\r\n" +
                        "                $('Symbol0B').style.display = '';\r\n" +
                        "                $('Symbol1A').style.display = 'none';\r\n" +
                        "                $('Symbol1B').style.display = '';\r\n" +
                        "            }\r\n" +
                        "        }\r\n" +
                        "\r\n" +
                        "        var myClientDataEntry;\r\n" +
                        "\r\n" +
                        "        window.addEvent('domready', function () {\r\n" +
                        "\r\n" +
                        "            if (window.ie == true && $('ToolBar1$ilbEdit')) {\r\n" +
                        "                $('ToolBar1$ilbEdit').addEvent('click', function () { $('cType').disabled = true; });\r\n" +
                        "                $('ToolBar1$ilbAdd').addEvent('click', function () { $('cType').disabled = false; });\r\n" +
                        "            }\r\n" +
                        "            var myClientDataEntry = new clientDataEntry('list');\r\n" +
                        "\r\n" +
                        "            if (window.ie == null && $('ToolBar1$ilbEdit')) {\r\n" +
                        "                $('ToolBar1$ilbEdit').addEvent('click', function () { $('cType').disabled = true; });\r\n" +
                        "                $('ToolBar1$ilbAdd').addEvent('click', function () { $('cType').disabled = false; });\r\n" +
                        "            }\r\n" +
                        "\r\n" +
                        "            var visDay = new Array();\r\n" +
                        "            var visWeek = new Array('wFromDayWeek', 'wToDayWeek', 'panelSymbol1');\r\n" +
                        "            var visMonth = new Array('mFromDayMonth', 'mToDayMonth', 'panelSymbol1');\r\n" +
                        "\r\n" +
                        "            var hideDay = new Array('wFromDayWeek', 'wToDayWeek', 'mFromDayMonth', 'mToDayMonth', 'cContinuous', 'panelSymbol1');\r\n" +
                        "            var hideWeek = new Array('mFromDayMonth', 'mToDayMonth');\r\n" +
                        "            var hideMonth = new Array('wFromDayWeek', 'wToDayWeek');\r\n" +
                        "\r\n" +
                        "            function setVisibility(array, value) {\r\n" +
                        "                for (i = 0; i < array.length; i++) {\r\n" +
                        "                    $(array[i]).style.display = value;\r\n" +
                        "                }\r\n" +
                        "            }\r\n" +
                        "\r\n" +
                        "            function update_kind_details_visibility() {\r\n" +
                        "                var selectedType = $('cType').selectedIndex;\r\n" +
                        "                var selectedPeriod = $('cContinuous').selectedIndex;\r\n" +
                        "\r\n" +
                        "                if (selectedType == 0) {//day\r\n" +
                        "                    setVisibility(hideDay, 'none');\r\n" +
                        "                    setVisibility(visDay, '');\r\n" +
                        "\r\n" +
                        "                    $('fromTime').className = 'timePosition00';\r\n" +
                        "                    $('toTime').className = 'timePosition02';\r\n" +
                        "\r\n" +
                        "                    setSymbolVisibility(true);\r\n" +
                        "                }\r\n" +
                        "\r\n" +
                        "                else if (selectedType == 1) {// Week\r\n" +
                        "                    setVisibility(hideWeek, 'none');\r\n" +
                        "                    setVisibility(visWeek, '');\r\n" +
                        "\r\n" +
                        "                    $('wFromDayWeek').className = 'timePosition00';\r\n" +
                        "                    $('toTime').className = 'timePosition12';\r\n" +
                        "                    if (selectedPeriod == 0) {\r\n" +
                        "                        $('wToDayWeek').className = 'timePosition10';\r\n" +
                        "                        $('fromTime').className = 'timePosition02';\r\n" +
                        "                        setSymbolVisibility(false);\r\n" +
                        "                    }\r\n" +
                        "                    else {\r\n" +
                        "                        $('wToDayWeek').className = 'timePosition02';\r\n" +
                        "                        $('fromTime').className = 'timePosition10';\r\n" +
                        "                        setSymbolVisibility(true);\r\n" +
                        "                    }\r\n" +
                        "                    $('cContinuous').style.display = '';\r\n" +
                        "                }\r\n" +
                        "                else {// Month\r\n" +
                        "                    setVisibility(hideMonth, 'none');\r\n" +
                        "                    setVisibility(visMonth, '');\r\n" +
                        "                    $('mFromDayMonth').className = 'timePosition00';\r\n" +
                        "                    $('toTime').className = 'timePosition12';\r\n" +
                        "                    if (selectedPeriod == 0) {\r\n" +
                        "                        $('mToDayMonth').className = 'timePosition10';\r\n" +
                        "                        $('fromTime').className = 'timePosition02';\r\n" +
                        "                        setSymbolVisibility(false);\r\n" +
                        "                    }\r\n" +
                        "                    else {\r\n" +
                        "                        $('mToDayMonth').className = 'timePosition02';\r\n" +
                        "                        $('fromTime').className = 'timePosition10';\r\n" +
                        "                        setSymbolVisibility(true);\r\n" +
                        "                    }\r\n" +
                        "                    $('cContinuous').style.display = '';\r\n" +
                        "                }\r\n" +
                        "            }\r\n" +
                        "\r\n" +
                        "            update_kind_details_visibility();\r\n" +
                        "\r\n" +
                        "            $('cType').addEvent('change', update_kind_details_visibility);\r\n" +
                        "            $('cContinuous').addEvent('change', update_kind_details_visibility);\r\n" +
                        "\r\n" +
                        "\r\n" +
                        "            $('cName').removeEvents();\r\n" +
                        "            $('cName').addEvent('keydown', function (e) {\r\n" +
                        "                \r\n" +
                        "                if (e && e.code == 13) {\r\n" +
                        "                     \r\n" +
                        "                    console.log('enter detected');\r\n" +
                        "                    e.stopPropagation();\r\n" +
                        "                }\r\n" +
                        "            });\r\n" +
                        "\r\n" +
                        "            var calendarChangesElementsArray = new Array(\r\n" +
                        "                'wFromDayWeek', 'wToDayWeek', 'mFromDayMonth', 'mToDayMonth',\r\n" +
                        "                'cType', 'cContinuous', 'cFromTimeH', 'cFromTimeM', 'cToTimeH', 'cToTimeM'\r\n" +
                        "            ); \r\n" +
                        "\r\n" +
                        "            \r\n" +
                        "            for (i = 0; i < calendarChangesElementsArray.length; i++) {\r\n" +
                        "                $(calendarChangesElementsArray[i]).addEvent('change', delayedOnCalendarInputChange.pass(50, this));\r\n" +
                        "            }\r\n" +
                        "\r\n" +
                        "            function delayedOnCalendarInputChange(delay) {\r\n" +
                        "                calendarInputChangeTimeDelay = delay || 0;\r\n" +
                        "                \r\n" +
                        "                if ($chk(this.redraw_ticket)) { $clear(this.redraw_ticket); };\r\n" +
                        "                this.redraw_ticket = onCalendarInputChange.delay(calendarInputChangeTimeDelay, this);\r\n" +
                        "            }\r\n" +
                        "          \r\n" +
                        "            function onCalendarInputChange() {\r\n" +
                        "                var type = $('cType').value;\r\n" +
                        "                var continuous = $('cContinuous').value;\r\n" +
                        "                var fromTimeH = $('cFromTimeH').value;\r\n" +
                        "                var fromTimeM = $('cFromTimeM').value;\r\n" +
                        "                var toTimeH = $('cToTimeH').value;\r\n" +
                        "                var toTimeM = $('cToTimeM').value;\r\n" +
                        "                var fromDayWeek = $('wFromDayWeek').value;\r\n" +
                        "                var toDayWeek = $('wToDayWeek').value;\r\n" +
                        "                var fromDayMonth = $('mFromDayMonth').value;\r\n" +
                        "                var toDayMonth = $('mToDayMonth').value;\r\n" +
                        "            }\r\n" +
                        "\r\n" +
                        "        });\r\n" +
                        "        //]]>\r\n" +
                        "    </script>\r\n" +
                        "\r\n" +
                        "    "));
            // The script above also wires change handlers on ten inputs (the four day pickers,
            // both selectors and the four hour and minute boxes) to delayedOnCalendarInputChange,
            // with 50 bound as the delay by pass. Each call clears any pending timer held in
            // this.redraw_ticket and schedules onCalendarInputChange afresh, so three changes
            // within 50 ms end in one call. The function is referenced in the loop before its
            // declaration, which works because declarations are hoisted inside the domready
            // callback.
            ASP.uc_generalmessage_ascx __ctrl3 = this.__BuildControlGeneralMessage1();
            __parser.AddParsedSubObject(__ctrl3);
            // Opens the page layout: a div and a wkaDataEntry table whose first cell, with class
            // wdeRecordList, is fixed at 400px wide and holds the list blockquote.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxSettingsAccountsGroups\">\r\n        <table class=\"wkaDataEntry" +
                        "\">\r\n            <tr>\r\n                <td class=\"wdeRecordList\" style=\"width: 4" +
                        "00px\">\r\n                    <blockquote id=\"boxAccountGroupList\" class=\"list\">" +
                        "\r\n                        "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl4 = this.__BuildControlGroupsListTitle();
            __parser.AddParsedSubObject(__ctrl4);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            ASP.uc_genericgrid_ascx __ctrl5 = this.__BuildControlgGridTimeframes();
            __parser.AddParsedSubObject(__ctrl5);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n                <td" +
                        " class=\"wdeRecordDetail\">\r\n                    "));
            // The connector opens the wdeRecordDetail cell ahead of the detail blockquote, so it
            // renders outside boxAccountGroupDetail.
            ASP.uc_genericclientserverconnector_ascx __ctrl6 = this.__BuildControlGenericClientServerConnector1();
            __parser.AddParsedSubObject(__ctrl6);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <blockquote id=\"boxAccountGroupDetail\" class=\"detai" +
                        "l\" style=\"width:100%;float:left\">\r\n                        "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl7 = this.__BuildControlGroupDetailsTitle();
            __parser.AddParsedSubObject(__ctrl7);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        \r\n                                <div style=\"f" +
                        "loat:left\">\r\n                                    "));
            // The details and extra grids both sit in one left-floated div inside the full-width
            // detail blockquote, details grid first.
            ASP.uc_genericgrid_ascx __ctrl8 = this.__BuildControlgGridTimeframesDetails();
            __parser.AddParsedSubObject(__ctrl8);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            ASP.uc_genericgrid_ascx __ctrl9 = this.__BuildControlgGridExtra();
            __parser.AddParsedSubObject(__ctrl9);
            // Closes the div, blockquote, cell, row, table and outer div opened by the earlier
            // literals. The markup split across this method's literals has to stay balanced around
            // the controls inserted between the pieces.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </div>\r\n                    </blockquote>\r\n" +
                        "                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }

        /// <summary>
        /// Builds the alarms sub-tab menu, setting nothing but its ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_subtabmenusettingsalarms_ascx __BuildControlSubtabMenuSettingsAlarms1() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_subtabmenusettingsalarms_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_subtabmenusettingsalarms_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_subtabmenusettingsalarms_ascx))));
            }
            else {
                __ctrl = new ASP.uc_subtabmenusettingsalarms_ascx();
            }
            this.SubtabMenuSettingsAlarms1 = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "SubtabMenuSettingsAlarms1";
            return __ctrl;
        }

        /// <summary>
        /// Template for SubtabsArea, which holds that menu.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent4(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.Control __ctrl1 = __ctrl;
            ASP.uc_subtabmenusettingsalarms_ascx __ctrl2 = this.__BuildControlSubtabMenuSettingsAlarms1();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Builds the page title control, setting nothing but its ID; the title text is not set in
        /// this class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_pagetitle_ascx __BuildControlPageTitle1() {
            System.Web.UI.IParserAccessor __parser;

            ASP.uc_pagetitle_ascx __ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((ASP.uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_pagetitle_ascx))));
            }
            else {
                __ctrl = new ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = __ctrl;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "PageTitle1";
            return __ctrl;
        }

        /// <summary>
        /// Template for PageTitleArea, which holds PageTitle1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent5(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.Control __ctrl1 = __ctrl;
            ASP.uc_pagetitle_ascx __ctrl2 = this.__BuildControlPageTitle1();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Sets up the page rather than building its controls at once. It names the master page,
        /// calls InitializeCulture, then registers seven templates by placeholder name. The builder
        /// delegates run later, when the master instantiates its placeholders, so members such as
        /// gGridTimeframes stay null until then. Each name has to match a ContentPlaceHolder ID in
        /// WorkingArea.master, or ASP.NET raises an error.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(settings_alarms_timeframes_aspx __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            // MasterPageFile has to be assigned this early, because ASP.NET rejects changes to it
            // after the PreInit stage.
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            // InitializeCulture runs before any template is registered or built, so any culture it
            // applies is in place when the controls are created.
            this.InitializeCulture();
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlScript1)));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControltopForm)));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlcssContent)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent4)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
            // These literals are the whitespace between the page's top-level directives and its
            // Content blocks; the visible markup comes from the templates.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Runs as the page starts up. base.FrameworkInitialize runs first, then the control tree
        /// is built, then the shared file dependencies are added, and last Request.ValidateInput
        /// turns on request validation. After that, reading form, query string or cookie values
        /// that look like markup raises HttpRequestValidationException.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.settings_alarms_timeframes_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed value identifying this page type. The framework folds it into view-state
            // validation, so it has to stay the same between the response that rendered a form and
            // that form's postback.
            return 282841037;
        }

        /// <summary>
        /// Handles the request by passing straight to the base Page pipeline.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
