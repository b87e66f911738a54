/*
 * Builds the control tree for the real-time alarms acknowledge page on top of
 * RealTimeAlarmsAcknowledge. FrameworkInitialize calls __BuildControlTree, which sets the master
 * page and registers one template builder for each content placeholder. Each builder writes
 * literal markup around controls made by a matching __BuildControl method, and that method also
 * stores the instance in the inherited member of the same name. The list of file dependencies is
 * built once per class in the constructor and then shared by all later instances through static
 * fields. Unlike the view page, the filter area also holds a note title, a note text box and a
 * width script, and the toolbar shows selection and alarm confirmation commands.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dalvato.Go.Presentation.Web.Alarms;
using Dalvato.Go.Presentation.Web.UC;
using System.Web.UI.WebControls;
using Dalvato.Go.Frontend.Web.App_Code;

using System.Web.Services;

namespace ASP
{
	/// <summary>
	/// IRequiresSessionState gives this handler access to session state during ProcessRequest. The
	/// control members it fills, such as ToolBar1 and tbxNote, are inherited from
	/// RealTimeAlarmsAcknowledge.
	/// </summary>
	public class alarms_realtimealarms_acknowledge_aspx : RealTimeAlarmsAcknowledge, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
		
		#region " ASP stuff (Generated) "
			/// <summary>
			/// Static, so one flag covers every instance of this page class. Once it is true, later
			/// constructions skip building the dependency list.
			/// </summary>
			private static bool @__initialized;
			
			/// <summary>
			/// Holds whatever GetWrappedFileDependencies returned. FrameworkInitialize hands it to
			/// AddWrappedFileDependencies on each request, so it must be set before any instance
			/// reaches that point.
			/// </summary>
			private static object @__fileDependencies;
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public alarms_realtimealarms_acknowledge_aspx() {
				// Set on every instance before the one-time check, because the virtual path is
				// per-instance state and is not cached.
				this.AppRelativeVirtualPath = "~/Alarms/RealTimeAlarms_Acknowledge.aspx";
				if ((alarms_realtimealarms_acknowledge_aspx.@__initialized == false)) {
					// Twelve entries: the page markup, the master page and user controls.
					// MngLevSub, WebApiStats and SubtabItem are listed, but no build method in
					// this class creates them.
					string[] fileList = new string[12];
					fileList[0] = "~/UC/SubtabMenuRealTimeAlarms.ascx";
					fileList[1] = "~/UC/PopupStartStop.ascx";
					fileList[2] = "~/UC/ToolBar.ascx";
					fileList[3] = "~/UC/MngLevSub.ascx";
					fileList[4] = "~/UC/GeneralMessage.ascx";
					fileList[5] = "~/UC/NetworkGridControl.ascx";
					fileList[6] = "~/Alarms/RealTimeAlarms_Acknowledge.aspx";
					fileList[7] = "~/WorkingArea.master";
					fileList[8] = "~/UC/PageTitle.ascx";
					fileList[9] = "~/UC/WebApiStats.ascx";
					fileList[10] = "~/UC/SubtabItem.ascx";
					fileList[11] = "~/UC/NetworkFilter.ascx";
					// Assigned before the flag at 39 is set, so no instance can see the flag set
					// while this field is still null.
					alarms_realtimealarms_acknowledge_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileList);
					alarms_realtimealarms_acknowledge_aspx.@__initialized = true;
				}
			}
			
			#region " Non-public properties "
				
				/// <summary>
				/// Convenience property for <code>(global_asax)this.Context.ApplicationInstance</code>
				/// </summary>
				/// <value>The context's current application instance as a type of global_asax.</value>
				/// <remarks>Provides access to untyped properties, as well as the HttpContext, HttpRequest, and HttpResponse objects.</remarks>
				protected global_asax ApplicationInstance {
					[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
					get {
						// A direct cast, so it throws InvalidCastException when the running
						// application object is not a global_asax.
						return ((global_asax)(this.Context.ApplicationInstance));
					}
				}
				
				/// <summary>
				/// Convenience property for <code>(DefaultProfile)this.Context.Profile</code>
				/// </summary>
				/// <value>The context's current profile as a type of DefaultProfile.</value>
				/// <remarks>Provides access to untyped profile properties and Profile Groups.</remarks>
				protected global::System.Web.Profile.DefaultProfile Profile {
					[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
					get {
						// A null profile passes through the cast as null; any other type that is
						// not DefaultProfile throws InvalidCastException.
						return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
					}
				}
				
			#endregion
			
			#region " Handlers for Contents (Generated) "
				
				/// <summary>
				/// Fills the SubtabsArea placeholder (see __BuildControlTree). The order of
				/// Controls.Add calls is the render order, so the newline literals frame the
				/// submenu.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    "));
					uc_subtabmenurealtimealarms_ascx @__ctrl1;
					@__ctrl1 = this.@__BuildControlSubtabMenuRealTimeAlarms1();
					@__ctrl.Controls.Add(@__ctrl1);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n"));
				}
				
				/// <summary>
				/// Fills ToolbarArea with the toolbar that __BuildControlToolBar1 configures.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    "));
					uc_toolbar_ascx @__ctrl1;
					@__ctrl1 = this.@__BuildControlToolBar1();
					@__ctrl.Controls.Add(@__ctrl1);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n"));
				}
				
				/// <summary>
				/// Fills CssArea with an empty Literal. Its text can be set later through the
				/// inherited modalPopupCSSLink member.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlCss1(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    "));
					global::System.Web.UI.WebControls.Literal @__ctrl1;
					@__ctrl1 = this.@__BuildControlmodalPopupCSSLink();
					@__ctrl.Controls.Add(@__ctrl1);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n"));
				}
				
				/// <summary>
				/// Fills TopForm with the start/stop popup control.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControltopForm(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    "));
					uc_popupstartstop_ascx @__ctrl1;
					@__ctrl1 = this.@__BuildControlpopupStartStop();
					@__ctrl.Controls.Add(@__ctrl1);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n"));
				}
				
				/// <summary>
				/// Fills FilterArea in render order: a heading holding lblTitleNote, a one-cell
				/// table holding tbxNote, then NetworkFilter1, then an inline script.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    <h6>\r\n        "));
					global::System.Web.UI.WebControls.Literal @__ctrl1;
					@__ctrl1 = this.@__BuildControllblTitleNote();
					@__ctrl.Controls.Add(@__ctrl1);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    </h6>\r\n    <table>\r\n        <tbody>\r\n            <tr>\r\n                <td>\r\n                    "));
					global::System.Web.UI.WebControls.TextBox @__ctrl2;
					@__ctrl2 = this.@__BuildControltbxNote();
					@__ctrl.Controls.Add(@__ctrl2);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("</td>\r\n            </tr>\r\n        </tbody>\r\n    </table>\r\n    "));
					uc_networkfilter_ascx @__ctrl3;
					@__ctrl3 = this.@__BuildControlNetworkFilter1();
					@__ctrl.Controls.Add(@__ctrl3);
					// On the client's domready event, the script widens the element with client id
					// 'sgnFilterShow_inpDevDescription' to 215px, the same width given to tbxNote
					// at 231, so the two inputs line up. It depends on addEvent, $ and setStyle
					// already being defined in the browser.
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n\t    //<![CDATA[\r\n\t\t    window.addEvent(\'domready\',function()\r\n\t\t    {\r\n\t\t        $(\'sgnFilterShow_inpDevDescription\').setStyle(\'width\', \'215px\');\r\n\t\t    });\r\n\t    //]]>\r\n    </script>\r\n"));
				}
				
				/// <summary>
				/// Fills ContentArea. GeneralMessage1 is added before the grid, so feedback
				/// messages render above the network grid.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n\r\n      "));
					uc_generalmessage_ascx @__ctrl1;
					@__ctrl1 = this.@__BuildControlGeneralMessage1();
					@__ctrl.Controls.Add(@__ctrl1);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n\r\n    "));
					uc_networkgridcontrol_ascx @__ctrl2;
					@__ctrl2 = this.@__BuildControlNetworksGrid1();
					@__ctrl.Controls.Add(@__ctrl2);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n"));
				}
				
				/// <summary>
				/// Fills PageTitleArea with the page title control.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    "));
					uc_pagetitle_ascx @__ctrl1;
					@__ctrl1 = this.@__BuildControlPageTitle1();
					@__ctrl.Controls.Add(@__ctrl1);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n"));
				}
			#endregion
			
			#region " Tool controls (Generated) "
				
				/// <summary>
				/// Each user control builder follows the same order. It creates the control, stores
				/// it in the inherited member so page code can reach it, calls
				/// InitializeAsUserControl with this page so the control builds its own children,
				/// and then sets the ID that is used for its naming and postback identity.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private uc_subtabmenurealtimealarms_ascx @__BuildControlSubtabMenuRealTimeAlarms1() {
					uc_subtabmenurealtimealarms_ascx @__ctrl;
					
					@__ctrl = new uc_subtabmenurealtimealarms_ascx();
					this.SubtabMenuRealTimeAlarms1 = @__ctrl;
					@__ctrl.InitializeAsUserControl(this.Page);
					@__ctrl.ID = "SubtabMenuRealTimeAlarms1";
					
					return @__ctrl;
				}
				
				/// <summary>
				/// Turns on four toolbar sections: selection commands, grid exploration, grid
				/// filter and alarm confirmation. The view page turns on only exploration and
				/// filter.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private uc_toolbar_ascx @__BuildControlToolBar1() {
					uc_toolbar_ascx @__ctrl;
					
					@__ctrl = new uc_toolbar_ascx();
					this.ToolBar1 = @__ctrl;
					@__ctrl.InitializeAsUserControl(this.Page);
					@__ctrl.ID = "ToolBar1";
					
					
			@__ctrl.SelectionCommandsVisible = true;
			
					
			@__ctrl.GridExplorationVisible = true;
			
					
			@__ctrl.GridFilterVisible = true;
			
					
			@__ctrl.ConfirmAlarmsVisible = true;
			
					return @__ctrl;
				}
				
				/// <summary>
				/// A plain Literal, not a user control, so it needs no InitializeAsUserControl
				/// call. Setting TemplateControl ties it to this page instead.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private global::System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
					global::System.Web.UI.WebControls.Literal @__ctrl;
					
					@__ctrl = new global::System.Web.UI.WebControls.Literal();
					this.modalPopupCSSLink = @__ctrl;
					@__ctrl.TemplateControl = this;
					@__ctrl.ID = "modalPopupCSSLink";
					return @__ctrl;
				}
				
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private uc_popupstartstop_ascx @__BuildControlpopupStartStop() {
					uc_popupstartstop_ascx @__ctrl;
					
					@__ctrl = new uc_popupstartstop_ascx();
					this.popupStartStop = @__ctrl;
					@__ctrl.InitializeAsUserControl(this.Page);
					@__ctrl.ID = "popupStartStop";
					
					return @__ctrl;
				}
				
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private global::System.Web.UI.WebControls.Literal @__BuildControllblTitleNote() {
					global::System.Web.UI.WebControls.Literal @__ctrl;
					
					@__ctrl = new global::System.Web.UI.WebControls.Literal();
					this.lblTitleNote = @__ctrl;
					@__ctrl.TemplateControl = this;
					@__ctrl.ID = "lblTitleNote";
					return @__ctrl;
				}
				
				/// <summary>
				/// ApplyStyleSheetSkin applies the page theme's skin for TextBox before the ID and
				/// inline style are set, so the inline width, font size and height are applied on
				/// top of the skin.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private global::System.Web.UI.WebControls.TextBox @__BuildControltbxNote() {
					global::System.Web.UI.WebControls.TextBox @__ctrl;
					
					@__ctrl = new global::System.Web.UI.WebControls.TextBox();
					this.tbxNote = @__ctrl;
					@__ctrl.TemplateControl = this;
					@__ctrl.ApplyStyleSheetSkin(this.Page);
					@__ctrl.ID = "tbxNote";
					
					
			((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Style", "width: 215px; font-size: 10px; height: 16px;");
			return @__ctrl;
				}
				
				/// <summary>
				/// The network filter sits below the note field in FilterArea. Its rendered markup
				/// holds the element that the script at 123 resizes.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private uc_networkfilter_ascx @__BuildControlNetworkFilter1() {
					uc_networkfilter_ascx @__ctrl;
					
					@__ctrl = new uc_networkfilter_ascx();
					this.NetworkFilter1 = @__ctrl;
					@__ctrl.InitializeAsUserControl(this.Page);
					@__ctrl.ID = "NetworkFilter1";
					
					return @__ctrl;
				}
				
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private uc_pagetitle_ascx @__BuildControlPageTitle1() {
					uc_pagetitle_ascx @__ctrl;
					
					@__ctrl = new uc_pagetitle_ascx();
					this.PageTitle1 = @__ctrl;
					@__ctrl.InitializeAsUserControl(this.Page);
					@__ctrl.ID = "PageTitle1";
					
					return @__ctrl;
				}
				
				/// <summary>
				/// ExtraCssClass is set through IAttributeAccessor as an untyped attribute with
				/// value "actionfeedback", not as a typed property assignment.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
					uc_generalmessage_ascx @__ctrl;
					
					@__ctrl = new uc_generalmessage_ascx();
					this.GeneralMessage1 = @__ctrl;
					@__ctrl.InitializeAsUserControl(this.Page);
					@__ctrl.ID = "GeneralMessage1";
					
					
			((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
			
					return @__ctrl;
				}
				
				/// <summary>
				/// The network grid is the main content of the page and follows GeneralMessage1 in
				/// ContentArea.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private uc_networkgridcontrol_ascx @__BuildControlNetworksGrid1() {
					uc_networkgridcontrol_ascx @__ctrl;
					
					@__ctrl = new uc_networkgridcontrol_ascx();
					this.NetworksGrid1 = @__ctrl;
					@__ctrl.InitializeAsUserControl(this.Page);
					@__ctrl.ID = "NetworksGrid1";
					
					return @__ctrl;
				}
			#endregion
			
			#region " BuildTree (Generated) "
				
				/// <summary>
				/// Runs once per request from FrameworkInitialize. MasterPageFile is set before the
				/// content templates are registered, and each placeholder name must match a
				/// ContentPlaceHolder ID in WorkingArea.master. The templates are only registered
				/// here; they run when the master page instantiates its placeholders.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlTree(alarms_realtimealarms_acknowledge_aspx @__ctrl) {
					@__ctrl.EnableEventValidation = true;
					@__ctrl.MasterPageFile = "~/WorkingArea.master";
					// InitializeCulture runs before any control is created, so culture settings
					// chosen by the base page are in effect while controls are built.
					this.InitializeCulture();
					this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent4));
					this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
					this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlCss1));
					this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControltopForm));
					this.AddContentTemplate("FilterArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
					this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
					this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
					
					// Six newline literals for the whitespace between the top-level content
					// blocks. The visible output comes from the templates registered above.
					@__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n"));
					@__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n"));
					@__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n"));
					@__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n"));
					@__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n"));
					@__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n"));
				}
			#endregion
			
			#region " Framework Setup (Generated) "
				/// <summary>
				/// Order matters: base setup first, then the control tree, then the cached
				/// dependencies, which are non-null by now because the constructor ran first.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				protected override void FrameworkInitialize() {
					base.FrameworkInitialize();
					this.@__BuildControlTree(this);
					this.AddWrappedFileDependencies(alarms_realtimealarms_acknowledge_aspx.@__fileDependencies);
					// Turns on request validation, so reading form, query string or cookie values
					// that contain markup-like input throws HttpRequestValidationException.
					this.Request.ValidateInput();
				}
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public override int GetTypeHashCode() {
					// A fixed value for this page class. ASP.NET uses it to tie view state to the
					// page type, and the view page returns a different value.
					return -39142773;
				}
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public override void ProcessRequest(System.Web.HttpContext context) {
					// Passes straight to the Page base, which runs the whole life cycle, including
					// FrameworkInitialize.
					base.ProcessRequest(context);
				}
			#endregion
		#endregion
	}
}
