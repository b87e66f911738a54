/*
 * Builds the page that shows and edits media settings. It creates status rows for seven media
 * types, a rescan button, email and phone priority drop-downs, and PSTN, GSM and GPRS dial-up
 * forms, each with a connection-test box. FrameworkInitialize calls __BuildControlTree, which sets
 * the master page, the static client ID mode and the culture, and then registers four content
 * templates keyed by master placeholder names. Each template method calls per-control build
 * methods. Each of these creates one control, stores it in its protected field, sets its ID and
 * properties, and returns it so the template can place it between fragments of literal markup. The
 * constructor fills a static file-dependency list once per page type, and every later
 * FrameworkInitialize call reads that list. The rescan click handler is inherited from the base
 * page.
 */
namespace ASP {
    
    
    /// <summary>
    ///settings_generic_media_aspx 的類別。
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class settings_generic_media_aspx : global::Dalvato.Go.Presentation.Web.Settings.Generic_Media, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        ///SubtabMenuGenericSettings1 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_subtabmenugenericsettings_ascx SubtabMenuGenericSettings1;
        
        /// <summary>
        ///ToolBar1 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_toolbar_ascx ToolBar1;
        
        /// <summary>
        ///javascriptConstants 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal javascriptConstants;
        
        /// <summary>
        ///GeneralMessageSystemNeedRestart 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_generalmessageserviceneedrestart_ascx GeneralMessageSystemNeedRestart;
        
        /// <summary>
        ///GeneralMessage1 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_generalmessage_ascx GeneralMessage1;
        
        /// <summary>
        ///SettingsNeedRestartLegend1 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingsneedrestartlegend_ascx SettingsNeedRestartLegend1;
        
        /// <summary>
        ///literalDetectedMedia 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalDetectedMedia;
        
        /// <summary>
        ///mediaHeaderLiteral 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal mediaHeaderLiteral;
        
        /// <summary>
        ///msEthernet 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_mediastatus_ascx msEthernet;
        
        /// <summary>
        ///msPhonePSTN 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_mediastatus_ascx msPhonePSTN;
        
        /// <summary>
        ///msPSTNDialUp 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_mediastatus_ascx msPSTNDialUp;
        
        /// <summary>
        ///msPhoneGSM 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_mediastatus_ascx msPhoneGSM;
        
        /// <summary>
        ///msGSMDialUp 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_mediastatus_ascx msGSMDialUp;
        
        /// <summary>
        ///msGPRSDialUp 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_mediastatus_ascx msGPRSDialUp;
        
        /// <summary>
        ///msSMS 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_mediastatus_ascx msSMS;
        
        /// <summary>
        ///buttonRescan 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Button buttonRescan;
        
        /// <summary>
        ///literalEmailMediaPriority 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalEmailMediaPriority;
        
        /// <summary>
        ///ddlEmailPrimaryMedium 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingsdropdownlist_ascx ddlEmailPrimaryMedium;
        
        /// <summary>
        ///ddlEmailSecondaryMedium 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingsdropdownlist_ascx ddlEmailSecondaryMedium;
        
        /// <summary>
        ///literalPhoneMediaPriority 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalPhoneMediaPriority;
        
        /// <summary>
        ///ddlPhonePrimaryMedium 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingsdropdownlist_ascx ddlPhonePrimaryMedium;
        
        /// <summary>
        ///ddlPhoneSecondaryMedium 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingsdropdownlist_ascx ddlPhoneSecondaryMedium;
        
        /// <summary>
        ///literalPSTNDialUpDetails 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalPSTNDialUpDetails;
        
        /// <summary>
        ///PSTNDialUpEnabled 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingsboolean_ascx PSTNDialUpEnabled;
        
        /// <summary>
        ///PSTNDialUpNumber 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingstext_ascx PSTNDialUpNumber;
        
        /// <summary>
        ///PSTNDialUpUser 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingstext_ascx PSTNDialUpUser;
        
        /// <summary>
        ///PSTNDialUpPassword 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingstext_ascx PSTNDialUpPassword;
        
        /// <summary>
        ///literalPSTNDialUpTest 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalPSTNDialUpTest;
        
        /// <summary>
        ///literalPSTNDialUpTestResult 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalPSTNDialUpTestResult;
        
        /// <summary>
        ///literalGSMDialUpDetails 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalGSMDialUpDetails;
        
        /// <summary>
        ///GSMDialUpEnabled 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingsboolean_ascx GSMDialUpEnabled;
        
        /// <summary>
        ///GSMDialUpNumber 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingstext_ascx GSMDialUpNumber;
        
        /// <summary>
        ///GSMDialUpUser 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingstext_ascx GSMDialUpUser;
        
        /// <summary>
        ///GSMDialUpPassword 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingstext_ascx GSMDialUpPassword;
        
        /// <summary>
        ///literalGSMDialUpTest 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalGSMDialUpTest;
        
        /// <summary>
        ///literalGSMDialUpTestResult 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalGSMDialUpTestResult;
        
        /// <summary>
        ///literalGPRSDialUpDetails 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalGPRSDialUpDetails;
        
        /// <summary>
        ///GPRSDialUpEnabled 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingsboolean_ascx GPRSDialUpEnabled;
        
        /// <summary>
        ///GPRSDialUpAPN 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_settingstext_ascx GPRSDialUpAPN;
        
        /// <summary>
        ///literalGPRSDialUpTest 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalGPRSDialUpTest;
        
        /// <summary>
        ///literalGPRSDialUpTestResult 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Literal literalGPRSDialUpTestResult;
        
        /// <summary>
        ///PageTitle1 控制項。
        ///</summary>
        /// <remarks>
        ///自動產生的欄位。
        ///若要進行修改，請將欄位宣告從 Designer 檔案移到程式碼後置檔案。
        ///</remarks>
        protected global::ASP.uc_pagetitle_ascx PageTitle1;
        
