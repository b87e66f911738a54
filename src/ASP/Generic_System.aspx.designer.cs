namespace ASP
{
	
	
	/// <summary>
	/// settings_generic_system_aspx class.
	/// </summary>
	/// <remarks>
	/// Auto-generated class.
	/// </remarks>
	public class settings_generic_system_aspx : global::Dalvato.Go.Presentation.Web.Settings.Generic_System, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
		
		private static bool @__initialized;
		
		private static object @__fileDependencies;
		
		#line hidden
		
		/// <summary>
		/// settings_generic_system_aspx constructor.
		/// </summary>
		/// <remarks>
		/// Auto-generated constructor.
		/// </remarks>
		public settings_generic_system_aspx() {
			string[] dependencies;
			this.AppRelativeVirtualPath = "~/Settings/Generic_System.aspx";
			if ((global::ASP.settings_generic_system_aspx.@__initialized == false)) {
				dependencies = new string[18];
				dependencies[0] = "~/UC/SettingsTimeSpan.ascx";
				dependencies[1] = "~/UC/GenericClientServerConnector.ascx";
				dependencies[2] = "~/UC/SettingsText.ascx";
				dependencies[3] = "~/WorkingArea.master";
				dependencies[4] = "~/UC/PopupGenericFrame.ascx";
				dependencies[5] = "~/UC/SettingsNumber.ascx";
				dependencies[6] = "~/UC/ToolBar.ascx";
				dependencies[7] = "~/UC/SettingsNeedRestartLegend.ascx";
				dependencies[8] = "~/UC/SubtabItem.ascx";
				dependencies[9] = "~/UC/WebApiStats.ascx";
				dependencies[10] = "~/UC/GeneralMessage.ascx";
				dependencies[11] = "~/UC/SettingsDropDownList.ascx";
				dependencies[12] = "~/UC/PageTitle.ascx";
				dependencies[13] = "~/UC/MngLevSub.ascx";
				dependencies[14] = "~/Settings/Generic_System.aspx";
				dependencies[15] = "~/UC/GeneralMessageServiceNeedRestart.ascx";
				dependencies[16] = "~/UC/MenuGeneral.ascx";
				dependencies[17] = "~/UC/SubtabMenuGenericSettings.ascx";
				global::ASP.settings_generic_system_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
				global::ASP.settings_generic_system_aspx.@__initialized = true;
			}
		}
		
		/// <summary>
		/// Gets the Profile property.
		/// </summary>
		/// <remarks>
		/// Auto-generated property.
		/// </remarks>
		protected global::System.Web.Profile.DefaultProfile Profile {
			get {
				return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}
		
		/// <summary>
		/// Gets the ApplicationInstance property.
		/// </summary>
		/// <remarks>
		/// Auto-generated property.
		/// </remarks>
		protected global::ASP.global_asax ApplicationInstance {
			get {
				return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
			}
		}
		
		/// <summary>
		/// __BuildControlmodalPopupCSSLink() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::System.Web.UI.WebControls.Literal __BuildControlmodalPopupCSSLink() {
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
		/// __BuildControlContentCSS() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __BuildControlContentCSS(global::System.Web.UI.Control __ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
			global::System.Web.UI.WebControls.Literal __ctrl1;
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
			__ctrl1 = this.__BuildControlmodalPopupCSSLink();
			@__parser.AddParsedSubObject(__ctrl1);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
		}
		
		/// <summary>
		/// __BuildControlpopupGenericFrame() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_popupgenericframe_ascx __BuildControlpopupGenericFrame() {
			global::ASP.uc_popupgenericframe_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_popupgenericframe_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_popupgenericframe_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_popupgenericframe_ascx();
			}
			this.popupGenericFrame = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.ID = "popupGenericFrame";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControltopForm() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __BuildControltopForm(global::System.Web.UI.Control __ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
			global::ASP.uc_popupgenericframe_ascx __ctrl1;
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
			__ctrl1 = this.__BuildControlpopupGenericFrame();
			@__parser.AddParsedSubObject(__ctrl1);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
		}
		
		/// <summary>
		/// __BuildControlSubtabMenuGenericSettings1() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_subtabmenugenericsettings_ascx __BuildControlSubtabMenuGenericSettings1() {
			global::ASP.uc_subtabmenugenericsettings_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_subtabmenugenericsettings_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabmenugenericsettings_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_subtabmenugenericsettings_ascx();
			}
			this.SubtabMenuGenericSettings1 = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.ID = "SubtabMenuGenericSettings1";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlContent4() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __BuildControlContent4(System.Web.UI.Control __ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
			global::ASP.uc_subtabmenugenericsettings_ascx __ctrl1;
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
			__ctrl1 = this.__BuildControlSubtabMenuGenericSettings1();
			@__parser.AddParsedSubObject(__ctrl1);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
		}
		
		/// <summary>
		/// __BuildControlScript1() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __BuildControlScript1(System.Web.UI.Control __ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/recipientsValidation.js\"></script>\r\n"));
		}
		
		/// <summary>
		/// __BuildControlToolBar1() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_toolbar_ascx __BuildControlToolBar1() {
			global::ASP.uc_toolbar_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_toolbar_ascx();
			}
			this.ToolBar1 = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.ID = "ToolBar1";
			@__ctrl.PageEditCommandsVisible = true;
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlContent1() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
			global::ASP.uc_toolbar_ascx __ctrl1;
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
			__ctrl1 = this.__BuildControlToolBar1();
			@__parser.AddParsedSubObject(__ctrl1);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
		}
		
		/// <summary>
		/// __BuildControlGeneralMessageSystemNeedRestart() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_generalmessageserviceneedrestart_ascx __BuildControlGeneralMessageSystemNeedRestart() {
			global::ASP.uc_generalmessageserviceneedrestart_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_generalmessageserviceneedrestart_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessageserviceneedrestart_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_generalmessageserviceneedrestart_ascx();
			}
			this.GeneralMessageSystemNeedRestart = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.ID = "GeneralMessageSystemNeedRestart";
			((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlGeneralMessage1() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_generalmessage_ascx __BuildControlGeneralMessage1() {
			global::ASP.uc_generalmessage_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_generalmessage_ascx();
			}
			this.GeneralMessage1 = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.ID = "GeneralMessage1";
			((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlSettingsNeedRestartLegend1() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_settingsneedrestartlegend_ascx __BuildControlSettingsNeedRestartLegend1() {
			global::ASP.uc_settingsneedrestartlegend_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_settingsneedrestartlegend_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsneedrestartlegend_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_settingsneedrestartlegend_ascx();
			}
			this.SettingsNeedRestartLegend1 = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.ID = "SettingsNeedRestartLegend1";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlliteralLanguagesGroupTitle() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::System.Web.UI.WebControls.Literal __BuildControlliteralLanguagesGroupTitle() {
			global::System.Web.UI.WebControls.Literal @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
			}
			else {
				@__ctrl = new global::System.Web.UI.WebControls.Literal();
			}
			this.literalLanguagesGroupTitle = @__ctrl;
			@__ctrl.TemplateControl = this;
			@__ctrl.ID = "literalLanguagesGroupTitle";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlliteralSystemLanguageTitle() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::System.Web.UI.WebControls.Literal __BuildControlliteralSystemLanguageTitle() {
			global::System.Web.UI.WebControls.Literal @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
			}
			else {
				@__ctrl = new global::System.Web.UI.WebControls.Literal();
			}
			this.literalSystemLanguageTitle = @__ctrl;
			@__ctrl.TemplateControl = this;
			@__ctrl.ID = "literalSystemLanguageTitle";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlddlSystemLanguage() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::System.Web.UI.WebControls.DropDownList __BuildControlddlSystemLanguage() {
			global::System.Web.UI.WebControls.DropDownList @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
			}
			else {
				@__ctrl = new global::System.Web.UI.WebControls.DropDownList();
			}
			this.ddlSystemLanguage = @__ctrl;
			@__ctrl.TemplateControl = this;
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "ddlSystemLanguage";
			@__ctrl.AutoPostBack = false;
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlliteralPortsGroupTitle() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::System.Web.UI.WebControls.Literal __BuildControlliteralPortsGroupTitle() {
			global::System.Web.UI.WebControls.Literal @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
			}
			else {
				@__ctrl = new global::System.Web.UI.WebControls.Literal();
			}
			this.literalPortsGroupTitle = @__ctrl;
			@__ctrl.TemplateControl = this;
			@__ctrl.ID = "literalPortsGroupTitle";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlsettingsNumberWebServerHttpsPort() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_settingsnumber_ascx __BuildControlsettingsNumberWebServerHttpsPort() {
			global::ASP.uc_settingsnumber_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_settingsnumber_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsnumber_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_settingsnumber_ascx();
			}
			this.settingsNumberWebServerHttpsPort = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.MaxLength = 5;
			@__ctrl.ID = "settingsNumberWebServerHttpsPort";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlsettingsNumberPullModeDataTransferPort() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_settingsnumber_ascx __BuildControlsettingsNumberPullModeDataTransferPort() {
			global::ASP.uc_settingsnumber_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_settingsnumber_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsnumber_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_settingsnumber_ascx();
			}
			this.settingsNumberPullModeDataTransferPort = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.MaxLength = 5;
			@__ctrl.ID = "settingsNumberPullModeDataTransferPort";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlliteralEmailLifeTestGroupTitle() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::System.Web.UI.WebControls.Literal __BuildControlliteralEmailLifeTestGroupTitle() {
			global::System.Web.UI.WebControls.Literal @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
			}
			else {
				@__ctrl = new global::System.Web.UI.WebControls.Literal();
			}
			this.literalEmailLifeTestGroupTitle = @__ctrl;
			@__ctrl.ID = "literalEmailLifeTestGroupTitle";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlsettingsEmailLifeTestStartingHour() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_settingstimespan_ascx __BuildControlsettingsEmailLifeTestStartingHour() {
			global::ASP.uc_settingstimespan_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_settingstimespan_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstimespan_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_settingstimespan_ascx();
			}
			this.settingsEmailLifeTestStartingHour = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.MaxLength = 10;
			@__ctrl.ID = "settingsEmailLifeTestStartingHour";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlsettingsEmailLifeTestInterval() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_settingsnumber_ascx __BuildControlsettingsEmailLifeTestInterval() {
			global::ASP.uc_settingsnumber_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_settingsnumber_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsnumber_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_settingsnumber_ascx();
			}
			this.settingsEmailLifeTestInterval = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.MaxLength = 2;
			@__ctrl.SetAttribute("width", "20px");
			@__ctrl.ID = "settingsEmailLifeTestInterval";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlsettingsEmailLifeTestRecipient() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_settingstext_ascx __BuildControlsettingsEmailLifeTestRecipient() {
			global::ASP.uc_settingstext_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_settingstext_ascx();
			}
			this.settingsEmailLifeTestRecipient = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.SetAttribute("width", "200px");
			@__ctrl.ID = "settingsEmailLifeTestRecipient";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlLiteralMailValidator() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::System.Web.UI.WebControls.Literal __BuildControlLiteralMailValidator() {
			global::System.Web.UI.WebControls.Literal @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
			}
			else {
				@__ctrl = new global::System.Web.UI.WebControls.Literal();
			}
			this.LiteralMailValidator = @__ctrl;
			@__ctrl.ID = "LiteralMailValidator";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlemailLifeTestPanel() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::System.Web.UI.WebControls.Panel __BuildControlemailLifeTestPanel() {
			global::System.Web.UI.WebControls.Panel @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Panel))));
			}
			else {
				@__ctrl = new global::System.Web.UI.WebControls.Panel();
			}
			this.emailLifeTestPanel = @__ctrl;
			@__ctrl.TemplateControl = this;
			@__ctrl.ApplyStyleSheetSkin(this.Page);
			@__ctrl.ID = "emailLifeTestPanel";
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
			global::System.Web.UI.WebControls.Literal __ctrl1;
			global::ASP.uc_settingstimespan_ascx __ctrl2;
			global::ASP.uc_settingsnumber_ascx __ctrl3;
			global::ASP.uc_settingstext_ascx __ctrl4;
			global::System.Web.UI.WebControls.Literal __ctrl5;
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                        <blockquote class=""detail"">
                            <h5>
                                "));
			__ctrl1 = this.__BuildControlliteralEmailLifeTestGroupTitle();
			@__parser.AddParsedSubObject(__ctrl1);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            </h5>\r\n                            <table>\r\n                                "));
			__ctrl2 = this.__BuildControlsettingsEmailLifeTestStartingHour();
			@__parser.AddParsedSubObject(__ctrl2);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                "));
			__ctrl3 = this.__BuildControlsettingsEmailLifeTestInterval();
			@__parser.AddParsedSubObject(__ctrl3);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                "));
			__ctrl4 = this.__BuildControlsettingsEmailLifeTestRecipient();
			@__parser.AddParsedSubObject(__ctrl4);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                <tr>\r\n                                    <td>\r\n                                        "));
			__ctrl5 = this.__BuildControlLiteralMailValidator();
			@__parser.AddParsedSubObject(__ctrl5);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </blockquote>\r\n                    "));
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlContent3() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __BuildControlContent3(global::System.Web.UI.Control __ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
			global::ASP.uc_generalmessageserviceneedrestart_ascx __ctrl1;
			global::ASP.uc_generalmessage_ascx __ctrl2;
			global::ASP.uc_settingsneedrestartlegend_ascx __ctrl3;
			global::System.Web.UI.WebControls.Literal __ctrl4;
			global::System.Web.UI.WebControls.Literal __ctrl5;
			global::System.Web.UI.WebControls.DropDownList __ctrl6;
			global::System.Web.UI.WebControls.Literal __ctrl7;
			global::ASP.uc_settingsnumber_ascx __ctrl8;
			global::ASP.uc_settingsnumber_ascx __ctrl9;
			global::System.Web.UI.WebControls.Panel __ctrl10;
			__ctrl1 = this.__BuildControlGeneralMessageSystemNeedRestart();
			@__parser.AddParsedSubObject(__ctrl1);
			__ctrl2 = this.__BuildControlGeneralMessage1();
			@__parser.AddParsedSubObject(__ctrl2);
			__ctrl3 = this.__BuildControlSettingsNeedRestartLegend1();
			@__parser.AddParsedSubObject(__ctrl3);
			__ctrl4 = this.__BuildControlliteralLanguagesGroupTitle();
			@__parser.AddParsedSubObject(__ctrl4);
			__ctrl5 = this.__BuildControlliteralSystemLanguageTitle();
			@__parser.AddParsedSubObject(__ctrl5);
			__ctrl6 = this.__BuildControlddlSystemLanguage();
			@__parser.AddParsedSubObject(__ctrl6);
			__ctrl7 = this.__BuildControlliteralPortsGroupTitle();
			@__parser.AddParsedSubObject(__ctrl7);
			__ctrl8 = this.__BuildControlsettingsNumberWebServerHttpsPort();
			@__parser.AddParsedSubObject(__ctrl8);
			__ctrl9 = this.__BuildControlsettingsNumberPullModeDataTransferPort();
			@__parser.AddParsedSubObject(__ctrl9);
			__ctrl10 = this.__BuildControlemailLifeTestPanel();
			@__parser.AddParsedSubObject(__ctrl10);
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent3));
		}
		
		/// <summary>
		/// __RenderContent3() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __RenderContent3(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
			__w.Write("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        window.addEventListen" +
					"er(\'beforeunload\', function (event) {\r\n            event.stopImmediatePropagation(" +
					");\r\n        });\r\n\r\n        var recipientsValidator = null;\r\n\r\n        window.add" +
					"Event(\'domready\', function() {\r\n            var myClientDataEntry = new clientD" +
					"ataEntry(\'single\');\r\n\r\n            recipientsValidator = new recipientsValidation." +
					"Validator(\'mail\', false);\r\n            recipientsValidator.initialize(\'");
			__w.Write(this.settingsEmailLifeTestRecipient.TextboxClientId);
			__w.Write("\', \'ValidateMailRecipientsButton\');\r\n            recipientsValidator.forceRefresh();" +
					" // field has already a value to validate\r\n        });\r\n         \r\n        fu" +
					"nction afterPopupClosedCallback() {\r\n            recipientsValidator.forceRefres" +
					"h();\r\n        }\r\n    </script>\r\n\r\n     \r\n     ");
			parameterContainer.Controls[0].RenderControl(__w);
			__w.Write("\r\n\r\n\r\n    ");
			parameterContainer.Controls[1].RenderControl(__w);
			__w.Write("\r\n\r\n    <div id=\"box\">\r\n        ");
			parameterContainer.Controls[2].RenderControl(__w);
			__w.Write("\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td class=\"wdeR" +
					"ecordDetail\">\r\n                    <blockquote class=\"detail\">\r\n                   " +
					"     <h5>\r\n                            ");
			parameterContainer.Controls[3].RenderControl(__w);
			__w.Write("\r\n                        </h5>\r\n                        <table>\r\n            " +
					"                <tr>\r\n                                <td style=\"width: 16px\"" +
					"></td>\r\n                                <th>\r\n                                    " +
					"");
			parameterContainer.Controls[4].RenderControl(__w);
			__w.Write("\r\n                                </th>\r\n                                <td>\r\n" +
					"                                    ");
			parameterContainer.Controls[5].RenderControl(__w);
			__w.Write("\r\n                                </td>\r\n                            </tr>\r\n   " +
					"                     </table>\r\n                    </blockquote>\r\n               " +
					"     <blockquote class=\"detail\">\r\n                        <h5>\r\n                " +
					"            ");
			parameterContainer.Controls[6].RenderControl(__w);
			__w.Write("\r\n                        </h5>\r\n                        <table>\r\n               " +
					"             ");
			parameterContainer.Controls[7].RenderControl(__w);
			__w.Write("\r\n                            ");
			parameterContainer.Controls[8].RenderControl(__w);
			__w.Write("\r\n                        </table>\r\n                    </blockquote>\r\n           " +
					"         ");
			parameterContainer.Controls[9].RenderControl(__w);
			__w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n");
		}
		
		/// <summary>
		/// __BuildControlPageTitle1() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private global::ASP.uc_pagetitle_ascx __BuildControlPageTitle1() {
			global::ASP.uc_pagetitle_ascx @__ctrl;
			if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
				@__ctrl = ((global::ASP.uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx))));
			}
			else {
				@__ctrl = new global::ASP.uc_pagetitle_ascx();
			}
			this.PageTitle1 = @__ctrl;
			@__ctrl.InitializeAsUserControl(this.Page);
			@__ctrl.ID = "PageTitle1";
			return @__ctrl;
		}
		
		/// <summary>
		/// __BuildControlContent5() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __BuildControlContent5(System.Web.UI.Control __ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
			global::ASP.uc_pagetitle_ascx __ctrl1;
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
			__ctrl1 = this.__BuildControlPageTitle1();
			@__parser.AddParsedSubObject(__ctrl1);
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
		}
		
		/// <summary>
		/// __BuildControlTree() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		private void __BuildControlTree(settings_generic_system_aspx __ctrl) {
			global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
			__ctrl.MasterPageFile = "~/WorkingArea.master";
			this.InitializeCulture();
			this.AddContentTemplate("CssArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContentCSS)));
			this.AddContentTemplate("TopForm", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControltopForm)));
			this.AddContentTemplate("SubtabsArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent4)));
			this.AddContentTemplate("ScriptArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlScript1)));
			this.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
			this.AddContentTemplate("ContentArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
			this.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
			@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
		}
		
		/// <summary>
		/// FrameworkInitialize() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			this.__BuildControlTree(this);
			this.AddWrappedFileDependencies(__fileDependencies);
			this.Request.ValidateInput();
		}
		
		/// <summary>
		/// GetTypeHashCode() method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		public override int GetTypeHashCode() {
			return -2141343850;
		}
		
		/// <summary>
		/// ProcessRequest(HttpContext) method.
		/// </summary>
		/// <remarks>
		/// Auto-generated method.
		/// </remarks>
		public override void ProcessRequest(System.Web.HttpContext context) {
			base.ProcessRequest(context);
		}
		
		#line hidden
	}
}
#pragma warning restore 1591
