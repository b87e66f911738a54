/*
 * Builds the control tree for the filter preview settings page on the WorkingArea.master layout.
 * The constructor records the page's file dependencies once per type in static fields.
 * FrameworkInitialize then builds the tree and attaches those dependencies to each instance. The
 * tree fills three master placeholders through template delegates: the toolbar gets only
 * whitespace, the content area gets an empty popup div plus the network grid user control, and the
 * title area gets the page title user control.
 */
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;


namespace ASP {
    public class settings_filterpreview_aspx : Dalvato.Go.Presentation.Web.Settings.FilterPreview, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so shared by every instance of this page type; once true, later constructors
        /// skip rebuilding the dependency list.
        /// </summary>
        static bool @__initialized;

        /// <summary>
        /// Wrapped dependency list built by the first constructor that finds the flag false, then
        /// added to each instance in FrameworkInitialize; it ties the page to the page file, the
        /// master and the user controls listed below.
        /// </summary>
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_filterpreview_aspx() {
            string[] dependencies;
            // Set on every instance, before the flag check, so each page knows its own virtual
            // path even when the dependency list is already cached.
            this.AppRelativeVirtualPath = "~/Settings/FilterPreview.aspx";
            if ((settings_filterpreview_aspx.@__initialized == false)) {
                // The size must match the indexes filled below, 0 through 10; adding a file means
                // growing the array, or the extra assignment throws IndexOutOfRangeException.
                dependencies = new string[11];
                dependencies[0] = "~/UC/MngLevSub.ascx";
                dependencies[1] = "~/UC/ToolBar.ascx";
                dependencies[2] = "~/UC/SubtabMenuNetworks.ascx";
                dependencies[3] = "~/UC/NetworkGridControl.ascx";
                dependencies[4] = "~/WorkingArea.master";
                dependencies[5] = "~/UC/MenuGeneral.ascx";
                dependencies[6] = "~/Settings/FilterPreview.aspx";
                dependencies[7] = "~/UC/PageTitle.ascx";
                dependencies[8] = "~/UC/WebApiStats.ascx";
                dependencies[9] = "~/UC/SubtabItem.ascx";
                dependencies[10] = "~/UC/NetworkFilter.ascx";
                settings_filterpreview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                settings_filterpreview_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of Context.Profile; the cast throws InvalidCastException if the configured
        /// profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Hides the base member with one typed as global_asax, so page code can reach application
        /// members without casting.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_networkgridcontrol_ascx @__BuildControlNetworksGrid1() {
            uc_networkgridcontrol_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_networkgridcontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_networkgridcontrol_ascx))));
            }
            else {
                @__ctrl = new uc_networkgridcontrol_ascx();
            }
            this.NetworksGrid1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "NetworksGrid1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            // Emits an empty popup wrapper div ahead of the grid in the content area.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"pnlWrapperAlarmHistoryPopup\" style=\"padding:0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n    "));
            // NetworksGrid1 is assigned only here, so it stays unset until the ContentArea
            // template runs.
            uc_networkgridcontrol_ascx @__ctrl1 = this.@__BuildControlNetworksGrid1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_pagetitle_ascx @__BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(settings_filterpreview_aspx @__ctrl) {
            // The master page is set before the content templates are registered. The placeholder
            // names passed below must match ContentPlaceHolder IDs in that master.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Runs before any template builds controls, so culture-dependent rendering sees the
            // request's culture.
            this.InitializeCulture();
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(settings_filterpreview_aspx.@__fileDependencies);
            // Makes later reads of request collections such as Form and QueryString subject to
            // ASP.NET request validation.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1330430677;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
