/*
 * Builds and renders a navigation menu as an ASP.NET user control: a row of six tab captions and
 * five blocks of sub-menu entries. When the control is set up, FrameworkInitialize calls
 * __BuildControlTree. That method runs one builder per child, appends the 32 results to the
 * control's children in a fixed order, and installs __Render__control1 as the render delegate.
 * Each builder stores its child in an inherited field and assigns an ID plus either a caption or
 * an ObjId. At render time the delegate writes literal HTML and emits each child by position,
 * Controls[0] through Controls[31], so build order and render indices must stay in step.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    #line 1 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    #line default
    #line hidden
    
    public class uc_menugeneral_ascx : Dalvato.Go.Presentation.Web.UC.MenuGeneral {
        private static bool __initialized;

        /// <summary>
        /// Records the control's application-relative path. ASP.NET uses it as the base when it
        /// resolves "~/" and other relative URLs inside this control. Set it before any child is
        /// built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public uc_menugeneral_ascx() {
            ((System.Web.UI.UserControl)(this)).AppRelativeVirtualPath = "~/UC/MenuGeneral.ascx";
            if ((ASP.uc_menugeneral_ascx.__initialized == false)) {
                ASP.uc_menugeneral_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Gives typed access to the current request's profile. The explicit cast throws
        /// InvalidCastException if Context.Profile holds an object of another type, and reading it
        /// needs a live HttpContext.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives typed access to the running application object. The cast succeeds only when
        /// Context.ApplicationInstance is the application's global_asax class; otherwise the getter
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #pragma warning disable 1998
        /// <summary>
        /// Creates the first tab caption, a Label whose text is Equipment. __BuildControlTree adds
        /// it first, so the render method finds it at Controls[0] inside the anchor of the mngTab99
        /// tab.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlmngTabLbl99() {
            System.Web.UI.WebControls.Label @__ctrl;
            // If the application has registered a service provider in
            // HttpRuntime.WebObjectActivator, the label is requested from it so the provider can
            // supply the instance. Otherwise it is created with new. Every builder in this class
            // makes the same two-way choice.
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label)));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            
            #line 20 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Stores the label in the inherited field so members of the base class can reach it by
            // name. From this point on, the field refers to the instance, even while styling and
            // ID assignment are still in progress.
            this.mngTabLbl99 = @__ctrl;
            
            #line default
            #line hidden
            // Applies the page's style sheet theme skin, if one is set, before the ID and caption
            // are assigned. Values assigned afterwards therefore override the theme's defaults
            // rather than being overwritten by them.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line 20 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                // Must stay unique among this control's children. A user control is a naming
                // container, so the span this label renders gets a client id built from the
                // container's id plus this value, not the bare string.
                this.mngTabLbl99.ID = "mngTabLbl99"; 
            
            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("Equipment"));
            // Label treats a single literal child as its Text, so the literal added just above
            // becomes the caption Equipment. The label is returned without a parent;
            // __BuildControlTree attaches it.
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Creates the second caption, Data, which becomes Controls[1]. It is rendered inside the
        /// mngTab0 anchor, whose rel attribute names the mngLev0 block of data and energy entries.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlmngTabLbl0() {
            System.Web.UI.WebControls.Label @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label)));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            
            #line 23 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.mngTabLbl0 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line 23 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.mngTabLbl0.ID = "mngTabLbl0"; 
            
            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("Data"));
            // The returned label has the ID mngTabLbl0 while its tab div is mngTab0. The render
            // method pairs label and tab only by position in Controls, never by comparing these
            // strings.
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Creates the Alarms caption, Controls[2]. It is shown in the mngTab1 tab, which points to
        /// the mngLev1 block holding the real-time and historical alarm entries.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlmngTabLbl1() {
            System.Web.UI.WebControls.Label @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label)));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            
            #line 26 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.mngTabLbl1 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line 26 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.mngTabLbl1.ID = "mngTabLbl1"; 
            
            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("Alarms"));
            // Returned as the third child. Changing its caption text changes only the visible tab
            // label, not the tab's id or rel values, which are fixed in the render method's HTML.
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Creates the Tools caption, Controls[3], placed in the mngTab2 tab. That tab is tied to
        /// mngLev2, which holds five tools entries.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlmngTabLbl2() {
            System.Web.UI.WebControls.Label @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label)));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            
            #line 29 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.mngTabLbl2 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line 29 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.mngTabLbl2.ID = "mngTabLbl2"; 
            
            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("Tools"));
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Creates the Settings caption, Controls[4], for the mngTab3 tab. That tab's div is the
        /// only one with the extra class keep-tab-when-offline-network, and its block mngLev3 holds
        /// seven entries.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlmngTabLbl3() {
            System.Web.UI.WebControls.Label @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label)));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            
            #line 32 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.mngTabLbl3 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line 32 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.mngTabLbl3.ID = "mngTabLbl3"; 
            
            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("Settings"));
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Creates the Computer caption, Controls[5], the last tab label. It sits in mngTab4, whose
        /// rel targets mngLev4 with six computer entries.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlmngTabLbl4() {
            System.Web.UI.WebControls.Label @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label)));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            
            #line 35 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.mngTabLbl4 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line 35 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.mngTabLbl4.ID = "mngTabLbl4"; 
            
            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("Computer"));
            // After this label, every remaining child is a sub-menu user control rather than a
            // Label, and those children carry an ObjId instead of literal text.
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Creates the first sub-menu entry, Controls[6], written first inside the mngLev0 block.
        /// Unlike the labels, these children are of the uc_mnglevsub_ascx user-control type, and
        /// each gets an ObjId as well as an ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControldataOverview() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            // Makes the same activator-or-new choice as the label builders, here requesting the
            // user-control type from the registered service provider.
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 38 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // The inherited field refers to the instance from here on, including during the
            // initialization call that follows.
            this.dataOverview = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 38 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                // InitializeAsUserControl, called just above, attaches the child to the page and
                // builds the child's own control tree. ID and ObjId are set only afterwards. These
                // builders do not call ApplyStyleSheetSkin, unlike the label builders.
                this.dataOverview.ID = "dataOverview";
                // ObjId matches the ID here, as it does for most entries. Four entries further
                // down are given an ObjId that differs from their ID.
                this.dataOverview.ObjId = "dataOverview";
            
            #line default
            #line hidden
            // The child is returned without a parent. Its position in Controls, and so its place
            // on the page, comes only from the order of calls in __BuildControlTree.
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[7], the second entry of mngLev0. The render method writes it directly
        /// after the overview entry, separated only by whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControldataRealTimeTable() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 39 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.dataRealTimeTable = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 39 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.dataRealTimeTable.ID = "dataRealTimeTable";
                this.dataRealTimeTable.ObjId = "dataRealTimeTable";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[8], the third data entry. Moving its call in __BuildControlTree would
        /// shift it and every later child into a different render slot, and therefore under a
        /// different tab.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControldataHistoricalTable() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 40 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.dataHistoricalTable = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 40 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.dataHistoricalTable.ID = "dataHistoricalTable";
                this.dataHistoricalTable.ObjId = "dataHistoricalTable";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[9], the fourth entry in mngLev0, following the historical table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControldataHistoricalChart() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 41 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.dataHistoricalChart = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 41 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.dataHistoricalChart.ID = "dataHistoricalChart";
                this.dataHistoricalChart.ObjId = "dataHistoricalChart";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[10], the fifth entry in mngLev0. The energy entries share the data block
        /// with the data entries rather than having a tab block of their own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlenergyReportTable() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 42 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.energyReportTable = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 42 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.energyReportTable.ID = "energyReportTable";
                this.energyReportTable.ObjId = "energyReportTable";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[11], the last entry written before the mngLev0 div is closed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlenergyReportChart() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 43 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.energyReportChart = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 43 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.energyReportChart.ID = "energyReportChart";
                this.energyReportChart.ObjId = "energyReportChart";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[12], the first of the two entries in mngLev1, the block the Alarms tab
        /// points to.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlalarmsRealTimeAlarms() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 46 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.alarmsRealTimeAlarms = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 46 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.alarmsRealTimeAlarms.ID = "alarmsRealTimeAlarms";
                this.alarmsRealTimeAlarms.ObjId = "alarmsRealTimeAlarms";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[13], which closes the two-entry mngLev1 block.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlalarmsHistoricalAlarms() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 47 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.alarmsHistoricalAlarms = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 47 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.alarmsHistoricalAlarms.ID = "alarmsHistoricalAlarms";
                this.alarmsHistoricalAlarms.ObjId = "alarmsHistoricalAlarms";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[14], which opens the five-entry mngLev2 block belonging to the Tools
        /// tab.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControltoolsStartStop() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 50 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.toolsStartStop = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 50 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.toolsStartStop.ID = "toolsStartStop";
                this.toolsStartStop.ObjId = "toolsStartStop";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[15], the second entry in mngLev2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControltoolsCommands() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 51 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.toolsCommands = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 51 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.toolsCommands.ID = "toolsCommands";
                this.toolsCommands.ObjId = "toolsCommands";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[16], the third entry in mngLev2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControltoolsParameters() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 52 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.toolsParameters = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 52 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.toolsParameters.ID = "toolsParameters";
                this.toolsParameters.ObjId = "toolsParameters";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[17], the fourth entry in mngLev2. Its ID and ObjId use the letters RVD
        /// exactly as written, and both values are the same string.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControltoolsRVD() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 53 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.toolsRVD = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 53 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.toolsRVD.ID = "toolsRVD";
                this.toolsRVD.ObjId = "toolsRVD";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[18], the last of the five entries in mngLev2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControltoolsLayout() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 54 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.toolsLayout = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 54 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.toolsLayout.ID = "toolsLayout";
                this.toolsLayout.ObjId = "toolsLayout";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[19], the first of seven entries in mngLev3, the block of the Settings
        /// tab.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlsettingsNetworks() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 55 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.settingsNetworks = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 55 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.settingsNetworks.ID = "settingsNetworks";
                this.settingsNetworks.ObjId = "settingsNetworks";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[20], the second settings entry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlsettingsAccounts() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 56 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.settingsAccounts = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 56 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.settingsAccounts.ID = "settingsAccounts";
                this.settingsAccounts.ObjId = "settingsAccounts";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[21], the third settings entry, which is one of the four children whose
        /// ObjId differs from its ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlsettingsAlarms() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 57 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.settingsAlarms = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 57 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.settingsAlarms.ID = "settingsAlarms";
                // ObjId differs from the ID here. The child receives settingsRecipients, so
                // anything keyed on ObjId sees that value, while a lookup by ID still uses
                // settingsAlarms.
                this.settingsAlarms.ObjId = "settingsRecipients";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[22], the fourth settings entry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlsettingsScheduler() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 58 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.settingsScheduler = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 58 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.settingsScheduler.ID = "settingsScheduler";
                this.settingsScheduler.ObjId = "settingsScheduler";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[23], the fifth settings entry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlsettingsArchive() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 59 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.settingsArchive = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 59 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.settingsArchive.ID = "settingsArchive";
                this.settingsArchive.ObjId = "settingsArchive";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[24], the sixth settings entry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlsettingsGeneral() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 60 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.settingsGeneral = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 60 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.settingsGeneral.ID = "settingsGeneral";
                this.settingsGeneral.ObjId = "settingsGeneral";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[25], the last entry in mngLev3; the render method closes that block
        /// right after it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlsettingsOnlineOfflineToggle() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 61 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.settingsOnlineOfflineToggle = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 61 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.settingsOnlineOfflineToggle.ID = "settingsOnlineOfflineToggle";
                this.settingsOnlineOfflineToggle.ObjId = "settingsOnlineOfflineToggle";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[26], the first of six entries in mngLev4, the block of the Computer tab.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlcomputerInformation() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 64 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.computerInformation = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 64 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.computerInformation.ID = "computerInformation";
                this.computerInformation.ObjId = "computerInformation";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[27], the second computer entry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlcomputerUpgrade() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 65 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.computerUpgrade = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 65 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.computerUpgrade.ID = "computerUpgrade";
                this.computerUpgrade.ObjId = "computerUpgrade";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[28], the third computer entry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlcomputerReboot() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 66 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.computerReboot = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 66 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.computerReboot.ID = "computerReboot";
                this.computerReboot.ObjId = "computerReboot";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[29], the fourth computer entry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlcomputerUpdateLicense() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 67 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.computerUpdateLicense = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 67 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.computerUpdateLicense.ID = "computerUpdateLicense";
                // ObjId is updateLicense, without the computer prefix that the ID carries.
                this.computerUpdateLicense.ObjId = "updateLicense";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[30], the fifth computer entry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlcomputerBackupRestore() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 68 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.computerBackupRestore = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 68 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.computerBackupRestore.ID = "computerBackupRestore";
                // ObjId is BackupRestore, starting with a capital letter and without the prefix
                // used in the ID.
                this.computerBackupRestore.ObjId = "BackupRestore";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Builds Controls[31], the final child and the last entry in mngLev4.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_mnglevsub_ascx __BuildControlcomputerUserActivity() {
            ASP.uc_mnglevsub_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (ASP.uc_mnglevsub_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_mnglevsub_ascx)));
            }
            else {
                @__ctrl = new ASP.uc_mnglevsub_ascx();
            }
            
            #line 69 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            this.computerUserActivity = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line 69 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            
                this.computerUserActivity.ID = "computerUserActivity";
                // ObjId is UserActivity, again capitalised and without the computer prefix of the
                // ID.
                this.computerUserActivity.ObjId = "UserActivity";
            
            #line default
            #line hidden
            // Last builder. Any entry added to the menu needs its own builder, a matching call in
            // __BuildControlTree, and a render index that agrees with its position.
            return @__ctrl;
        }
        #pragma warning restore 1998

        #pragma warning disable 1998
        /// <summary>
        /// Fills the control passed in (FrameworkInitialize supplies this) with its 32 children.
        /// Each builder's result goes to AddParsedSubObject, which on a plain control appends it to
        /// Controls, so insertion order becomes the index the render delegate reads. The render
        /// delegate is installed at the end.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(ASP.uc_menugeneral_ascx __ctrl) {
            // Six Label slots for the tab captions, followed by 26 sub-menu slots. Each local only
            // holds a child between its builder call and its AddParsedSubObject call.
            System.Web.UI.WebControls.Label __ctrl1;
            System.Web.UI.WebControls.Label __ctrl2;
            System.Web.UI.WebControls.Label __ctrl3;
            System.Web.UI.WebControls.Label __ctrl4;
            System.Web.UI.WebControls.Label __ctrl5;
            System.Web.UI.WebControls.Label __ctrl6;
            ASP.uc_mnglevsub_ascx __ctrl7;
            ASP.uc_mnglevsub_ascx __ctrl8;
            ASP.uc_mnglevsub_ascx __ctrl9;
            ASP.uc_mnglevsub_ascx __ctrl10;
            ASP.uc_mnglevsub_ascx __ctrl11;
            ASP.uc_mnglevsub_ascx __ctrl12;
            ASP.uc_mnglevsub_ascx __ctrl13;
            ASP.uc_mnglevsub_ascx __ctrl14;
            ASP.uc_mnglevsub_ascx __ctrl15;
            ASP.uc_mnglevsub_ascx __ctrl16;
            ASP.uc_mnglevsub_ascx __ctrl17;
            ASP.uc_mnglevsub_ascx __ctrl18;
            ASP.uc_mnglevsub_ascx __ctrl19;
            ASP.uc_mnglevsub_ascx __ctrl20;
            ASP.uc_mnglevsub_ascx __ctrl21;
            ASP.uc_mnglevsub_ascx __ctrl22;
            ASP.uc_mnglevsub_ascx __ctrl23;
            ASP.uc_mnglevsub_ascx __ctrl24;
            ASP.uc_mnglevsub_ascx __ctrl25;
            ASP.uc_mnglevsub_ascx __ctrl26;
            ASP.uc_mnglevsub_ascx __ctrl27;
            ASP.uc_mnglevsub_ascx __ctrl28;
            ASP.uc_mnglevsub_ascx __ctrl29;
            ASP.uc_mnglevsub_ascx __ctrl30;
            ASP.uc_mnglevsub_ascx __ctrl31;
            ASP.uc_mnglevsub_ascx __ctrl32;
            // Labels come first: Controls[0] to Controls[5] are the six tab captions, in the same
            // order as the tabs in the HTML.
            __ctrl1 = this.__BuildControlmngTabLbl99();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            __ctrl2 = this.__BuildControlmngTabLbl0();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl2);
            __ctrl3 = this.__BuildControlmngTabLbl1();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl3);
            __ctrl4 = this.__BuildControlmngTabLbl2();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl4);
            __ctrl5 = this.__BuildControlmngTabLbl3();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl5);
            __ctrl6 = this.__BuildControlmngTabLbl4();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl6);
            // From here the sub-menu entries follow block by block: six for data, two for alarms,
            // five for tools, seven for settings and six for computer. Together they make
            // Controls[6] to Controls[31].
            __ctrl7 = this.__BuildControldataOverview();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl7);
            __ctrl8 = this.__BuildControldataRealTimeTable();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl8);
            __ctrl9 = this.__BuildControldataHistoricalTable();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl9);
            __ctrl10 = this.__BuildControldataHistoricalChart();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl10);
            __ctrl11 = this.__BuildControlenergyReportTable();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl11);
            __ctrl12 = this.__BuildControlenergyReportChart();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl12);
            __ctrl13 = this.__BuildControlalarmsRealTimeAlarms();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl13);
            __ctrl14 = this.__BuildControlalarmsHistoricalAlarms();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl14);
            __ctrl15 = this.__BuildControltoolsStartStop();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl15);
            __ctrl16 = this.__BuildControltoolsCommands();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl16);
            __ctrl17 = this.__BuildControltoolsParameters();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl17);
            __ctrl18 = this.__BuildControltoolsRVD();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl18);
            __ctrl19 = this.__BuildControltoolsLayout();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl19);
            // Settings entries start at index 19. Inserting an entry anywhere above this line
            // requires every later render index to be raised by one.
            __ctrl20 = this.__BuildControlsettingsNetworks();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl20);
            __ctrl21 = this.__BuildControlsettingsAccounts();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl21);
            __ctrl22 = this.__BuildControlsettingsAlarms();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl22);
            __ctrl23 = this.__BuildControlsettingsScheduler();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl23);
            __ctrl24 = this.__BuildControlsettingsArchive();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl24);
            __ctrl25 = this.__BuildControlsettingsGeneral();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl25);
            __ctrl26 = this.__BuildControlsettingsOnlineOfflineToggle();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl26);
            // Computer entries occupy indices 26 to 31, the tail of Controls.
            __ctrl27 = this.__BuildControlcomputerInformation();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl27);
            __ctrl28 = this.__BuildControlcomputerUpgrade();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl28);
            __ctrl29 = this.__BuildControlcomputerReboot();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl29);
            __ctrl30 = this.__BuildControlcomputerUpdateLicense();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl30);
            __ctrl31 = this.__BuildControlcomputerBackupRestore();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl31);
            __ctrl32 = this.__BuildControlcomputerUserActivity();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl32);
            // Installed after all children are in place. When this control renders, the delegate
            // runs with this control as parameterContainer and writes the markup instead of
            // rendering the children one after another.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        #line default
        #line hidden
        /// <summary>
        /// Writes the menu markup directly to the writer and renders each child in place by
        /// position. The outer div menuGeneral holds a nav of six tab divs and a mngLevs container
        /// of five lev divs. Each tab's rel equals the id of its lev div, except mngTab99, whose
        /// rel is none and whose anchor links to a fixed path.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Opens menuGeneral and the tab strip. The logo div sits inside an HTML comment, so it
            // reaches the browser but is not displayed. The first tab has the extra class
            // frontline.
            __w.Write("\r\n\r\n<div id=\"menuGeneral\">\r\n    <!-- application icon -->\r\n    <!-" +
                    "- <div id=\"mngLogo\"></div> -->\r\n    <!-- menu tabs -->\r\n    <div id=\"mng" +
                    "Tabs\">\r\n        <nav aria-label=\"Primary Navigation\">\r\n            <div" +
                    " id=\"mngTab99\" rel=\"none\" class=\"tab frontline\">\r\n\t            <a href=\"" +
                    "");
            // The only real link target in the menu; every other tab uses href="#". The path is
            // written as given, without URL resolution, so it is taken from the site root.
            __w.Write("/app/equipment");
            // Each tab shows an icon div, whose text is a name such as device_breaker and whose
            // classes are se-icon and icon-small, followed by the caption label.
            __w.Write("\">\r\n\t                <div class=\"se-icon icon-small\">device_breaker</div>\r\n\t" +
                    "                ");
            
            #line 20 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[0], the Equipment label, renders as a span inside the anchor of the first
            // tab.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes the equipment tab and opens mngTab0, whose rel value mngLev0 matches the data
            // block written below.
            __w.Write("\r\n\t            </a>\r\n\t        </div>\r\n\t        <div id=\"mngTab0\" rel=\"m" +
                    "ngLev0\" class=\"tab\">\r\n\t            <a href=\"#\">\r\n\t                <div class" +
                    "=\"se-icon icon-small\">it_data_set</div>\r\n\t                ");
            
            #line 23 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[1], the Data caption.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes mngTab0 and opens mngTab1, linked through rel to mngLev1, the alarms block.
            __w.Write("\r\n\t            </a>\r\n\t        </div>\r\n\t        <div id=\"mngTab1\" rel=\"" +
                    "mngLev1\" class=\"tab\">\r\n\t            <a href=\"#\">\r\n\t                <div c" +
                    "lass=\"se-icon icon-small\">action_notification_default</div>\r\n\t               " +
                    " ");
            
            #line 26 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[2], the Alarms caption.
            parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            // Opens mngTab2, linked to mngLev2; this part of the markup is indented with spaces
            // rather than tabs, which does not affect the output.
            __w.Write("\r\n\t            </a>\r\n\t        </div>\r\n\t        <div id=\"mngTab2\" rel=\"mng" +
                    "Lev2\" class=\"tab\">\r\n                <a href=\"#\">\r\n                    <div" +
                    " class=\"se-icon icon-small\">tools</div>\r\n                    ");
            
            #line 29 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[3], the Tools caption.
            parameterContainer.Controls[3].RenderControl(__w);
            
            #line default
            #line hidden
            // Opens mngTab3, the only tab with the class keep-tab-when-offline-network, linked to
            // mngLev3.
            __w.Write("\r\n                </a>\r\n            </div>\r\n            <div id=\"m" +
                    "ngTab3\" rel=\"mngLev3\" class=\"tab keep-tab-when-offline-network\">\r\n\t            <" +
                    "a href=\"#\">\r\n                    <div class=\"se-icon icon-small\">action_settin" +
                    "gs1</div>\r\n\t                ");
            
            #line 32 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[4], the Settings caption.
            parameterContainer.Controls[4].RenderControl(__w);
            
            #line default
            #line hidden
            // Opens mngTab4, the last tab, linked to mngLev4.
            __w.Write("\r\n\t            </a>\r\n\t        </div>\r\n\t        <div id=\"mngTab4\" rel=\"" +
                    "mngLev4\" class=\"tab\">\r\n\t            <a href=\"#\">\r\n\t                <div c" +
                    "lass=\"se-icon icon-small\">it_screen</div>\r\n\t                ");
            
            #line 35 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[5], the Computer caption, the last child written inside the nav.
            parameterContainer.Controls[5].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes the nav and the tab strip, then opens mngLevs and its first block, mngLev0.
            // From here on, children are written one per line with only whitespace between them.
            __w.Write("\r\n\t            </a>\r\n\t        </div>\r\n        </nav>\r\n    </div>\r\n" +
                    "    <!-- menu sublevels -->\r\n    <div id=\"mngLevs\">\r\n        <div id=\"mng" +
                    "Lev0\" class=\"lev\">\r\n            ");
            
            #line 38 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[6] to Controls[11] form mngLev0: overview, real-time table, historical
            // table, historical chart, energy report table and energy report chart, in that order.
            parameterContainer.Controls[6].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 39 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[7], the real-time table entry.
            parameterContainer.Controls[7].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 40 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[8].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 41 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[9].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 42 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[10], the energy report table, still inside mngLev0.
            parameterContainer.Controls[10].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 43 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[11].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes mngLev0 and opens mngLev1 for the two alarm entries at indices 12 and 13.
            __w.Write("\r\n        </div>\r\n        <div id=\"mngLev1\" class=\"lev\">\r\n            ");
            
            #line 46 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[12].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 47 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[13].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes mngLev1 and opens mngLev2 for the tools entries, indices 14 to 18.
            __w.Write("\r\n        </div>\r\n        <div id=\"mngLev2\" class=\"lev\">\r\n            ");
            
            #line 50 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[14].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 51 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[15].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 52 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[16].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 53 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[17].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 54 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[18].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes mngLev2 and opens mngLev3 for the seven settings entries, indices 19 to 25.
            __w.Write("\r\n        </div>\r\n        <div id=\"mngLev3\" class=\"lev\">\r\n            ");
            
            #line 57 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[19].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 58 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[20].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 59 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[21] here is the settingsAlarms child, whose ObjId is settingsRecipients.
            parameterContainer.Controls[21].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 60 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[22].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 61 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[23].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 62 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[24].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 63 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[25].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes mngLev3 and opens mngLev4. Its class value has a space after lev, which still
            // matches the lev class because class names are separated by whitespace.
            __w.Write("\r\n        </div>\r\n        <div id=\"mngLev4\" class=\"lev \">\r\n            ");
            
            #line 70 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[26] to Controls[31] form mngLev4: information, upgrade, reboot, license
            // update, backup and restore, and user activity.
            parameterContainer.Controls[26].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 71 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[27].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 72 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[28].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 73 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[29].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 74 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            parameterContainer.Controls[30].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            ");
            
            #line 75 "D:\Projects\TGo\Lombardia\Dalvato.Go.Presentation.Web\UC\MenuGeneral.ascx"
            // Controls[31], the highest index read. A tree with fewer than 32 children would throw
            // ArgumentOutOfRangeException at or before this point.
            parameterContainer.Controls[31].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes mngLev4, mngLevs and menuGeneral; only these closing tags follow the last
            // child.
            __w.Write("\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }
        
        /// <summary>
        /// ASP.NET calls this while it sets the control up. The base implementation runs first and
        /// the children are built afterwards, so the full child tree exists before Init and the
        /// later lifecycle stages run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