        /// <summary>
        /// Static flag shared by every instance of this page type in the application domain. It
        /// turns true only after the constructor has stored the wrapped dependencies, so any
        /// constructor that then sees true skips rebuilding the nineteen-entry list. Nothing in
        /// this class ever resets it to false.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the object that GetWrappedFileDependencies returns. It is typed as object because
        /// this class only passes it back, unchanged, to AddWrappedFileDependencies in
        /// FrameworkInitialize. It stays null until a constructor has run its first-time branch.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        ///settings_generic_media_aspx 建構函式。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_generic_media_aspx() {
            // Local array used only in the first-time branch below. Once the flag is true, later
            // constructors never assign or read it.
            string[] dependencies;
            ((global::System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/Settings/Generic_Media.aspx";
            // The dependency list is a static field shared by every instance. It is built once, by
            // the first instance, so later requests reuse the same wrapped list. Two threads
            // racing here can both build it, and both produce the same contents.
            if ((global::ASP.settings_generic_media_aspx.@__initialized == false)) {
                // The array length must match the number of entries below. A change in a user
                // control, the master page or this page's own file then invalidates the cached
                // page type.
                dependencies = new string[19];
                // Entries are app-relative, starting with ~/, so they resolve against the
                // application root wherever the application is mounted.
                dependencies[0] = "~/UC/SettingsTimeSpan.ascx";
                // This entry has no field or build method in this class, and the same holds for
                // SettingsTimeSpan, SettingsNumber, MngLevSub, SubtabItem, WebApiStats and
                // MenuGeneral. Listing it still ties this page type to changes in that file.
                dependencies[1] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[2] = "~/UC/SettingsText.ascx";
                // This is the same path that __BuildControlTree assigns to MasterPageFile, so
                // renaming the master means changing both places.
                dependencies[3] = "~/WorkingArea.master";
                dependencies[4] = "~/UC/SettingsNumber.ascx";
                dependencies[5] = "~/UC/MngLevSub.ascx";
                dependencies[6] = "~/UC/ToolBar.ascx";
                dependencies[7] = "~/UC/SettingsNeedRestartLegend.ascx";
                dependencies[8] = "~/UC/SubtabItem.ascx";
                dependencies[9] = "~/UC/WebApiStats.ascx";
                dependencies[10] = "~/UC/GeneralMessage.ascx";
                dependencies[11] = "~/UC/SettingsDropDownList.ascx";
                dependencies[12] = "~/UC/PageTitle.ascx";
                // The page's own markup file appears in its own dependency list, with the same
                // path that the constructor assigns to AppRelativeVirtualPath above.
                dependencies[13] = "~/Settings/Generic_Media.aspx";
                dependencies[14] = "~/UC/GeneralMessageServiceNeedRestart.ascx";
                dependencies[15] = "~/UC/MenuGeneral.ascx";
                dependencies[16] = "~/UC/SettingsBoolean.ascx";
                dependencies[17] = "~/UC/MediaStatus.ascx";
                // Index 18 is the last slot of the 19-element array. A twentieth path written at
                // index 19 would throw IndexOutOfRangeException unless the array size is raised to
                // match.
                dependencies[18] = "~/UC/SubtabMenuGenericSettings.ascx";
                // AddWrappedFileDependencies in FrameworkInitialize relies on this field, so it
                // has to be filled before any instance is initialized.
                global::ASP.settings_generic_media_aspx.@__fileDependencies = ((object)(this.GetWrappedFileDependencies(dependencies)));
                // The flag is written only after the static field has received the wrapped list.
                // Code that reads the flag as true therefore finds the field already filled by
                // this branch.
                global::ASP.settings_generic_media_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Profile is read from the current context and cast to the default profile type. It fails
        /// if a different profile type is configured.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Each read casts Context.Profile again and nothing is cached on the page, so the
                // value always follows whatever the current request context holds.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// The application instance is cast to the site's global_asax type, so this page must run
        /// inside that application.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Like Profile, this reads Context.ApplicationInstance on every access rather than
                // storing it in a field, so the cast is repeated on each use.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the sub-tab menu for the SubtabsArea template. Only __BuildControlContent4 calls
        /// it, and the control it returns is added to that template's container rather than
        /// directly to the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_subtabmenugenericsettings_ascx @__BuildControlSubtabMenuGenericSettings1() {
            global::ASP.uc_subtabmenugenericsettings_ascx @__ctrl;
            // When a WebObjectActivator is registered, it supplies the control instance and can
            // inject dependencies. Otherwise the control is created directly. The same pattern
            // repeats in every build method here.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                // If the activator returns an object of another type, this cast throws
                // InvalidCastException. If it returns null, @__ctrl stays null and the
                // InitializeAsUserControl call below throws NullReferenceException.
                @__ctrl = ((global::ASP.uc_subtabmenugenericsettings_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabmenugenericsettings_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_subtabmenugenericsettings_ascx();
            }
            
            #line 1 ""
            // The field is assigned before the control is initialized or given an ID. Page code
            // that later reads SubtabMenuGenericSettings1 sees this same instance with all the
            // settings applied below.
            this.SubtabMenuGenericSettings1 = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            // The ID is set after InitializeAsUserControl. Child controls inherit the page's
            // Static client ID mode unless they set their own, so under that mode this string is
            // also the client id used for the control.
            @__ctrl.ID = "SubtabMenuGenericSettings1";
            // The caller, not this method, adds the control to its parent. A control built here
            // but never passed to AddParsedSubObject would be set up but would not be part of the
            // rendered tree.
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(global::System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::ASP.uc_subtabmenugenericsettings_ascx @__ctrl1;
            // Whitespace literals reproduce the line breaks and indentation from the page markup.
            // They render as text between elements and do not change what the browser lays out.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl1 = this.@__BuildControlSubtabMenuGenericSettings1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the toolbar for the ToolbarArea template in the same way as the sub-tab menu. In
        /// addition, it sets one typed property of the toolbar before returning it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            global::ASP.uc_toolbar_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_toolbar_ascx();
            }
            
            #line 17 ""
            this.ToolBar1 = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            #line 17 ""
            @__ctrl.ID = "ToolBar1";
            
            #line default
            #line hidden
            #line 17 ""
            // PageEditCommandsVisible is a typed property of the toolbar control, so the compiler
            // checks its name and type. It is set to true for this page, and what it shows is
            // decided inside uc_toolbar_ascx.
            @__ctrl.PageEditCommandsVisible = true;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Template method for the ToolbarArea placeholder. It adds whitespace, the toolbar from
        /// __BuildControlToolBar1, and whitespace again.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::ASP.uc_toolbar_ascx @__ctrl1;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl1 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the javascriptConstants literal. No Text is set here, so it renders nothing
        /// unless other page code assigns Text before rendering. In ContentArea it is the first
        /// control, placed ahead of both script tags.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljavascriptConstants() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                // Literal and Button are framework controls with no markup of their own. Their
                // build methods set TemplateControl instead of calling InitializeAsUserControl,
                // which only the uc_ types here receive.
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 43 "settings_generic_media.aspx"
            this.javascriptConstants = @__ctrl;
            
            #line default
            #line hidden
            // A plain Literal gets its TemplateControl set by hand, so relative paths and
            // resources resolve against this page.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "javascriptConstants";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the restart notice placed at the top of ContentArea. After its ID it receives an
        /// ExtraCssClass attribute with the value actionfeedback. This goes through
        /// IAttributeAccessor as a plain name and string, so the compiler cannot check that the
        /// name matches anything on the control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessageserviceneedrestart_ascx @__BuildControlGeneralMessageSystemNeedRestart() {
            global::ASP.uc_generalmessageserviceneedrestart_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_generalmessageserviceneedrestart_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessageserviceneedrestart_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generalmessageserviceneedrestart_ascx();
            }
            
            #line 79 "settings_generic_media.aspx"
            this.GeneralMessageSystemNeedRestart = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            // The ID is set before the attribute, so the attribute call runs on a control that
            // already has its final ID.
            @__ctrl.ID = "GeneralMessageSystemNeedRestart";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds GeneralMessage1, which follows the restart notice in ContentArea and receives the
        /// same ExtraCssClass value, actionfeedback, through the same untyped attribute call.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generalmessage_ascx();
            }
            
            #line 81 "settings_generic_media.aspx"
            this.GeneralMessage1 = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the restart legend, the first control inside the box div, ahead of the outer
        /// data-entry table. It sets only the ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsneedrestartlegend_ascx @__BuildControlSettingsNeedRestartLegend1() {
            global::ASP.uc_settingsneedrestartlegend_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingsneedrestartlegend_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsneedrestartlegend_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingsneedrestartlegend_ascx();
            }
            
            #line 85 "settings_generic_media.aspx"
            this.SettingsNeedRestartLegend1 = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SettingsNeedRestartLegend1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal whose text becomes the h5 heading of the detected-media block. The
        /// markup around it opens and closes the h5, so its Text is the whole heading.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralDetectedMedia() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 88 "settings_generic_media.aspx"
            this.literalDetectedMedia = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalDetectedMedia";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal that renders between the &lt;thead&gt; and &lt;/thead&gt; of the
        /// groupslist table. Whatever Text it holds becomes the header content of the seven-row
        /// status table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlmediaHeaderLiteral() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 93 "settings_generic_media.aspx"
            this.mediaHeaderLiteral = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "mediaHeaderLiteral";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Ethernet status row, the first of seven rows of type uc_mediastatus_ascx.
        /// Each row is a separate instance with its own field and ID. The seven build methods
        /// differ only in the field they fill and the ID string they set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_mediastatus_ascx @__BuildControlmsEthernet() {
            global::ASP.uc_mediastatus_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_mediastatus_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_mediastatus_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_mediastatus_ascx();
            }
            
