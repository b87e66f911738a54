/*
 * Builds the controls for the read-only real-time alarms view page on top of RealTimeAlarmsView.
 * Seven content templates are registered for WorkingArea.master, and each fills its placeholder
 * with controls made by a build method that also stores the control in the inherited member with
 * the same name. The file dependency list is computed once in the first constructor and shared
 * through static fields. The filter area holds only the network filter, and the toolbar turns on
 * just grid exploration and the grid filter.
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
	/// Session state is available because the class implements IRequiresSessionState. Control
	/// members such as NetworksGrid1 come from RealTimeAlarmsView.
	/// </summary>
	public class alarms_realtimealarms_view_aspx : RealTimeAlarmsView, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
		
		#region " ASP stuff (Generated) "
			/// <summary>
			/// Shared by all instances of this class. It becomes true only after __fileDependencies
			/// has been filled.
			/// </summary>
			private static bool @__initialized;
			
			/// <summary>
			/// Filled once by the constructor and reused by FrameworkInitialize on each request.
			/// </summary>
			private static object @__fileDependencies;
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public alarms_realtimealarms_view_aspx() {
				// Assigned on each instance, because the one-time block below does not cover
				// per-instance state.
				this.AppRelativeVirtualPath = "~/Alarms/RealTimeAlarms_View.aspx";
				if ((alarms_realtimealarms_view_aspx.@__initialized == false)) {
					// The page, the master page and user controls. MngLevSub, WebApiStats and
					// SubtabItem appear here even though this class builds none of them directly.
					string[] fileList = new string[12];
					fileList[0] = "~/UC/SubtabMenuRealTimeAlarms.ascx";
					fileList[1] = "~/Alarms/RealTimeAlarms_View.aspx";
					fileList[2] = "~/UC/PopupStartStop.ascx";
					fileList[3] = "~/UC/ToolBar.ascx";
					fileList[4] = "~/UC/MngLevSub.ascx";
					fileList[5] = "~/UC/GeneralMessage.ascx";
					fileList[6] = "~/UC/NetworkGridControl.ascx";
					fileList[7] = "~/WorkingArea.master";
					fileList[8] = "~/UC/PageTitle.ascx";
					fileList[9] = "~/UC/WebApiStats.ascx";
					fileList[10] = "~/UC/SubtabItem.ascx";
					fileList[11] = "~/UC/NetworkFilter.ascx";
					alarms_realtimealarms_view_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileList);
					// Set last, so the dependencies are in place before any later constructor
					// skips this block.
					alarms_realtimealarms_view_aspx.@__initialized = true;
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
						// Throws InvalidCastException if the application object is not a
						// global_asax.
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
						// A null profile comes back as null. Any other type that is not
						// DefaultProfile throws InvalidCastException.
						return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
					}
				}
				
			#endregion
			
			#region " Handlers for Contents (Generated) "
				
				/// <summary>
				/// Template for SubtabsArea. Controls render in the order they are added.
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
				/// Template for ToolbarArea, using the toolbar configured below.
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
				/// Template for CssArea. The Literal starts empty and can be filled through
				/// modalPopupCSSLink.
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
				/// Template for TopForm, holding the start/stop popup.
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
				/// Template for FilterArea. It holds only the network filter, with no note field or
				/// resize script.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    "));
					uc_networkfilter_ascx @__ctrl1;
					@__ctrl1 = this.@__BuildControlNetworkFilter1();
					@__ctrl.Controls.Add(@__ctrl1);
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n"));
				}
				
				/// <summary>
				/// Template for ContentArea. The general message renders above the grid because it
				/// is added first.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
					@__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n    \r\n     "));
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
				/// Template for PageTitleArea.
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
				/// The control is stored in the inherited member before InitializeAsUserControl, so
				/// base-class code can reach it after the tree is built. InitializeAsUserControl
				/// with this page lets the control build its own children, and the ID set last
				/// fixes its naming.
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
				/// Only grid exploration and the grid filter are switched on here. Selection and
				/// confirmation commands keep whatever defaults the toolbar gives them.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private uc_toolbar_ascx @__BuildControlToolBar1() {
					uc_toolbar_ascx @__ctrl;
					
					@__ctrl = new uc_toolbar_ascx();
					this.ToolBar1 = @__ctrl;
					@__ctrl.InitializeAsUserControl(this.Page);
					@__ctrl.ID = "ToolBar1";
					
					
			@__ctrl.GridExplorationVisible = true;
			
					
			@__ctrl.GridFilterVisible = true;
			
					return @__ctrl;
				}
				
				/// <summary>
				/// A plain Literal needs no InitializeAsUserControl call. TemplateControl links it
				/// to this page instead.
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
				/// ExtraCssClass reaches the control through IAttributeAccessor as an attribute
				/// with value "actionfeedback", not through a typed property.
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
				/// Sets the master page before registering templates. The placeholder names must
				/// match ContentPlaceHolder IDs in WorkingArea.master, and the templates run only
				/// when the master instantiates them.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				private void @__BuildControlTree(alarms_realtimealarms_view_aspx @__ctrl) {
					@__ctrl.EnableEventValidation = true;
					@__ctrl.MasterPageFile = "~/WorkingArea.master";
					// Culture is set up before any control is created.
					this.InitializeCulture();
					this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent4));
					this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
					this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlCss1));
					this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControltopForm));
					this.AddContentTemplate("FilterArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
					this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
					this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
					
					// Whitespace literals between the top-level content blocks. The templates
					// supply the visible markup.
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
				/// Runs before the rest of the page life cycle. The base setup runs first, then the
				/// tree, then the cached dependencies, then request validation.
				/// </summary>
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				protected override void FrameworkInitialize() {
					base.FrameworkInitialize();
					this.@__BuildControlTree(this);
					this.AddWrappedFileDependencies(alarms_realtimealarms_view_aspx.@__fileDependencies);
					// Makes later reads of form, query string or cookie values throw
					// HttpRequestValidationException when they contain markup-like input.
					this.Request.ValidateInput();
				}
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public override int GetTypeHashCode() {
					// A fixed value for this class, distinct from the acknowledge page's value.
					// ASP.NET uses it to match view state to the page type.
					return 1184951160;
				}
				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public override void ProcessRequest(System.Web.HttpContext context) {
					// The Page base runs the full life cycle for the request.
					base.ProcessRequest(context);
				}
			#endregion
		#endregion
	}
}
