/*
 * Builds and renders a settings page that sits inside the WorkingArea master page and fills seven
 * of its content areas: a stylesheet literal, a script include, a sub-tab menu, a toolbar, a popup
 * frame, a page title and a large form. Each request enters through FrameworkInitialize, which
 * calls __BuildControlTree, and that method registers one template builder per area. Each builder
 * calls small factory methods that create a control, store it in a page field and give it an ID.
 * The form's controls are added in a fixed order, and __RenderContent3 draws them by their
 * position in that order while it writes the table layout and a client script. That script wires
 * up recipient validation, sender copying and three test panels. A static flag and a static
 * dependency object are set by the first instance constructed and are shared by every later
 * instance.
 */
namespace ASP {
    
    
    /// <summary>
    /// The page type inherits its form logic from Generic_Alarms. IRequiresSessionState gives its
    /// requests read and write access to session state, and IHttpHandler lets the runtime hand
    /// requests to it through ProcessRequest.
    /// </summary>
    public class settings_generic_alarms_aspx : Dalvato.Go.Presentation.Web.Settings.Generic_Alarms, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_generic_alarms_aspx() {
            // The app-relative path is set on every construction, before the one-time block, so
            // each instance knows its own virtual location. The same path appears again as entry
            // 11 of the dependency list below.
            base.AppRelativeVirtualPath = "~/Settings/Generic_Alarms.aspx";
            // Only an instance that finds the static flag still false builds the dependency list.
            // Once the flag is set, every later instance skips the array and reuses the stored
            // object.
            if ((global::ASP.settings_generic_alarms_aspx.__initialized == false)) {
                string[] dependencies;
                // Twenty-two slots, filled by index 0 through 21: the master page, this page's own
                // .aspx file and twenty user controls. Adding or removing a referenced file means
                // changing this size and the indexes together; otherwise an assignment past the
                // end throws IndexOutOfRangeException, or an unfilled slot stays null.
                dependencies = new string[22];
                dependencies[0] = "~/UC/SettingsTimeSpan.ascx";
                dependencies[1] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[2] = "~/UC/SettingsText.ascx";
                dependencies[3] = "~/WorkingArea.master";
                dependencies[4] = "~/UC/GenericContainer.ascx";
                dependencies[5] = "~/UC/SettingsNumber.ascx";
                dependencies[6] = "~/UC/ToolBar.ascx";
                dependencies[7] = "~/UC/SettingsNeedRestartLegend.ascx";
                dependencies[8] = "~/UC/SubtabItem.ascx";
                dependencies[9] = "~/UC/WebApiStats.ascx";
                dependencies[10] = "~/UC/GeneralMessage.ascx";
                dependencies[11] = "~/Settings/Generic_Alarms.aspx";
                dependencies[12] = "~/UC/GenericTextBox.ascx";
                dependencies[13] = "~/UC/SettingsDropDownList.ascx";
                dependencies[14] = "~/UC/PageTitle.ascx";
                dependencies[15] = "~/UC/MngLevSub.ascx";
                dependencies[16] = "~/UC/GeneralMessageServiceNeedRestart.ascx";
                dependencies[17] = "~/UC/PopupGenericFrame.ascx";
                dependencies[18] = "~/UC/MenuGeneral.ascx";
                dependencies[19] = "~/UC/SettingsBoolean.ascx";
                dependencies[20] = "~/UC/SettingsAutoText.ascx";
                dependencies[21] = "~/UC/SubtabMenuGenericSettings.ascx";
                // GetWrappedFileDependencies turns the plain path list into the object that
                // FrameworkInitialize later passes to AddWrappedFileDependencies. Keeping it in a
                // static field means the conversion happens once for the type instead of once per
                // request.
                global::ASP.settings_generic_alarms_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the dependency object has been stored, so on a single
                // thread a true flag means __fileDependencies is already filled.
                global::ASP.settings_generic_alarms_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Gives page code a typed view of the request's profile. The cast throws
        /// InvalidCastException when Context.Profile holds a profile of another type, and yields
        /// null when Context.Profile is null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax so page code can reach that class's
        /// members. The cast throws if the application instance is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Factory for the CSS-area literal. If HttpRuntime.WebObjectActivator is registered, the
        /// control comes from that service provider; otherwise it comes from the constructor. Every
        /// factory on this page follows the same two-way pattern. The control is stored in the
        /// modalPopupCSSLink field before it is returned, so the page's own code reaches the same
        /// instance through that field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControlmodalPopupCSSLink() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.modalPopupCSSLink = __ctrl;
            // Plain server controls get this page as their TemplateControl, which makes the page
            // their owning template. User controls on this page use InitializeAsUserControl
            // instead.
            __ctrl.TemplateControl = this;
            __ctrl.ID = "modalPopupCSSLink";
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the CssArea content. The literal sits between two whitespace LiteralControls, so
        /// it is child 1 of 3 in the content container.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContentCSS(global::System.Web.UI.Control __ctrl) {
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.WebControls.Literal __ctrl1 = this.__BuildControlmodalPopupCSSLink();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the ScriptArea content as one static LiteralControl that loads
        /// recipientsValidation.js. The ContentArea script constructs
        /// recipientsValidation.Validator, which comes from that file, so this include has to stay
        /// on any page that keeps that constructor call.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlScript1(global::System.Web.UI.Control __ctrl) {
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/recipient" +
                        "sValidation.js\"></script>\r\n"));
        }
        
        /// <summary>
        /// Factory for the sub-tab menu user control. InitializeAsUserControl(this.Page) attaches
        /// the user control to this page so it builds its own control tree; plain Literal and
        /// TextBox controls here take TemplateControl instead.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_subtabmenugenericsettings_ascx __BuildControlSubtabMenuGenericSettings1() {
            global::ASP.uc_subtabmenugenericsettings_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_subtabmenugenericsettings_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabmenugenericsettings_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_subtabmenugenericsettings_ascx();
            }
            this.SubtabMenuGenericSettings1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "SubtabMenuGenericSettings1";
            return __ctrl;
        }
        
        /// <summary>
        /// Builds SubtabsArea as three children: whitespace, the sub-tab menu, then whitespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent4(global::System.Web.UI.Control __ctrl) {
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_subtabmenugenericsettings_ascx __ctrl1 = this.__BuildControlSubtabMenuGenericSettings1();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Factory for the toolbar. Apart from its ID, the only property this page sets on it is
        /// PageEditCommandsVisible, which it turns on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_toolbar_ascx __BuildControlToolBar1() {
            global::ASP.uc_toolbar_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_toolbar_ascx();
            }
            this.ToolBar1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "ToolBar1";
            __ctrl.PageEditCommandsVisible = true;
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // The toolbar is the middle of three children in ToolbarArea, padded with whitespace
            // literals like the other small areas.
            global::ASP.uc_toolbar_ascx __ctrl1 = this.__BuildControlToolBar1();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Factory for the popup frame control, which is placed in the TopForm area rather than in
        /// the main form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_popupgenericframe_ascx __BuildControlpopupGenericFrame() {
            global::ASP.uc_popupgenericframe_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_popupgenericframe_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_popupgenericframe_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_popupgenericframe_ascx();
            }
            this.popupGenericFrame = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "popupGenericFrame";
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControltopForm(global::System.Web.UI.Control __ctrl) {
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // TopForm holds only the popup frame, between two whitespace literals.
            global::ASP.uc_popupgenericframe_ascx __ctrl1 = this.__BuildControlpopupGenericFrame();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Factory for javascriptConstants, which becomes child 0 of the ContentArea container.
        /// __RenderContent3 renders it before the inline script block, so anything it writes comes
        /// before the script that runs on domready.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControljavascriptConstants() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.javascriptConstants = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "javascriptConstants";
            return __ctrl;
        }
        
        /// <summary>
        /// Factory for the restart-needed message control, child 1 of ContentArea. The
        /// ExtraCssClass value is handed over as a string through IAttributeAccessor.SetAttribute
        /// rather than through a typed property assignment.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessageserviceneedrestart_ascx __BuildControlGeneralMessageSystemNeedRestart() {
            global::ASP.uc_generalmessageserviceneedrestart_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_generalmessageserviceneedrestart_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessageserviceneedrestart_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_generalmessageserviceneedrestart_ascx();
            }
            this.GeneralMessageSystemNeedRestart = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "GeneralMessageSystemNeedRestart";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return __ctrl;
        }
        
        /// <summary>
        /// Factory for the general message control, child 2. It gets the same ExtraCssClass string
        /// as the restart message, and the two are rendered one after the other.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            global::ASP.uc_generalmessage_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "GeneralMessage1";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return __ctrl;
        }
        
        /// <summary>
        /// Factory for the restart legend, child 3. It is rendered first inside the box div, above
        /// the data-entry table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsneedrestartlegend_ascx __BuildControlSettingsNeedRestartLegend1() {
            global::ASP.uc_settingsneedrestartlegend_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsneedrestartlegend_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsneedrestartlegend_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsneedrestartlegend_ascx();
            }
            this.SettingsNeedRestartLegend1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "SettingsNeedRestartLegend1";
            return __ctrl;
        }
        
        /// <summary>
        /// Literal for the first group's heading, child 4, which is written inside that group's h5
        /// element.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitGeneralGroupTitle() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litGeneralGroupTitle = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "litGeneralGroupTitle";
            return __ctrl;
        }
        
        /// <summary>
        /// First time-span setting, child 5. It is written directly as the first entry of the first
        /// group's table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstimespan_ascx __BuildControlsettingsTimeSpanSendingAlarmRetryTimeout() {
            global::ASP.uc_settingstimespan_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingstimespan_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstimespan_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingstimespan_ascx();
            }
            this.settingsTimeSpanSendingAlarmRetryTimeout = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.MaxLength = 11;
            __ctrl.ID = "settingsTimeSpanSendingAlarmRetryTimeout";
            return __ctrl;
        }
        
        /// <summary>
        /// Second time-span setting, child 6. It takes the same MaxLength of 11 as child 5 and
        /// follows it in the same table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstimespan_ascx __BuildControlsettingsTimeSpanSendingAlarmRetryDuration() {
            global::ASP.uc_settingstimespan_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingstimespan_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstimespan_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingstimespan_ascx();
            }
            this.settingsTimeSpanSendingAlarmRetryDuration = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.MaxLength = 11;
            __ctrl.ID = "settingsTimeSpanSendingAlarmRetryDuration";
            return __ctrl;
        }
        
        /// <summary>
        /// Text setting for the recipient list, child 7. __RenderContent3 writes its
        /// TextboxClientId into the script as the field that recipientsValidator watches. The field
        /// is set here, during the build, so it is already filled when rendering reads it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx __BuildControlsettingsEmergencyAlarmRecipient() {
            global::ASP.uc_settingstext_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingstext_ascx();
            }
            this.settingsEmergencyAlarmRecipient = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "settingsEmergencyAlarmRecipient";
            return __ctrl;
        }
        
        /// <summary>
        /// Literal child 8. Unlike children 5 to 7, it is wrapped in its own tr and td at the end
        /// of the first group's table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControlLiteralMailValidator() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.LiteralMailValidator = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "LiteralMailValidator";
            return __ctrl;
        }
        
        /// <summary>
        /// Heading literal for the left-hand block of the second row, child 9.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitSmsAlphabetGroupTitle() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litSmsAlphabetGroupTitle = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "litSmsAlphabetGroupTitle";
            return __ctrl;
        }
        
        /// <summary>
        /// Drop-down setting, child 10, the first entry of the second group's table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsdropdownlist_ascx __BuildControlsettingsSmsAlphabet() {
            global::ASP.uc_settingsdropdownlist_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsdropdownlist_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsdropdownlist_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsdropdownlist_ascx();
            }
            this.settingsSmsAlphabet = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "settingsSmsAlphabet";
            return __ctrl;
        }
        
        /// <summary>
        /// Number setting, child 11, the last entry of the second group's table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsnumber_ascx __BuildControlsettingsMinimumModemThreshold() {
            global::ASP.uc_settingsnumber_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsnumber_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsnumber_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsnumber_ascx();
            }
            this.settingsMinimumModemThreshold = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.MaxLength = 3;
            __ctrl.ID = "settingsMinimumModemThreshold";
            return __ctrl;
        }
        
        /// <summary>
        /// Heading for the right-hand phone test box, child 12. __RenderContent3 writes the closing
        /// h5 tag straight after it with no whitespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControltestTitleSms() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.testTitleSms = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "testTitleSms";
            return __ctrl;
        }
        
        /// <summary>
        /// Label literal, child 13, placed in the left cell of the first row of the phone test
        /// table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllblMsgSms() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.lblMsgSms = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "lblMsgSms";
            return __ctrl;
        }
        
        /// <summary>
        /// Message text box for the phone test, child 14. ApplyStyleSheetSkin applies the page
        /// theme's skin for TextBox, if there is one. Its ClientID is passed to the SMS panel
        /// script as the message box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControltxtMsgSms() {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.txtMsgSms = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "txtMsgSms";
            return __ctrl;
        }
        
        /// <summary>
        /// Label literal, child 15, placed in the left cell of the number row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllblNumSms() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.lblNumSms = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "lblNumSms";
            return __ctrl;
        }
        
        /// <summary>
        /// Number text box, child 16. Its ClientID is passed to both the SMS panel and the call
        /// panel, so one entry feeds both tests.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControltxtNumSms() {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.txtNumSms = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "txtNumSms";
            return __ctrl;
        }
        
        /// <summary>
        /// Result literal, child 17. It is wrapped in the testSpanSms span, which spans both
        /// columns.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControltestResultSms() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.testResultSms = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "testResultSms";
            return __ctrl;
        }
        
        /// <summary>
        /// Heading for the mail settings group, child 18. Its blockquote uses clear: both, so it
        /// starts below the two floated blocks above it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitEmailDetailsGroupTitle() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litEmailDetailsGroupTitle = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "litEmailDetailsGroupTitle";
            return __ctrl;
        }
        
        /// <summary>
        /// Text setting, child 19, the first entry of the mail settings table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx __BuildControlsettingsEmailServerAddress() {
            global::ASP.uc_settingstext_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingstext_ascx();
            }
            this.settingsEmailServerAddress = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.MaxLength = 128;
            __ctrl.ID = "settingsEmailServerAddress";
            return __ctrl;
        }
        
        /// <summary>
        /// Number setting, child 20, the second entry of the mail settings table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsnumber_ascx __BuildControlsettingsEmailServerPort() {
            global::ASP.uc_settingsnumber_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsnumber_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsnumber_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsnumber_ascx();
            }
            this.settingsEmailServerPort = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.MaxLength = 5;
            __ctrl.ID = "settingsEmailServerPort";
            return __ctrl;
        }
        
        /// <summary>
        /// Sender text setting, child 21. In the script its text box is the source for
        /// replicateSender: a change event on it can copy its value into the account-name box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx __BuildControlsettingsEmailSender() {
            global::ASP.uc_settingstext_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingstext_ascx();
            }
            this.settingsEmailSender = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.MaxLength = 128;
            __ctrl.ID = "settingsEmailSender";
            return __ctrl;
        }
        
        /// <summary>
        /// Boolean setting, child 22, which comes before the account name and password entries.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsboolean_ascx __BuildControlsettingsAccountAuthRequired() {
            global::ASP.uc_settingsboolean_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsboolean_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsboolean_ascx();
            }
            this.settingsAccountAuthRequired = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "settingsAccountAuthRequired";
            return __ctrl;
        }
        
        /// <summary>
        /// Auto-text setting, child 23, and the target of replicateSender. MaxLength is assigned
        /// through a cast to SettingsText, so the SettingsText member is the one that gets set.
        /// __RenderContent3 uses the same cast to read TextboxClientId, but reads CheckBoxClientID
        /// without a cast.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsautotext_ascx __BuildControlsettingsEmailAccountName() {
            global::ASP.uc_settingsautotext_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsautotext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsautotext_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsautotext_ascx();
            }
            this.settingsEmailAccountName = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            ((global::Dalvato.Go.Presentation.Web.UC.SettingsText)(__ctrl)).MaxLength = 128;
            __ctrl.ID = "settingsEmailAccountName";
            return __ctrl;
        }
        
        /// <summary>
        /// Text setting, child 24. It is the only control on this page with IsPasswordTypeText set,
        /// which is added on top of MaxLength.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx __BuildControlsettingsEmailAccountPassword() {
            global::ASP.uc_settingstext_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingstext_ascx();
            }
            this.settingsEmailAccountPassword = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.MaxLength = 128;
            __ctrl.IsPasswordTypeText = true;
            __ctrl.ID = "settingsEmailAccountPassword";
            return __ctrl;
        }
        
        /// <summary>
        /// Boolean setting, child 25, the first of the three entries that follow a blank line in
        /// the mail table markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsboolean_ascx __BuildControlsettingsAcceptInvalidCertificateWhenSslWithSystemMail() {
            global::ASP.uc_settingsboolean_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsboolean_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsboolean_ascx();
            }
            this.settingsAcceptInvalidCertificateWhenSslWithSystemMail = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "settingsAcceptInvalidCertificateWhenSslWithSystemMail";
            return __ctrl;
        }
        
        /// <summary>
        /// Number setting, child 26, with the same MaxLength of 5 as child 20.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsnumber_ascx __BuildControlsettingsEmailServerTimeout() {
            global::ASP.uc_settingsnumber_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsnumber_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsnumber_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsnumber_ascx();
            }
            this.settingsEmailServerTimeout = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.MaxLength = 5;
            __ctrl.ID = "settingsEmailServerTimeout";
            return __ctrl;
        }
        
        /// <summary>
        /// Boolean setting, child 27, the last entry of the mail settings table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsboolean_ascx __BuildControlsettingsEnableSslWithSystemMail() {
            global::ASP.uc_settingsboolean_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsboolean_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_settingsboolean_ascx();
            }
            this.settingsEnableSslWithSystemMail = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "settingsEnableSslWithSystemMail";
            return __ctrl;
        }
        
        /// <summary>
        /// Heading for the mail test box, child 28. As with the phone box, the closing h5 tag
        /// follows it immediately.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControltestTitleEmail() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.testTitleEmail = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "testTitleEmail";
            return __ctrl;
        }
        
        /// <summary>
        /// Label literal, child 29, placed in the left cell of the mail test message row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllblMsgEmail() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.lblMsgEmail = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "lblMsgEmail";
            return __ctrl;
        }
        
        /// <summary>
        /// Message text box for the mail test, child 30. Its ClientID becomes the email panel's
        /// message-box argument.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControltxtMsgEmail() {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.txtMsgEmail = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "txtMsgEmail";
            return __ctrl;
        }
        
        /// <summary>
        /// Label literal, child 31, placed in the left cell of the address row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllblAddEmail() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.lblAddEmail = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "lblAddEmail";
            return __ctrl;
        }
        
        /// <summary>
        /// Address text box, child 32. Its ClientID becomes the email panel's address-box argument.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControltxtAddEmail() {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.txtAddEmail = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "txtAddEmail";
            return __ctrl;
        }
        
        /// <summary>
        /// Result literal, child 33, wrapped in the testSpanEmail span. It is the last child of
        /// ContentArea.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControltestResultEmail() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                __ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.testResultEmail = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "testResultEmail";
            return __ctrl;
        }
        
        /// <summary>
        /// Builds ContentArea. Its 34 controls are added in a fixed order and take indexes 0 to 33
        /// in the container's Controls, with no whitespace literals between them. __RenderContent3
        /// reads them back by those indexes, so inserting, removing or reordering an add here
        /// without changing every later index there puts the wrong control in a slot, or throws
        /// ArgumentOutOfRangeException past the end. For example, __ctrl7, the retry-duration
        /// setting, is the seventh add, so it is Controls[6].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent3(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            global::System.Web.UI.WebControls.Literal __ctrl1 = this.__BuildControljavascriptConstants();
            __parser.AddParsedSubObject(__ctrl1);
            global::ASP.uc_generalmessageserviceneedrestart_ascx __ctrl2 = this.__BuildControlGeneralMessageSystemNeedRestart();
            __parser.AddParsedSubObject(__ctrl2);
            global::ASP.uc_generalmessage_ascx __ctrl3 = this.__BuildControlGeneralMessage1();
            __parser.AddParsedSubObject(__ctrl3);
            global::ASP.uc_settingsneedrestartlegend_ascx __ctrl4 = this.__BuildControlSettingsNeedRestartLegend1();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.WebControls.Literal __ctrl5 = this.__BuildControllitGeneralGroupTitle();
            __parser.AddParsedSubObject(__ctrl5);
            global::ASP.uc_settingstimespan_ascx __ctrl6 = this.__BuildControlsettingsTimeSpanSendingAlarmRetryTimeout();
            __parser.AddParsedSubObject(__ctrl6);
            global::ASP.uc_settingstimespan_ascx __ctrl7 = this.__BuildControlsettingsTimeSpanSendingAlarmRetryDuration();
            __parser.AddParsedSubObject(__ctrl7);
            global::ASP.uc_settingstext_ascx __ctrl8 = this.__BuildControlsettingsEmergencyAlarmRecipient();
            __parser.AddParsedSubObject(__ctrl8);
            global::System.Web.UI.WebControls.Literal __ctrl9 = this.__BuildControlLiteralMailValidator();
            __parser.AddParsedSubObject(__ctrl9);
            global::System.Web.UI.WebControls.Literal __ctrl10 = this.__BuildControllitSmsAlphabetGroupTitle();
            __parser.AddParsedSubObject(__ctrl10);
            global::ASP.uc_settingsdropdownlist_ascx __ctrl11 = this.__BuildControlsettingsSmsAlphabet();
            __parser.AddParsedSubObject(__ctrl11);
            global::ASP.uc_settingsnumber_ascx __ctrl12 = this.__BuildControlsettingsMinimumModemThreshold();
            __parser.AddParsedSubObject(__ctrl12);
            global::System.Web.UI.WebControls.Literal __ctrl13 = this.__BuildControltestTitleSms();
            __parser.AddParsedSubObject(__ctrl13);
            global::System.Web.UI.WebControls.Literal __ctrl14 = this.__BuildControllblMsgSms();
            __parser.AddParsedSubObject(__ctrl14);
            global::System.Web.UI.WebControls.TextBox __ctrl15 = this.__BuildControltxtMsgSms();
            __parser.AddParsedSubObject(__ctrl15);
            global::System.Web.UI.WebControls.Literal __ctrl16 = this.__BuildControllblNumSms();
            __parser.AddParsedSubObject(__ctrl16);
            global::System.Web.UI.WebControls.TextBox __ctrl17 = this.__BuildControltxtNumSms();
            __parser.AddParsedSubObject(__ctrl17);
            global::System.Web.UI.WebControls.Literal __ctrl18 = this.__BuildControltestResultSms();
            __parser.AddParsedSubObject(__ctrl18);
            global::System.Web.UI.WebControls.Literal __ctrl19 = this.__BuildControllitEmailDetailsGroupTitle();
            __parser.AddParsedSubObject(__ctrl19);
            global::ASP.uc_settingstext_ascx __ctrl20 = this.__BuildControlsettingsEmailServerAddress();
            __parser.AddParsedSubObject(__ctrl20);
            global::ASP.uc_settingsnumber_ascx __ctrl21 = this.__BuildControlsettingsEmailServerPort();
            __parser.AddParsedSubObject(__ctrl21);
            global::ASP.uc_settingstext_ascx __ctrl22 = this.__BuildControlsettingsEmailSender();
            __parser.AddParsedSubObject(__ctrl22);
            global::ASP.uc_settingsboolean_ascx __ctrl23 = this.__BuildControlsettingsAccountAuthRequired();
            __parser.AddParsedSubObject(__ctrl23);
            global::ASP.uc_settingsautotext_ascx __ctrl24 = this.__BuildControlsettingsEmailAccountName();
            __parser.AddParsedSubObject(__ctrl24);
            global::ASP.uc_settingstext_ascx __ctrl25 = this.__BuildControlsettingsEmailAccountPassword();
            __parser.AddParsedSubObject(__ctrl25);
            global::ASP.uc_settingsboolean_ascx __ctrl26 = this.__BuildControlsettingsAcceptInvalidCertificateWhenSslWithSystemMail();
            __parser.AddParsedSubObject(__ctrl26);
            global::ASP.uc_settingsnumber_ascx __ctrl27 = this.__BuildControlsettingsEmailServerTimeout();
            __parser.AddParsedSubObject(__ctrl27);
            global::ASP.uc_settingsboolean_ascx __ctrl28 = this.__BuildControlsettingsEnableSslWithSystemMail();
            __parser.AddParsedSubObject(__ctrl28);
            global::System.Web.UI.WebControls.Literal __ctrl29 = this.__BuildControltestTitleEmail();
            __parser.AddParsedSubObject(__ctrl29);
            global::System.Web.UI.WebControls.Literal __ctrl30 = this.__BuildControllblMsgEmail();
            __parser.AddParsedSubObject(__ctrl30);
            global::System.Web.UI.WebControls.TextBox __ctrl31 = this.__BuildControltxtMsgEmail();
            __parser.AddParsedSubObject(__ctrl31);
            global::System.Web.UI.WebControls.Literal __ctrl32 = this.__BuildControllblAddEmail();
            __parser.AddParsedSubObject(__ctrl32);
            global::System.Web.UI.WebControls.TextBox __ctrl33 = this.__BuildControltxtAddEmail();
            __parser.AddParsedSubObject(__ctrl33);
            global::System.Web.UI.WebControls.Literal __ctrl34 = this.__BuildControltestResultEmail();
            __parser.AddParsedSubObject(__ctrl34);
            // After this call, the static markup between the controls is written by
            // __RenderContent3 rather than held as LiteralControls. That is why the adds above
            // have no whitespace between them.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent3));
        }
        
        /// <summary>
        /// __RenderContent3() is the render delegate for BuildControlContent3().
        /// It adds the static portions of the control (or its parent template) to the output stream.
        /// </summary>
        private void __RenderContent3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Leading whitespace, then Controls[0], the javascriptConstants literal, so its output
            // comes before the script block.
            __w.Write("\r\n    ");
            parameterContainer.Controls[0].RenderControl(__w);
            // Opens the inline script. The beforeunload listener calls stopImmediatePropagation,
            // which stops beforeunload listeners added to window after it from running for that
            // event. On domready, the validator is created in 'mixed' mode and bound to the
            // recipient text box whose ID is written next. forceRefresh then runs it once straight
            // away, because the field may already hold a saved value.
            __w.Write("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/routerTestAction.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDATA[\r\n        window.addEventListener('beforeunload', function (event) {\r\n            event.stopImmediatePropagation();\r\n        });\r\n        var recipientsValidator = null;\r\n\r\n        window.addEvent('domready', function () {\r\n            \r\n            recipientsValidator = new recipientsValidation.Validator('mixed', true);\r\n            recipientsValidator.initialize('");
            __w.Write(this.settingsEmergencyAlarmRecipient.TextboxClientId);
            // The second argument of initialize is the fixed element id
            // 'ValidateMailRecipientsButton'. The script then creates a clientDataEntry in
            // 'single' mode and attaches replicateSender to the change event of the sender box
            // whose ID follows.
            __w.Write("', 'ValidateMailRecipientsButton');\r\n            recipientsValidator.forceRefresh(); // field has already a value to validate\r\n\r\n            var myClientDataEntry = new clientDataEntry('single');\r\n\r\n            $('");
            __w.Write(this.settingsEmailSender.TextboxClientId);
            // replicateSender looks up the account-name box, whose ID is written next, and the
            // sender box. It copies the sender value into the account name only when the auto
            // checkbox is checked; when it is unchecked, edits to the sender leave the account
            // name as it is.
            __w.Write("').addEvent('change', replicateSender); // 'settingsEmailSender$textBox'\r\n\r\n            function replicateSender() {\r\n                var replicaBox = document.getElementById('");
            __w.Write(((global::Dalvato.Go.Presentation.Web.UC.SettingsText)(this.settingsEmailAccountName)).TextboxClientId);
            __w.Write("'); // 'settingsEmailAccountName$textBox'\r\n                var sendexBox = document.getElementById('");
            __w.Write(this.settingsEmailSender.TextboxClientId);
            __w.Write("'); // settingsEmailSender$textBox\r\n                var enableReplica = $('");
            __w.Write(this.settingsEmailAccountName.CheckBoxClientID);
            // The email test panel gets three panel element ids, a button list with only
            // 'btnTestEmail', the address box and message box IDs written next, the action
            // 'sendEmail', the value 60000 and TIMEOUT_MESSAGE.
            __w.Write("'); // 'settingsEmailAccountName$cbAutoComplete'\r\n                if (enableReplica.checked) {\r\n                    replicaBox.value = sendexBox.value;\r\n                }\r\n            }\r\n\r\n            var emailPanel = new testPanel('PanelTestEmailMessage',\r\n                'PanelTestEmailImage',\r\n                'PanelTestEmailProgress',\r\n                ['btnTestEmail'],\r\n                '");
            __w.Write(this.txtAddEmail.ClientID);
            __w.Write("', // txtAddEmail\r\n                '");
            __w.Write(this.txtMsgEmail.ClientID);
            // The SMS panel passes 20000 where the email and call panels pass 60000. The SMS and
            // call panels share the same three panel element ids and the same pair of buttons, so
            // both drive one test box on the page.
            __w.Write("', // txtMsgEmail\r\n                'sendEmail',\r\n                60000,\r\n                TIMEOUT_MESSAGE);\r\n\r\n            var smsPanel = new testPanel('PanelTestPhoneMessage',\r\n                'PanelTestPhoneImage',\r\n                'PanelTestPhoneProgress',\r\n                ['btnTestSms', 'btnTestCall'],\r\n                '");
            __w.Write(this.txtNumSms.ClientID);
            __w.Write("', // txtNumSms\r\n                '");
            __w.Write(this.txtMsgSms.ClientID);
            __w.Write("',  // txtMsgSms\r\n                'sendSms',\r\n                20000,\r\n                TIMEOUT_MESSAGE);\r\n\r\n            var phonePanel = new testPanel('PanelTestPhoneMessage',\r\n                'PanelTestPhoneImage',\r\n                'PanelTestPhoneProgress',\r\n                ['btnTestSms', 'btnTestCall'],\r\n                '");
            __w.Write(this.txtNumSms.ClientID);
            // The call panel passes null in the message-box slot and 'sendCall' as its action. The
            // three send_ functions forward button clicks to each panel's onClick.
            // afterPopupClosedCallback is defined at the script's top level, outside the domready
            // handler, so other page script can call it by name; it expects domready to have
            // already assigned recipientsValidator.
            __w.Write("', // txtNumSms\r\n                null,\r\n                'sendCall',\r\n                60000,\r\n                TIMEOUT_MESSAGE);\r\n\r\n            function send_TestEmail() { emailPanel.onClick(); }\r\n            function send_TestSms() { smsPanel.onClick(); }\r\n            function send_TestPhone() { phonePanel.onClick(); }\r\n\r\n            $('btnTestEmail').addEvent('click', send_TestEmail);\r\n            $('btnTestSms').addEvent('click', send_TestSms);\r\n            $('btnTestCall').addEvent('click', send_TestPhone);\r\n\r\n        });\r\n\r\n        function afterPopupClosedCallback() {\r\n            recipientsValidator.forceRefresh();\r\n        }\r\n        //]]>\r\n    </script>\r\n\r\n    ");
            // Controls[1] and Controls[2], the two message controls, are written between the
            // script and the box div.
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n\r\n    ");
            parameterContainer.Controls[2].RenderControl(__w);
            // Opens the box div. Controls[3], the restart legend, comes before the data-entry
            // table.
            __w.Write("\r\n\r\n    <div id=\"box\">\r\n        ");
            parameterContainer.Controls[3].RenderControl(__w);
            // First group: Controls[4] goes inside the h5, Controls[5] to [7] are written straight
            // into the table, and Controls[8] gets its own row and cell.
            __w.Write("\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n                    <blockquote class=\"detail\">\r\n                        <h5>\r\n                            ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n                        </h5>\r\n                        <table>\r\n                            ");
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n                            <tr>\r\n                                 <td>\r\n                                      ");
            parameterContainer.Controls[8].RenderControl(__w);
            // Second row: a left-floated block at 60% width holds Controls[9] to [11], next to a
            // right-floated test box at 38% width.
            __w.Write("\r\n                                 </td>\r\n                            </tr>\r\n                        </table>\r\n                    </blockquote>\r\n                    <p />\r\n                    <blockquote class=\"detail\" style=\"width: 60%; float: left;\">\r\n                        <h5>\r\n                            ");
            parameterContainer.Controls[9].RenderControl(__w);
            __w.Write("\r\n                        </h5>\r\n                        <table>\r\n                            ");
            parameterContainer.Controls[10].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[11].RenderControl(__w);
            __w.Write("\r\n                        </table>\r\n                    </blockquote>\r\n                    <blockquote id=\"boxTestUtility\" style=\"width: 38%; float: right;\">\r\n                        <h5>\r\n                            ");
            parameterContainer.Controls[12].RenderControl(__w);
            // Phone test table: Controls[13] and [14] form the message row, [15] and [16] the
            // number row, and [17] sits in testSpanSms across both columns.
            __w.Write("</h5>\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("\r\n                                </td>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[14].RenderControl(__w);
            __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[15].RenderControl(__w);
            __w.Write("\r\n                                </td>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[16].RenderControl(__w);
            __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td colspan=\"2\">\r\n                                    <span id=\"testSpanSms\">\r\n                                        ");
            parameterContainer.Controls[17].RenderControl(__w);
            // Third row: clear: both starts the mail group below the floats. Controls[18] is its
            // heading and Controls[19] to [27] its entries.
            __w.Write("\r\n                                    </span>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </blockquote>\r\n                    <p />\r\n                    <blockquote class=\"detail\" style=\"width: 60%; float: left; clear: both;\">\r\n                        <h5>\r\n                            ");
            parameterContainer.Controls[18].RenderControl(__w);
            __w.Write("\r\n                        </h5>\r\n                        <table>\r\n                            ");
            parameterContainer.Controls[19].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[20].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[21].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[22].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[23].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[24].RenderControl(__w);
            __w.Write("\r\n\r\n                            ");
            parameterContainer.Controls[25].RenderControl(__w);
            __w.Write("\r\n                            ");
            parameterContainer.Controls[26].RenderControl(__w);
            __w.Write("\r\n                             ");
            parameterContainer.Controls[27].RenderControl(__w);
            // The mail test box mirrors the phone one: Controls[29] and [30] form the message row,
            // [31] and [32] the address row, and [33] sits in testSpanEmail. Reaching Controls[33]
            // means the container must hold at least 34 children.
            __w.Write("\r\n                        </table>\r\n                    </blockquote>\r\n                    <blockquote id=\"boxTestUtility\" style=\"width: 38%; float: right;\">\r\n                        <h5>\r\n                            ");
            parameterContainer.Controls[28].RenderControl(__w);
            __w.Write("</h5>\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[29].RenderControl(__w);
            __w.Write("\r\n                                </td>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[30].RenderControl(__w);
            __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[31].RenderControl(__w);
            __w.Write("\r\n                                </td>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[32].RenderControl(__w);
            __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td colspan=\"2\">\r\n                                    <span id=\"testSpanEmail\">\r\n                                        ");
            parameterContainer.Controls[33].RenderControl(__w);
            // Closes the tables, the box div and the area; nothing is written after Controls[33].
            __w.Write("\r\n                                    </span>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n");
        }
        
        /// <summary>
        /// Factory for the page title control placed in PageTitleArea.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_pagetitle_ascx __BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx __ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                __ctrl = ((global::ASP.uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx))));
            }
            else {
                __ctrl = new global::ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "PageTitle1";
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent5(global::System.Web.UI.Control __ctrl) {
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // PageTitleArea holds the title control between two whitespace literals, in the same
            // pattern as the other small areas.
            global::ASP.uc_pagetitle_ascx __ctrl1 = this.__BuildControlPageTitle1();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the page's own tree. The master page file and client ID mode are set first, then
        /// InitializeCulture is called, so culture is in place before any content is built. Each
        /// AddContentTemplate key must match a ContentPlaceHolder ID in WorkingArea.master, or the
        /// framework throws when it applies the master page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(settings_generic_alarms_aspx __ctrl) {
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            // Child controls that keep the default Inherit mode take this Static mode unless a
            // container between them and the page sets another mode. The script uses whatever
            // ClientIDs result.
            __ctrl.ClientIDMode = global::System.Web.UI.ClientIDMode.Static;
            this.InitializeCulture();
            base.AddContentTemplate("CssArea", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContentCSS));
            base.AddContentTemplate("ScriptArea", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlScript1));
            base.AddContentTemplate("SubtabsArea", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent4));
            base.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            base.AddContentTemplate("TopForm", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControltopForm));
            // ContentArea gets the large form, built by __BuildControlContent3 and drawn by
            // __RenderContent3.
            base.AddContentTemplate("ContentArea", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent3));
            base.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent5));
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs when the framework initializes the page. The base step comes first, then the
        /// control tree, then the file dependencies stored by the first constructor. Last,
        /// ValidateInput marks the request's Form, QueryString and Cookies collections so their
        /// values are checked when read; a potentially dangerous value throws
        /// HttpRequestValidationException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.settings_generic_alarms_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns the same constant on every call and for every instance. The page framework
            // uses this value when handling view state, so changing it would stop view state from
            // earlier renders of the page from matching.
            return 1586861872;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Delegates straight to the base handler, which runs the full page life cycle for the
            // request.
            base.ProcessRequest(context);
        }
        
        #pragma warning disable 1591
        
        /// <summary>
        /// Shared by all instances. It stays false until a constructor has stored the dependency
        /// object.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Result of GetWrappedFileDependencies, stored once by the first constructor and passed to
        /// AddWrappedFileDependencies in every FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        #pragma warning restore 1591
    }
}