            #line 99 "settings_generic_media.aspx"
            this.msEthernet = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            // With static client IDs, each status row keeps the plain ID set here, so the seven
            // IDs must stay distinct from each other and from every other control on the page.
            @__ctrl.ID = "msEthernet";
            // Status rows do not post back when they change. Their state is read only on a full
            // submit or a rescan.
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the PSTN phone status row, the second row in the table body.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_mediastatus_ascx @__BuildControlmsPhonePSTN() {
            global::ASP.uc_mediastatus_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_mediastatus_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_mediastatus_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_mediastatus_ascx();
            }
            
            #line 106 "settings_generic_media.aspx"
            this.msPhonePSTN = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "msPhonePSTN";
            // AutoPostBack is passed as the string "False", not as a bool, so the receiving
            // control decides how to interpret the string.
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the PSTN dial-up status row, the third row in the table body.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_mediastatus_ascx @__BuildControlmsPSTNDialUp() {
            global::ASP.uc_mediastatus_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_mediastatus_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_mediastatus_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_mediastatus_ascx();
            }
            
            #line 107 "settings_generic_media.aspx"
            this.msPSTNDialUp = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "msPSTNDialUp";
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GSM phone status row, the fourth row in the table body.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_mediastatus_ascx @__BuildControlmsPhoneGSM() {
            global::ASP.uc_mediastatus_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_mediastatus_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_mediastatus_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_mediastatus_ascx();
            }
            
            #line 108 "settings_generic_media.aspx"
            this.msPhoneGSM = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "msPhoneGSM";
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GSM dial-up status row, the fifth row in the table body.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_mediastatus_ascx @__BuildControlmsGSMDialUp() {
            global::ASP.uc_mediastatus_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_mediastatus_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_mediastatus_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_mediastatus_ascx();
            }
            
            #line 109 "settings_generic_media.aspx"
            this.msGSMDialUp = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "msGSMDialUp";
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GPRS dial-up status row, the sixth row in the table body.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_mediastatus_ascx @__BuildControlmsGPRSDialUp() {
            global::ASP.uc_mediastatus_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_mediastatus_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_mediastatus_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_mediastatus_ascx();
            }
            
