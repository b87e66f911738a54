/*
 * Builds the status bar page and sets up how it refreshes. The constructor records the page path
 * and, only on the first construction, a shared dependency set covering this page and the smart
 * element user control. FrameworkInitialize then builds the control tree, attaches that set and
 * turns on request validation. The tree holds a head with a title, a content-type meta and
 * scripts, and a body with a form. The form holds a script manager, an update panel that a timer
 * refreshes with five status elements, and four profile elements outside the panel. Each builder
 * method stores the control it creates in a field, so base-class code can reach every element once
 * the tree exists.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// systatusbar_aspx class.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class systatusbar_aspx : global::Dalvato.Go.Presentation.Web.Systatusbar, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl syStatusbar;
        
        /// <summary>
        /// Static, so it is shared by every instance of the page; the first constructor sets it to
        /// true so the dependency set is built only once.
        /// </summary>
        private static bool @__initialized = false;

        /// <summary>
        /// Static dependency set for the page file and the smart element control file; it is built
        /// once in the constructor and attached to every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public systatusbar_aspx() {
            string[] dependencies;
            // Set on every instance outside the static check, because each page object needs its
            // own path, while the dependency set is shared.
            base.AppRelativeVirtualPath = "~/Systatusbar.aspx";
            if ((global::ASP.systatusbar_aspx.@__initialized == false)) {
                // Two entries, the page itself and the one user control it hosts, so a change to
                // either file counts as a dependency of this page.
                dependencies = new string[2];
                dependencies[0] = "~/Systatusbar.aspx";
                dependencies[1] = "~/UC/SySmartElement.ascx";
                global::ASP.systatusbar_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.systatusbar_aspx.@__initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The explicit cast throws if the context profile is not a DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The explicit cast throws if the running application object is not of the
                // global_asax type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl;
            // The title element's only child is a fixed literal, so the page title cannot be
            // changed by a property here.
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("Televis System Status Bar"));
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "Content-Type");
            __ctrl.Content = "text/html; charset=utf-8";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead() {
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl;
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl2;
            // The head is created with the tag name head and stored in the Head field before any
            // child is added, so the field refers to the same element that renders.
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head = __ctrl;
            __ctrl.ID = "Head";
            @__ctrl1 = this.@__BuildControl__control2();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            @__ctrl2 = this.@__BuildControl__control3();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    <!-- CssStyle set by SetCssLink() function in behind code -->
    <script language=""JavaScript"" type=""text/JavaScript"" src=""/script/js/mootools-core.js""></script>
    <script language=""JavaScript"" type=""text/JavaScript"" src=""/script/js/mootools-more.js""></script>
    <script language=""JavaScript"" type=""text/JavaScript"" src=""/script/js/televis.js""></script>
    <script language=""JavaScript"" type=""text/JavaScript"">
		window.addEvent('domready',function() {
			chkDomSupport(); // check browser support
			var sid = ['statusProfileHome', 'statusProfileLogout']; // prepare alt text for status images
			sid.forEach(function(cid){
                if ($(cid)) if ($(cid).getElement('p')) { $(cid).getElement('img').setProperty('alt', $(cid).getElement('p').innerHTML); }
});
		});
    </script>
"));
            // The head's children come in this order: the title, the meta, then a literal with
            // three external scripts and an inline domready handler. For each of statusProfileHome
            // and statusProfileLogout, the handler copies the HTML of the element's first p into
            // the alt attribute of its first img. It skips an id that is missing or has no p.
            // These ids match the DivId values given to two profile elements below.
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.ScriptManager @__BuildControlScriptManager1() {
            global::System.Web.UI.ScriptManager __ctrl;
            __ctrl = new global::System.Web.UI.ScriptManager();
            this.ScriptManager1 = __ctrl;
            __ctrl.ID = "ScriptManager1";
            // AsyncPostBackTimeout is in seconds, so 36000 means 10 hours before a partial
            // postback times out.
            __ctrl.AsyncPostBackTimeout = 36000;
            // Release mode makes the manager serve the release versions of its client scripts.
            __ctrl.ScriptMode = global::System.Web.UI.ScriptMode.Release;
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.Timer @__BuildControlupdateTimer() {
            global::System.Web.UI.Timer __ctrl;
            __ctrl = new global::System.Web.UI.Timer();
            this.updateTimer = __ctrl;
            // The timer is created inside the update panel's template, so its template control is
            // set explicitly to this page.
            __ctrl.TemplateControl = this;
            __ctrl.ID = "updateTimer";
            // Interval is in milliseconds, so 180000 means a tick every 3 minutes. Each tick posts
            // back asynchronously, and because the timer sits inside updateStatusPanel, only that
            // panel is refreshed.
            __ctrl.Interval = 180000;
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlstatusbarSiteName() {
            ASP.uc_sysmartelement_ascx __ctrl;
            // The same steps repeat for every smart element. The control is created, stored in its
            // field, and initialised with InitializeAsUserControl against this page so it joins
            // the page lifecycle. Then its ID, DivId and DivCssClass are set.
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.statusbarSiteName = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "statusbarSiteName";
            // DivId is a separate name from the server ID; for example, ID statusbarSiteName goes
            // with DivId statusMonitorPlant.
            __ctrl.DivId = "statusMonitorPlant";
            // Every smart element on this page gets the same imgbtnlnk class.
            __ctrl.DivCssClass = "imgbtnlnk";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlstatusbarDataAcquisitionStatus() {
            ASP.uc_sysmartelement_ascx __ctrl;
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.statusbarDataAcquisitionStatus = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "statusbarDataAcquisitionStatus";
            // The second status cell is built the same way as the first; only the ID and DivId
            // differ.
            __ctrl.DivId = "statusMonitorAcquisition";
            __ctrl.DivCssClass = "imgbtnlnk";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlstatusbarAlarmStatus() {
            ASP.uc_sysmartelement_ascx __ctrl;
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.statusbarAlarmStatus = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "statusbarAlarmStatus";
            // Third status element, inside the panel and so refreshed on each timer tick.
            __ctrl.DivId = "statusMonitorAlarm";
            __ctrl.DivCssClass = "imgbtnlnk";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlstatusbarWarningMessage() {
            ASP.uc_sysmartelement_ascx __ctrl;
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.statusbarWarningMessage = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "statusbarWarningMessage";
            // Fourth status element, also refreshed with the panel.
            __ctrl.DivId = "statusMonitorMessage";
            __ctrl.DivCssClass = "imgbtnlnk";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlstatusbarOfflineNetworkInfo() {
            ASP.uc_sysmartelement_ascx __ctrl;
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.statusbarOfflineNetworkInfo = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "statusbarOfflineNetworkInfo";
            // Fifth and last element inside the panel, placed in the rightmost cell of the status
            // row.
            __ctrl.DivId = "statusMonitorOfflineNetwork";
            __ctrl.DivCssClass = "imgbtnlnk";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(global::System.Web.UI.Control __ctrl) {
            // Fills the update panel's content template. CompiledTemplateBuilder calls it when the
            // panel instantiates its template, so __ctrl is the template container, not the page.
            global::System.Web.UI.Timer @__ctrl1;
            global::ASP.uc_sysmartelement_ascx @__ctrl2;
            global::ASP.uc_sysmartelement_ascx @__ctrl3;
            global::ASP.uc_sysmartelement_ascx @__ctrl4;
            global::ASP.uc_sysmartelement_ascx @__ctrl5;
            global::ASP.uc_sysmartelement_ascx @__ctrl6;
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                            "));
            // The timer is the first server control in the template, so with ChildrenAsTriggers
            // set, its tick counts as a trigger for this panel.
            @__ctrl1 = this.@__BuildControlupdateTimer();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                            <table class=""imgbtngrp statusbar"" cellspacing=""0"" cellpadding=""0"">
                                <tr>
                                    <td>
                                        "));
            // Five status elements each get their own cell of a single row, in this order: site
            // name, data acquisition, alarm, warning message, offline network.
            @__ctrl2 = this.@__BuildControlstatusbarSiteName();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                                    </td>
                                    <td>
                                        "));
            @__ctrl3 = this.@__BuildControlstatusbarDataAcquisitionStatus();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl3);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                                    </td>
                                    <td>
                                        "));
            @__ctrl4 = this.@__BuildControlstatusbarAlarmStatus();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl4);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                                    </td>
                                    <td>
                                        "));
            @__ctrl5 = this.@__BuildControlstatusbarWarningMessage();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl5);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                                    </td>
                                     <td>
                                        "));
            // The closing literal that follows ends the cell, the row and the table opened at the
            // start of this template.
            @__ctrl6 = this.@__BuildControlstatusbarOfflineNetworkInfo();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl6);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                                    </td>
                                </tr>
                            </table>
                        "));
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.UpdatePanel @__BuildControlupdateStatusPanel() {
            global::System.Web.UI.UpdatePanel __ctrl;
            __ctrl = new global::System.Web.UI.UpdatePanel();
            this.updateStatusPanel = __ctrl;
            // The content template wraps @__BuildControl__control4. The timer and the five status
            // elements inside it are created only when the panel instantiates the template, not
            // when this method runs.
            __ctrl.ContentTemplate = new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__control4);
            __ctrl.ID = "updateStatusPanel";
            // ChildrenAsTriggers is true, so a postback from any control inside the panel, such as
            // the timer tick, refreshes this panel only.
            __ctrl.ChildrenAsTriggers = true;
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlsyStatusbarProfileUser() {
            ASP.uc_sysmartelement_ascx __ctrl;
            // The four profile elements sit outside the update panel. They render with the full
            // page and are not refreshed by the timer.
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.syStatusbarProfileUser = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "syStatusbarProfileUser";
            __ctrl.DivId = "statusProfileUser";
            __ctrl.DivCssClass = "imgbtnlnk";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlsyStatusbarProfileLanding() {
            ASP.uc_sysmartelement_ascx __ctrl;
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.syStatusbarProfileLanding = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "syStatusbarProfileLanding";
            // Second profile element; it is built like the user element, with only the ID and
            // DivId differing.
            __ctrl.DivId = "statusProfileLanding";
            __ctrl.DivCssClass = "imgbtnlnk";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlsyStatusbarProfileHome() {
            ASP.uc_sysmartelement_ascx __ctrl;
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.syStatusbarProfileHome = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "syStatusbarProfileHome";
            // statusProfileHome is one of the two ids the head script looks up to fill in image
            // alt text.
            __ctrl.DivId = "statusProfileHome";
            __ctrl.DivCssClass = "imgbtnlnk";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_sysmartelement_ascx @__BuildControlsyStatusbarProfileLogout() {
            ASP.uc_sysmartelement_ascx __ctrl;
            __ctrl = new ASP.uc_sysmartelement_ascx();
            this.syStatusbarProfileLogout = __ctrl;
            ((global::System.Web.UI.UserControl)(__ctrl)).InitializeAsUserControl(this.Page);
            __ctrl.ID = "syStatusbarProfileLogout";
            // statusProfileLogout is the other id the head script looks up for alt text.
            __ctrl.DivId = "statusProfileLogout";
            __ctrl.DivCssClass = "imgbtnlnk";
            // Among the elements shown, only this one sets Target; the other profile and status
            // elements leave it at its default.
            __ctrl.Target = "_top";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl;
            global::System.Web.UI.ScriptManager @__ctrl1;
            global::System.Web.UI.UpdatePanel @__ctrl2;
            global::ASP.uc_sysmartelement_ascx @__ctrl3;
            global::ASP.uc_sysmartelement_ascx @__ctrl4;
            global::ASP.uc_sysmartelement_ascx @__ctrl5;
            global::ASP.uc_sysmartelement_ascx @__ctrl6;
            // The form holds, in order: an empty errorMessageLabel div, the script manager, and a
            // wrapper table. The table has the update panel in its left cell and the four profile
            // elements in its right cell.
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = __ctrl;
            __ctrl.ID = "form1";
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
        
        <div id=""errorMessageLabel""></div>
        "));
            // The script manager is added before the update panel, because the panel needs one on
            // the page for partial rendering.
            @__ctrl1 = this.@__BuildControlScriptManager1();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
        <table id=""syStatusbarWrapper"" cellspacing=""0"" cellpadding=""0"">
            <tr>
                <td id=""syStatusbarWrapperLeft"">
                    "));
            // The panel goes in the left cell of the wrapper table, so only the left side is
            // replaced on a timer refresh.
            @__ctrl2 = this.@__BuildControlupdateStatusPanel();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                </td>
                <td id=""syStatusbarWrapperRight"">
                    <table class=""imgbtngrp statusbar"" cellspacing=""0"" cellpadding=""0"">
                        <tr>
                            <td>
                                "));
            // The right cell holds the profile elements in this order: user, landing, home,
            // logout.
            @__ctrl3 = this.@__BuildControlsyStatusbarProfileUser();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl3);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                            </td>
                            <td>
                                "));
            @__ctrl4 = this.@__BuildControlsyStatusbarProfileLanding();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl4);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                            </td>
                            <td>
                                "));
            @__ctrl5 = this.@__BuildControlsyStatusbarProfileHome();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl5);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                            </td>
                            <td>
                                "));
            @__ctrl6 = this.@__BuildControlsyStatusbarProfileLogout();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl6);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>
    "));
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlsyStatusbar() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            // The body is a server-side generic control with the ID syStatusbar, so code can reach
            // it through the syStatusbar field.
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("body");
            this.syStatusbar = __ctrl;
            __ctrl.ID = "syStatusbar";
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    "));
            // The body's only server child is the form, with whitespace literals around it.
            @__ctrl1 = this.@__BuildControlform1();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
"));
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.systatusbar_aspx @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            // View state is off for the whole page, so no control's state round-trips on
            // postbacks, including the timer's. Anything set in code has to be set again on each
            // request.
            @__ctrl.EnableViewState = false;
            // InitializeCulture runs before any child control is built, so a culture set there is
            // already in place while the tree is built.
            this.InitializeCulture();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"">
"));
            // The page renders in this order: doctype and opening html, then the head, then the
            // body, then the closing html literal.
            @__ctrl1 = this.@__BuildControlHead();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
"));
            @__ctrl2 = this.@__BuildControlsyStatusbar();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
</html>"));
        }
        
        /// <summary>
        /// Framework initialization method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialisation runs first, then the tree is built, then the shared
            // dependencies are attached, then ValidateInput. ValidateInput turns on checking of
            // form, query string and cookie values when they are next read.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Uses the static set filled by the first constructor, so every instance attaches the
            // same dependencies.
            this.AddWrappedFileDependencies(global::ASP.systatusbar_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Get type hash code method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, so every instance of this page type reports the same hash.
            return -1603021592;
        }
        
        /// <summary>
        /// Process request method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Passes the request straight to the base handler.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