            #line 110 "settings_generic_media.aspx"
            this.msGPRSDialUp = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "msGPRSDialUp";
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the SMS status row, the seventh and last row before &lt;/tbody&gt; closes the
        /// status table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_mediastatus_ascx @__BuildControlmsSMS() {
            global::ASP.uc_mediastatus_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_mediastatus_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_mediastatus_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_mediastatus_ascx();
            }
            
            #line 111 "settings_generic_media.aspx"
            this.msSMS = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "msSMS";
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the rescan button, placed right after the status table. It is a framework Button
        /// rather than a user control, so it receives TemplateControl, a theme skin and a Click
        /// handler instead of InitializeAsUserControl.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbuttonRescan() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else {
                // The Button is created with default settings, so clicking it submits the form and
                // causes a postback on which the click event is raised.
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            
            #line 117 "settings_generic_media.aspx"
            this.buttonRescan = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            // The skin is applied before the ID and handler are set, so theme properties cannot
            // overwrite either of them.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "buttonRescan";
            // The handler is removed before it is added, so building the control again never
            // attaches buttonRescan_Click twice and one click triggers exactly one rescan.
            @__ctrl.Click -= new System.EventHandler(this.buttonRescan_Click);
            // buttonRescan_Click is not declared in this class. It is an inherited member, so a
            // change to its signature in the base page breaks the delegate created here.
            @__ctrl.Click += new System.EventHandler(this.buttonRescan_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the heading literal for the email priority block. It is the entire h5 text in
        /// front of the email drop-down table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralEmailMediaPriority() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 126 "settings_generic_media.aspx"
            this.literalEmailMediaPriority = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalEmailMediaPriority";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the primary email medium drop-down. ContentArea adds it before the secondary one,
        /// so it renders first in the email priority table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsdropdownlist_ascx @__BuildControlddlEmailPrimaryMedium() {
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingsdropdownlist_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsdropdownlist_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingsdropdownlist_ascx();
            }
            
            #line 134 "settings_generic_media.aspx"
            this.ddlEmailPrimaryMedium = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ddlEmailPrimaryMedium";
            // Priority lists do not post back when the selection changes, so the primary and
            // secondary choices are saved together on submit.
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the secondary email medium drop-down. It has the same type and attribute as the
        /// primary one, and only its field and ID differ, so page code tells the pair apart by
        /// field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsdropdownlist_ascx @__BuildControlddlEmailSecondaryMedium() {
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingsdropdownlist_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsdropdownlist_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingsdropdownlist_ascx();
            }
            
            #line 154 "settings_generic_media.aspx"
            this.ddlEmailSecondaryMedium = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ddlEmailSecondaryMedium";
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the heading literal for the phone priority block, placed in the h5 ahead of the
        /// phone drop-down table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralPhoneMediaPriority() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 174 "settings_generic_media.aspx"
            this.literalPhoneMediaPriority = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalPhoneMediaPriority";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the primary phone medium drop-down. It uses the same settings as the email
        /// drop-downs and renders first in the phone priority table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsdropdownlist_ascx @__BuildControlddlPhonePrimaryMedium() {
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingsdropdownlist_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsdropdownlist_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingsdropdownlist_ascx();
            }
            
            #line 182 "settings_generic_media.aspx"
            this.ddlPhonePrimaryMedium = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ddlPhonePrimaryMedium";
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the secondary phone medium drop-down, the last control of the phone priority
        /// block.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsdropdownlist_ascx @__BuildControlddlPhoneSecondaryMedium() {
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingsdropdownlist_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsdropdownlist_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingsdropdownlist_ascx();
            }
            
            #line 202 "settings_generic_media.aspx"
            this.ddlPhoneSecondaryMedium = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ddlPhoneSecondaryMedium";
            @__ctrl.SetAttribute("AutoPostBack", "False");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the heading literal of the PSTN dial-up form, which is the left-floated block at
        /// 60% width.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralPSTNDialUpDetails() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 222 "settings_generic_media.aspx"
            this.literalPSTNDialUpDetails = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalPSTNDialUpDetails";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the PSTN dial-up enable switch. It sets only the ID, with no MaxLength or other
        /// typed property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsboolean_ascx @__BuildControlPSTNDialUpEnabled() {
            global::ASP.uc_settingsboolean_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsboolean_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingsboolean_ascx();
            }
            
            #line 228 "settings_generic_media.aspx"
            this.PSTNDialUpEnabled = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PSTNDialUpEnabled";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the PSTN dial-up number field. Like every text field on this page, it is set to a
        /// MaxLength of 128.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx @__BuildControlPSTNDialUpNumber() {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            
            #line 233 "settings_generic_media.aspx"
            this.PSTNDialUpNumber = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            #line 233 "settings_generic_media.aspx"
            // Dial-up text fields are capped at 128 characters in the browser. This limit is not a
            // check made on the server.
            @__ctrl.MaxLength = 128;
            
            #line default
            #line hidden
            // Here the ID is set after the typed properties, while the literal builders set it
            // right after TemplateControl. Both orders end with the same ID on the control.
            @__ctrl.ID = "PSTNDialUpNumber";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the PSTN dial-up user field, with the same 128-character limit as the number
        /// field above it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx @__BuildControlPSTNDialUpUser() {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            
            #line 234 "settings_generic_media.aspx"
            this.PSTNDialUpUser = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            #line 234 "settings_generic_media.aspx"
            // The user field gets no password mode, so its value is shown as typed, unlike the
            // password field that follows.
            @__ctrl.MaxLength = 128;
            
            #line default
            #line hidden
            @__ctrl.ID = "PSTNDialUpUser";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the PSTN dial-up password field, with the same 128-character limit as the other
        /// dial-up text fields plus password mode.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx @__BuildControlPSTNDialUpPassword() {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            
            #line 235 "settings_generic_media.aspx"
            this.PSTNDialUpPassword = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            #line 235 "settings_generic_media.aspx"
            @__ctrl.MaxLength = 128;
            
            #line default
            #line hidden
            #line 235 "settings_generic_media.aspx"
            // Password mode hides the typed value. A postback does not refill a password box, so
            // the stored value must be supplied some other way when the page is redisplayed.
            @__ctrl.IsPasswordTypeText = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "PSTNDialUpPassword";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal that forms the h5 heading of the PSTN test box. It carries no markup
        /// of its own.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralPSTNDialUpTest() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 238 "settings_generic_media.aspx"
            this.literalPSTNDialUpTest = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalPSTNDialUpTest";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the PSTN test result literal. ContentArea wraps it in the testSpanPstn span
        /// inside a two-column table cell.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralPSTNDialUpTestResult() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 242 "settings_generic_media.aspx"
            this.literalPSTNDialUpTestResult = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalPSTNDialUpTestResult";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the heading literal of the GSM dial-up form, the second of the three left-floated
        /// forms.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralGSMDialUpDetails() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 257 "settings_generic_media.aspx"
            this.literalGSMDialUpDetails = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalGSMDialUpDetails";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GSM dial-up enable switch. Like the PSTN one, it sets only the ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsboolean_ascx @__BuildControlGSMDialUpEnabled() {
            global::ASP.uc_settingsboolean_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsboolean_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingsboolean_ascx();
            }
            
            #line 263 "settings_generic_media.aspx"
            this.GSMDialUpEnabled = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GSMDialUpEnabled";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GSM dial-up number field, with the shared 128-character limit.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx @__BuildControlGSMDialUpNumber() {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            
            #line 268 "settings_generic_media.aspx"
            this.GSMDialUpNumber = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            #line 268 "settings_generic_media.aspx"
            @__ctrl.MaxLength = 128;
            
            #line default
            #line hidden
            @__ctrl.ID = "GSMDialUpNumber";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GSM dial-up user field, with the same 128-character limit and no password
        /// mode.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx @__BuildControlGSMDialUpUser() {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            
            #line 269 "settings_generic_media.aspx"
            this.GSMDialUpUser = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            #line 269 "settings_generic_media.aspx"
            @__ctrl.MaxLength = 128;
            
            #line default
            #line hidden
            @__ctrl.ID = "GSMDialUpUser";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GSM dial-up password field. It receives the same two settings as the PSTN
        /// password field, in the same order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx @__BuildControlGSMDialUpPassword() {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            
            #line 270 "settings_generic_media.aspx"
            this.GSMDialUpPassword = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            #line 270 "settings_generic_media.aspx"
            @__ctrl.MaxLength = 128;
            
            #line default
            #line hidden
            #line 270 "settings_generic_media.aspx"
            // Password mode is applied after MaxLength, matching the PSTN password builder, so
            // both password fields end up with identical settings.
            @__ctrl.IsPasswordTypeText = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "GSMDialUpPassword";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the heading literal of the GSM test box, which floats to the right of the GSM
        /// form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralGSMDialUpTest() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 273 "settings_generic_media.aspx"
            this.literalGSMDialUpTest = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalGSMDialUpTest";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GSM test result literal. ContentArea wraps it in the testSpanGSM span.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralGSMDialUpTestResult() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 277 "settings_generic_media.aspx"
            this.literalGSMDialUpTestResult = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalGSMDialUpTestResult";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the heading literal of the GPRS dial-up form, the third and last of the
        /// left-floated forms.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralGPRSDialUpDetails() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 292 "settings_generic_media.aspx"
            this.literalGPRSDialUpDetails = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalGPRSDialUpDetails";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GPRS dial-up enable switch, which sets only the ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsboolean_ascx @__BuildControlGPRSDialUpEnabled() {
            global::ASP.uc_settingsboolean_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsboolean_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingsboolean_ascx();
            }
            
            #line 298 "settings_generic_media.aspx"
            this.GPRSDialUpEnabled = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GPRSDialUpEnabled";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GPRS APN field. The GPRS form has only this one text field, with no number,
        /// user or password field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx @__BuildControlGPRSDialUpAPN() {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            
            #line 303 "settings_generic_media.aspx"
            this.GPRSDialUpAPN = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            #line 303 "settings_generic_media.aspx"
            @__ctrl.MaxLength = 128;
            
            #line default
            #line hidden
            @__ctrl.ID = "GPRSDialUpAPN";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the heading literal of the GPRS test box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralGPRSDialUpTest() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 306 "settings_generic_media.aspx"
            this.literalGPRSDialUpTest = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalGPRSDialUpTest";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the GPRS test result literal. ContentArea wraps it in the testSpanGPRS span.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralGPRSDialUpTestResult() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            #line 310 "settings_generic_media.aspx"
            this.literalGPRSDialUpTestResult = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalGPRSDialUpTestResult";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template method for ContentArea, the main body of the page. It calls the build methods
        /// of thirty-nine controls and interleaves them with literal markup. The order is: the
        /// constants literal and test script, two message controls, then the box div with the media
        /// status table and rescan button, the email and phone priority tables, and the three
        /// dial-up forms, each followed by its test box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(global::System.Web.UI.Control @__ctrl) {
            // The order of AddParsedSubObject calls sets the rendered order. Each control sits
            // between the literal markup fragments around it, so reordering calls moves controls
            // out of their table cells.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Each local holds one control only between its build call and the AddParsedSubObject
            // that follows. The numbers 1 to 39 follow the order in which the controls are added
            // below.
            global::System.Web.UI.WebControls.Literal @__ctrl1;
            global::ASP.uc_generalmessageserviceneedrestart_ascx @__ctrl2;
            global::ASP.uc_generalmessage_ascx @__ctrl3;
            global::ASP.uc_settingsneedrestartlegend_ascx @__ctrl4;
            global::System.Web.UI.WebControls.Literal @__ctrl5;
            global::System.Web.UI.WebControls.Literal @__ctrl6;
            global::ASP.uc_mediastatus_ascx @__ctrl7;
            global::ASP.uc_mediastatus_ascx @__ctrl8;
            global::ASP.uc_mediastatus_ascx @__ctrl9;
            global::ASP.uc_mediastatus_ascx @__ctrl10;
            global::ASP.uc_mediastatus_ascx @__ctrl11;
            global::ASP.uc_mediastatus_ascx @__ctrl12;
            global::ASP.uc_mediastatus_ascx @__ctrl13;
            global::System.Web.UI.WebControls.Button @__ctrl14;
            global::System.Web.UI.WebControls.Literal @__ctrl15;
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl16;
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl17;
            global::System.Web.UI.WebControls.Literal @__ctrl18;
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl19;
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl20;
            global::System.Web.UI.WebControls.Literal @__ctrl21;
            global::ASP.uc_settingsboolean_ascx @__ctrl22;
            global::ASP.uc_settingstext_ascx @__ctrl23;
            global::ASP.uc_settingstext_ascx @__ctrl24;
            global::ASP.uc_settingstext_ascx @__ctrl25;
            global::System.Web.UI.WebControls.Literal @__ctrl26;
            global::System.Web.UI.WebControls.Literal @__ctrl27;
            global::System.Web.UI.WebControls.Literal @__ctrl28;
            global::ASP.uc_settingsboolean_ascx @__ctrl29;
            global::ASP.uc_settingstext_ascx @__ctrl30;
            global::ASP.uc_settingstext_ascx @__ctrl31;
            global::ASP.uc_settingstext_ascx @__ctrl32;
            global::System.Web.UI.WebControls.Literal @__ctrl33;
            global::System.Web.UI.WebControls.Literal @__ctrl34;
            global::System.Web.UI.WebControls.Literal @__ctrl35;
            global::ASP.uc_settingsboolean_ascx @__ctrl36;
            global::ASP.uc_settingstext_ascx @__ctrl37;
            global::System.Web.UI.WebControls.Literal @__ctrl38;
            global::System.Web.UI.WebControls.Literal @__ctrl39;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // javascriptConstants is added before the script tags, so whatever it renders appears
            // in the page ahead of the inline script.
            @__ctrl1 = this.@__BuildControljavascriptConstants();
            @__parser.AddParsedSubObject(@__ctrl1);
            // This script block wires the three connection tests in the browser. Each testPanel is
            // given the IDs of its message, image, progress and button elements, a test name and a
            // 60000 ms limit. The same names must exist in the markup the test literals render.
            // Swallowing beforeunload keeps other handlers from prompting while a test runs.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/rout" +
                        "erTestAction.js\"></script>\r\n\r\n    <script language=\"JavaScript\" type=\"text/Ja" +
                        "vaScript\">\r\n        window.addEventListener(\'beforeunload\', function (event) {\r\n" +
                        "            event.stopImmediatePropagation();\r\n        });\r\n\r\n        windo" +
                        "w.addEvent(\'domready\',function() {\r\n        var myClientDataEntry = new clien" +
                        "tDataEntry(\'single\');\r\n\r\n        var pstnPanel = new testPanel(\'PstnTestMessag" +
                        "e\',\r\n                \'PstnTestImage\',\r\n                \'PstnTestProgress\',\r\n  " +
                        "              [\'btnPstnTest\'],\r\n                null,\r\n                null,\r" +
                        "\n                \'PstnTest\',\r\n                60000,\r\n                TIMEOUT_MES" +
                        "SAGE);\r\n\r\n        var gsmPanel = new testPanel(\'GsmTestMessage\',\r\n         " +
                        "       \'GsmTestImage\',\r\n                \'GsmTestProgress\',\r\n                [" +
                        "\'btnGsmTest\'],\r\n                null,\r\n                null,\r\n              " +
                        "  \'GsmTest\',\r\n                60000,\r\n                TIMEOUT_MESSAGE);\r\n\r\n  " +
                        "      var gprsPanel = new testPanel(\'GprsTestMessage\',\r\n                \'GprsT" +
                        "estImage\',\r\n                \'GprsTestProgress\',\r\n                [\'btnGprsTest" +
                        "\'],\r\n                null,\r\n                null,\r\n                \'GprsTest\'," +
                        "\r\n                60000,\r\n                TIMEOUT_MESSAGE);\r\n\r\n        funct" +
                        "ion send_PstnTest() { pstnPanel.onClick(); }\r\n        function send_GsmTest("+
                        ") { gsmPanel.onClick(); }\r\n        function send_GprsTest() { gprsPanel.onCli" +
                        "ck(); }\r\n\r\n        $(\'btnPstnTest\').addEvent(\'click\', send_PstnTest);\r\n        " +
                        "$(\'btnGsmTest\').addEvent(\'click\', send_GsmTest);\r\n        $(\'btnGprsTest\').ad" +
                        "dEvent(\'click\', send_GprsTest);\r\n\r\n        });\r\n    \r\n    </script>\r\n\r\n    \r" +
                        "\n    "));
            // The restart notice comes after the script block and before GeneralMessage1, outside
            // the box div, so both messages render above the settings table.
            @__ctrl2 = this.@__BuildControlGeneralMessageSystemNeedRestart();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    "));
            @__ctrl3 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl3);
            // The <div id="box"> opened here closes only in the final literal of this method, so
            // every control added between here and there renders inside it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <div id=\"box\">\r\n        "));
            @__ctrl4 = this.@__BuildControlSettingsNeedRestartLegend1();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Opens the outer wkaDataEntry table, with one row and one wdeRecordDetail cell that
            // holds all remaining blocks, and then opens the first detail blockquote and its
            // heading.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td " +
                        "class=\"wdeRecordDetail\">\r\n                    <blockquote class=\"detail\">\r\n  " +
                        "                      <h5>\r\n                            "));
            @__ctrl5 = this.@__BuildControlliteralDetectedMedia();
            @__parser.AddParsedSubObject(@__ctrl5);
            // Closes the heading and opens the groupslist status table, 100% wide with 10px of
            // left and right padding, starting with its thead.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table class=\"gro" +
                        "upslist\" style=\"width: 100%; padding-left: 10px; padding-right: 10px;\">\r\n        " +
                        "                    <thead>\r\n                                "));
            @__ctrl6 = this.@__BuildControlmediaHeaderLiteral();
            @__parser.AddParsedSubObject(@__ctrl6);
            // The thead closes right after mediaHeaderLiteral, and the seven status rows that
            // follow are the only content of the tbody.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </thead>\r\n                            <tbody>\r\n     " +
                        "                           "));
            // The seven status rows render in this fixed order inside the table body, under the
            // header from mediaHeaderLiteral.
            @__ctrl7 = this.@__BuildControlmsEthernet();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            @__ctrl8 = this.@__BuildControlmsPhonePSTN();
            @__parser.AddParsedSubObject(@__ctrl8);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            @__ctrl9 = this.@__BuildControlmsPSTNDialUp();
            @__parser.AddParsedSubObject(@__ctrl9);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            @__ctrl10 = this.@__BuildControlmsPhoneGSM();
            @__parser.AddParsedSubObject(@__ctrl10);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            @__ctrl11 = this.@__BuildControlmsGSMDialUp();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            @__ctrl12 = this.@__BuildControlmsGPRSDialUp();
            @__parser.AddParsedSubObject(@__ctrl12);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            @__ctrl13 = this.@__BuildControlmsSMS();
            @__parser.AddParsedSubObject(@__ctrl13);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </tbody>\r\n                        </table>\r\n " +
                        "                       "));
            // The rescan button comes after </table> but still inside the detected-media
            // blockquote, so it renders under the status rows.
            @__ctrl14 = this.@__BuildControlbuttonRescan();
            @__parser.AddParsedSubObject(@__ctrl14);
            // Closes the detected-media blockquote and opens the email priority blockquote with
            // its h5 heading.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                    <blockquote class=\"de" +
                        "tail\">\r\n                        <h5>\r\n                            "));
            @__ctrl15 = this.@__BuildControlliteralEmailMediaPriority();
            @__parser.AddParsedSubObject(@__ctrl15);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n               " +
                        "             "));
            // Primary is added before secondary in both priority tables, so the first drop-down
            // shown is always the primary one.
            @__ctrl16 = this.@__BuildControlddlEmailPrimaryMedium();
            @__parser.AddParsedSubObject(@__ctrl16);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            @__ctrl17 = this.@__BuildControlddlEmailSecondaryMedium();
            @__parser.AddParsedSubObject(@__ctrl17);
            // Closes the email priority block and opens the phone priority block in the same
            // blockquote, h5 and table layout.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n                    </blockquote>\r\n      " +
                        "              <blockquote class=\"detail\">\r\n                        <h5>\r\n      " +
                        "                      "));
            @__ctrl18 = this.@__BuildControlliteralPhoneMediaPriority();
            @__parser.AddParsedSubObject(@__ctrl18);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n               " +
                        "             "));
            // The phone pair is added in the same primary-then-secondary order as the email pair.
            @__ctrl19 = this.@__BuildControlddlPhonePrimaryMedium();
            @__parser.AddParsedSubObject(@__ctrl19);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            @__ctrl20 = this.@__BuildControlddlPhoneSecondaryMedium();
            @__parser.AddParsedSubObject(@__ctrl20);
            // After an empty paragraph, the PSTN form opens in a blockquote 60% wide, floated left
            // with clear: both, so it starts below anything that was floated earlier on the page.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n                    </blockquote>\r\n      " +
                        "              <p />\r\n                    <blockquote class=\"detail\" styl" +
                        "e=\"width: 60%; float: left; clear: both;\">\r\n                        <h5>\r\n    " +
                        "                        "));
            @__ctrl21 = this.@__BuildControlliteralPSTNDialUpDetails();
            @__parser.AddParsedSubObject(@__ctrl21);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n       " +
                        "                     "));
            // The PSTN form lists the enable switch first, then the number, user and password
            // fields, in that order.
            @__ctrl22 = this.@__BuildControlPSTNDialUpEnabled();
            @__parser.AddParsedSubObject(@__ctrl22);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            @__ctrl23 = this.@__BuildControlPSTNDialUpNumber();
            @__parser.AddParsedSubObject(@__ctrl23);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            @__ctrl24 = this.@__BuildControlPSTNDialUpUser();
            @__parser.AddParsedSubObject(@__ctrl24);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            @__ctrl25 = this.@__BuildControlPSTNDialUpPassword();
            @__parser.AddParsedSubObject(@__ctrl25);
            // All three test boxes share the id boxTestUtility. Script that looks them up by that
            // id reaches only the first box.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n                    </blockquote>\r\n    " +
                        "                <blockquote id=\"boxTestUtility\" style=\"width: 38%; float: " +
                        "right;\">\r\n                        <h5>\r\n                            "));
            // The test literal is added directly after <h5> with no whitespace, and the literal
            // after it starts with </h5>, so its text forms the whole heading of the test box.
            @__ctrl26 = this.@__BuildControlliteralPSTNDialUpTest();
            @__parser.AddParsedSubObject(@__ctrl26);
            // The span ids testSpanPstn, testSpanGSM and testSpanGPRS wrap each test's result
            // literal. They are fixed ids, and the browser-side code uses them to show the test
            // outcome.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        <table>\r\n                            <tr>\r\n   " +
                        "                             <td colspan=\"2\">\r\n                                    " +
                        "<span id=\"testSpanPstn\">\r\n                                        "));
            // The result literal sits inside the testSpanPstn span, in a single table cell
            // spanning two columns.
            @__ctrl27 = this.@__BuildControlliteralPSTNDialUpTestResult();
            @__parser.AddParsedSubObject(@__ctrl27);
            // Closes the PSTN test box, adds an empty paragraph and opens the GSM form with the
            // same 60% left float and clear: both. Each form therefore starts a new band below the
            // previous form and its test box.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </span>\r\n                                </" +
                        "td>\r\n                            </tr>\r\n                        </table>\r\n      " +
                        "              </blockquote>\r\n                    <p />\r\n                    " +
                        "<blockquote class=\"detail\" style=\"width: 60%; float: left; clear: both;\">\r\n  " +
                        "                      <h5>\r\n                            "));
            // The GSM heading literal opens the GSM form in the same way the PSTN heading opens
            // the PSTN form.
            @__ctrl28 = this.@__BuildControlliteralGSMDialUpDetails();
            @__parser.AddParsedSubObject(@__ctrl28);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n       " +
                        "                     "));
            // The GSM fields follow the same order as the PSTN ones: enable, number, user,
            // password.
            @__ctrl29 = this.@__BuildControlGSMDialUpEnabled();
            @__parser.AddParsedSubObject(@__ctrl29);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            @__ctrl30 = this.@__BuildControlGSMDialUpNumber();
            @__parser.AddParsedSubObject(@__ctrl30);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            @__ctrl31 = this.@__BuildControlGSMDialUpUser();
            @__parser.AddParsedSubObject(@__ctrl31);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            @__ctrl32 = this.@__BuildControlGSMDialUpPassword();
            @__parser.AddParsedSubObject(@__ctrl32);
            // Each test box is 38% wide and floated right next to its 60% form, leaving 2% of the
            // width between the two.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n                    </blockquote>\r\n    " +
                        "                <blockquote id=\"boxTestUtility\" style=\"width: 38%; float: " +
                        "right;\">\r\n                        <h5>\r\n                            "));
            @__ctrl33 = this.@__BuildControlliteralGSMDialUpTest();
            @__parser.AddParsedSubObject(@__ctrl33);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        <table>\r\n                            <tr>\r\n   " +
                        "                             <td colspan=\"2\">\r\n                                    " +
                        "<span id=\"testSpanGSM\">\r\n                                        "));
            // The GSM result literal goes inside testSpanGSM, in the same cell layout as the PSTN
            // result.
            @__ctrl34 = this.@__BuildControlliteralGSMDialUpTestResult();
            @__parser.AddParsedSubObject(@__ctrl34);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </span>\r\n                                </" +
                        "td>\r\n                            </tr>\r\n                        </table>\r\n      " +
                        "              </blockquote>\r\n                    <p />\r\n                    " +
                        "<blockquote class=\"detail\" style=\"width: 60%; float: left; clear: both;\">\r\n  " +
                        "                      <h5>\r\n                            "));
            // The GPRS heading literal opens the last form band, with the same 60% left float and
            // clear: both as the two before it.
            @__ctrl35 = this.@__BuildControlliteralGPRSDialUpDetails();
            @__parser.AddParsedSubObject(@__ctrl35);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n       " +
                        "                     "));
            // The GPRS enable switch comes first, as it does in the other two forms.
            @__ctrl36 = this.@__BuildControlGPRSDialUpEnabled();
            @__parser.AddParsedSubObject(@__ctrl36);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            // The APN field is the only text field in the GPRS form, so this form is shorter than
            // the PSTN and GSM forms.
            @__ctrl37 = this.@__BuildControlGPRSDialUpAPN();
            @__parser.AddParsedSubObject(@__ctrl37);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n                    </blockquote>\r\n    " +
                        "                <blockquote id=\"boxTestUtility\" style=\"width: 38%; float: " +
                        "right;\">\r\n                        <h5>\r\n                            "));
            // The GPRS test heading literal follows the same no-whitespace h5 pattern as the other
            // two test boxes.
            @__ctrl38 = this.@__BuildControlliteralGPRSDialUpTest();
            @__parser.AddParsedSubObject(@__ctrl38);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        <table>\r\n                            <tr>\r\n   " +
                        "                             <td colspan=\"2\">\r\n                                    " +
                        "<span id=\"testSpanGPRS\">\r\n                                        "));
            // The GPRS result literal goes inside testSpanGPRS, the last control added in
            // ContentArea.
            @__ctrl39 = this.@__BuildControlliteralGPRSDialUpTestResult();
            @__parser.AddParsedSubObject(@__ctrl39);
            // Closes the GPRS test box, then the outer cell, row and table, and finally the box
            // div, matching the openings earlier in this method.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </span>\r\n                                </" +
                        "td>\r\n                            </tr>\r\n                        </table>\r\n      " +
                        "              </blockquote>\r\n                </td>\r\n            </tr>\r\n       " +
                        " </table>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Builds the page title control for the PageTitleArea template. It sets only the ID.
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
            
            #line 356 "settings_generic_media.aspx"
            this.PageTitle1 = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template method for the PageTitleArea placeholder: whitespace, the page title control,
        /// whitespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(global::System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::ASP.uc_pagetitle_ascx @__ctrl1;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Sets page-level options and registers the four content templates. It runs from
        /// FrameworkInitialize before any content control exists. The templates are only stored
        /// here, and their controls are built later, when the master instantiates them into its
        /// placeholders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.settings_generic_media_aspx @__ctrl) {
            // The page itself is the parser target here, so anything added through @__parser
            // becomes a top-level child of the page.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 1 "settings_generic_media.aspx"
            // The master page is set before the content templates are added below. The templates
            // only bind to placeholders once a master is in place.
            this.MasterPageFile = "~/WorkingArea.master";
            
            #line default
            #line hidden
            
            #line 367 "settings_generic_media.aspx"
            // Static client IDs make each control render with its own ID as the HTML id. The
            // inline script looks up elements such as btnPstnTest by that literal id, so switching
            // to another ClientIDMode would break the test buttons.
            this.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            
            #line default
            #line hidden
            // Culture is set before any child control is created, so localized text that a control
            // reads during construction uses the request's culture.
            this.InitializeCulture();
            // Each content template is keyed by a placeholder name in WorkingArea.master. A name
            // that the master does not declare makes the page fail to load, so renaming one side
            // alone is unsafe.
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            // The toolbar template is registered under ToolbarArea and is built by
            // __BuildControlContent1.
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            // ContentArea receives the largest template. Its method builds thirty-nine controls,
            // and all the settings controls of the page live there.
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            // The page title template is registered last, under PageTitleArea, and is built by
            // __BuildControlContent5.
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            // Only these three whitespace literals are added at the top level. All visible content
            // comes from the four templates registered above.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Turns a new page instance into a working control tree. Besides building the tree, it
        /// attaches the shared file dependencies and calls Request.ValidateInput, which makes form,
        /// query-string and cookie values go through request validation when they are read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the control tree is built, then the dependencies and
            // validation are applied. The tree must exist before later lifecycle steps look
            // controls up by ID.
            base.FrameworkInitialize();
            // Passing this builds the tree onto this same instance, which __BuildControlTree then
            // uses as its parser target.
            this.@__BuildControlTree(this);
            ((System.Web.UI.Page)(this)).AddWrappedFileDependencies(global::ASP.settings_generic_media_aspx.@__fileDependencies);
            ((System.Web.UI.Page)(this)).Request.ValidateInput();
        }
        
        /// <summary>
        /// Nothing in this class derives the constant from the page's controls or markup, so it
        /// stays the same whatever this class contains.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed value identifies this page type. It does not vary per instance or request.
            return 657074833;
        }
        
        /// <summary>
        /// The class also declares IRequiresSessionState, so the runtime makes read-write session
        /// state available before this method runs. The override itself only forwards the context.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Request processing is left entirely to the base page.
            base.ProcessRequest(context);
        }
    }
}
