/*
 * Builds the page served at "~/Tools/StartStop.aspx": two start/stop panels, one for data
 * acquisition and one for a scheduler, placed inside the "~/WorkingArea.master" master page, plus
 * a page title user control. The constructor collects the page's file dependencies once into
 * static fields. FrameworkInitialize then builds the control tree, attaches those dependencies and
 * turns on request validation. The tree fills two named content areas. Each control is made by its
 * own factory method, which stores it in a field inherited from the base page and, for the two
 * buttons, wires Click to base-class handlers, so the base class drives what the controls show and
 * do.
 */
using System;

using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP {
    /// <summary>
    /// Marker interface IRequiresSessionState gives the page read-write session state; all
    /// start/stop behaviour lives in the StartStop base class, and this class only supplies markup,
    /// controls and wiring.
    /// </summary>
    public class tools_startstop_aspx : Dalvato.Go.Presentation.Web.Tools.StartStop, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Guards the one-time dependency setup in the constructor; it is a plain static bool with
        /// no lock, so two instances built at the same moment may both run the setup, and the later
        /// assignment simply replaces the earlier one.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped form of the six dependency paths, built once per application domain and handed
        /// to AddWrappedFileDependencies on every request in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public tools_startstop_aspx() {
            string[] dependencies;
            // Set on every instance, not just the first, because it is an instance property while
            // the dependency list below is shared.
            this.AppRelativeVirtualPath = "~/Tools/StartStop.aspx";
            if ((global::ASP.tools_startstop_aspx.@__initialized == false)) {
                // Six entries: the page itself, four user controls and the master page; of the
                // user controls only PageTitle is instantiated in this class, so keep this list in
                // step if the markup's references change.
                dependencies = new string[6];
                dependencies[0] = "~/Tools/StartStop.aspx";
                dependencies[1] = "~/UC/MenuGeneral.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/UC/WebApiStats.ascx";
                dependencies[5] = "~/WorkingArea.master";
                global::ASP.tools_startstop_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.tools_startstop_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Strongly typed view of Context.Profile; the cast throws InvalidCastException if the
        /// configured profile object is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Strongly typed view of the running application object; the cast throws if
        /// Context.ApplicationInstance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControldataAcquisitionTitleLabel() {
            System.Web.UI.WebControls.Label @__ctrl;
            // When a WebObjectActivator is registered the control comes from it, otherwise it is
            // created directly; every control factory below except the two blockquote builders
            // uses this same choice.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // Stored in the inherited field before any further setup, so base-class code that
            // reads dataAcquisitionTitleLabel sees exactly the instance placed in the tree.
            this.dataAcquisitionTitleLabel = @__ctrl;
            // Applies the page theme's stylesheet skin before the ID is set; later property
            // assignments in this method take precedence over skin values.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dataAcquisitionTitleLabel";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControldataAcquisitionButton() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.dataAcquisitionButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dataAcquisitionButton";
            // Removing the handler before adding it keeps exactly one subscription; on a freshly
            // created button the removal does nothing.
            @__ctrl.Click -= new System.EventHandler(base.dataAcquisitionStartStop_Click);
            // Clicks go to dataAcquisitionStartStop_Click in the base class, which is where
            // starting or stopping acquisition is handled.
            @__ctrl.Click += new System.EventHandler(base.dataAcquisitionStartStop_Click);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControldataAcquisitionStatusLabel() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.dataAcquisitionStatusLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dataAcquisitionStatusLabel";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControldataAcquisitionStatusText() {
            // A Literal renders its text without a wrapping element and carries no style, which is
            // why this factory, unlike the Label ones, skips ApplyStyleSheetSkin.
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.dataAcquisitionStatusText = @__ctrl;
            @__ctrl.ID = "dataAcquisitionStatusText";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlwhenStoppedRestartAtLabel() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.whenStoppedRestartAtLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "whenStoppedRestartAtLabel";
            // Starts hidden; no code in this class shows it, so it renders only if base-class code
            // sets Visible to true later in the request.
            @__ctrl.Visible = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlwhenStartedRestartAfterLabel() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.whenStartedRestartAfterLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "whenStartedRestartAfterLabel";
            @__ctrl.Visible = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlwhenStartedMinutesTextBox() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.whenStartedMinutesTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "whenStartedMinutesTextBox";
            // The onkeydown script returns false for key code 13, so pressing Enter in this box
            // does not submit the form and fire a button by accident.
            @__ctrl.Attributes.Add("onkeydown", "return (event.keyCode!=13);");
            // Hidden by default like the other restart controls in the ancillary paragraph.
            @__ctrl.Visible = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlwhenStartedMinutesLabel() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.whenStartedMinutesLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "whenStartedMinutesLabel";
            @__ctrl.Visible = false;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlstartStopAcquisitionsBlock() {
            // Created with new directly rather than through the activator, since it is a plain
            // HTML element with a fixed tag name; the blockquote renders as a server control that
            // base code can reach by field.
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("blockquote");
            this.startStopAcquisitionsBlock = @__ctrl;
            // Makes this page the template control of the block, so the block resolves against the
            // page rather than against the master.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "startStopAcquisitionsBlock";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <h5>\r\n                            "));
            // Children are appended in order, so the rendered HTML runs: h5 with the title label,
            // the button, a paragraph with the status label, ": " and a span holding the status
            // text, then a paragraph of class "ancillary" with the two restart labels, the minutes
            // box and the minutes label.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.WebControls.Label dataAcquisitionTitleLabel1 = this.@__BuildControldataAcquisitionTitleLabel();
            @__parser.AddParsedSubObject(dataAcquisitionTitleLabel1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        "));
            System.Web.UI.WebControls.Button dataAcquisitionButton1 = this.@__BuildControldataAcquisitionButton();
            @__parser.AddParsedSubObject(dataAcquisitionButton1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <p>\r\n                            "));
            System.Web.UI.WebControls.Label dataAcquisitionStatusLabel1 = this.@__BuildControldataAcquisitionStatusLabel();
            @__parser.AddParsedSubObject(dataAcquisitionStatusLabel1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(": <span>\r\n                                "));
            System.Web.UI.WebControls.Literal dataAcquisitionStatusText1 = this.@__BuildControldataAcquisitionStatusText();
            @__parser.AddParsedSubObject(dataAcquisitionStatusText1);
            // One markup chunk split over two source lines; it closes the status paragraph and
            // opens the ancillary one.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span>\r\n                        </p>\r\n                        <p class=\"ancillary\">" +
                        "\r\n                            "));
            System.Web.UI.WebControls.Label whenStoppedRestartAtLabel1 = this.@__BuildControlwhenStoppedRestartAtLabel();
            @__parser.AddParsedSubObject(whenStoppedRestartAtLabel1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            System.Web.UI.WebControls.Label whenStartedRestartAfterLabel1 = this.@__BuildControlwhenStartedRestartAfterLabel();
            @__parser.AddParsedSubObject(whenStartedRestartAfterLabel1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            System.Web.UI.WebControls.TextBox whenStartedMinutesTextBox1 = this.@__BuildControlwhenStartedMinutesTextBox();
            @__parser.AddParsedSubObject(whenStartedMinutesTextBox1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            System.Web.UI.WebControls.Label whenStartedMinutesLabel1 = this.@__BuildControlwhenStartedMinutesLabel();
            @__parser.AddParsedSubObject(whenStartedMinutesLabel1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </p>\r\n                    "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlschedulerTitleLabel() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // Same pattern as the acquisition title label; the base class reads this field.
            this.schedulerTitleLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "schedulerTitleLabel";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlschedulerButton() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.schedulerButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "schedulerButton";
            // Same remove-then-add wiring as the acquisition button, here routed to
            // schedulerStartStop_Click.
            @__ctrl.Click -= new System.EventHandler(base.schedulerStartStop_Click);
            @__ctrl.Click += new System.EventHandler(base.schedulerStartStop_Click);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlschedulerStatusLabel() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.schedulerStatusLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "schedulerStatusLabel";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlschedulerStatusText() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.schedulerStatusText = @__ctrl;
            @__ctrl.ID = "schedulerStatusText";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlstartStopSchedulerBlock() {
            // Mirrors the acquisition block but holds only the title, button, status label and
            // status text, with no restart or minutes controls.
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("blockquote");
            this.startStopSchedulerBlock = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "startStopSchedulerBlock";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <h5>\r\n                            "));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.WebControls.Label schedulerTitleLabel1 = this.@__BuildControlschedulerTitleLabel();
            @__parser.AddParsedSubObject(schedulerTitleLabel1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        "));
            System.Web.UI.WebControls.Button schedulerButton1 = this.@__BuildControlschedulerButton();
            @__parser.AddParsedSubObject(schedulerButton1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <p>\r\n                            "));
            System.Web.UI.WebControls.Label schedulerStatusLabel1 = this.@__BuildControlschedulerStatusLabel();
            @__parser.AddParsedSubObject(schedulerStatusLabel1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(": <span>\r\n                                "));
            System.Web.UI.WebControls.Literal schedulerStatusText1 = this.@__BuildControlschedulerStatusText();
            @__parser.AddParsedSubObject(schedulerStatusText1);
            // Closes the status span and paragraph; the block ends here with nothing after the
            // status text.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span>\r\n                        </p>\r\n                    "));
            return @__ctrl;
        }

        /// <summary>
        /// Fills the "ContentArea" content: a div holding a script and a one-row table with one
        /// cell per panel. On domready the script looks up the first input inside each of three
        /// cells and, on click, disables it after a 1000 ms delay to stop a second submit. In the
        /// acquisition cell the button is added before the minutes box, so the first input found is
        /// the button. The third cell, boxToolsStartStopActivityLogging, is not in this markup;
        /// each lookup is checked before adding the handler, so absent cells are skipped without a
        /// script error.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxToolsStartStop\">\r\n\r\n        <script language=\"JavaScript\" type=\"te" +
                        "xt/JavaScript\">\r\n\r\n            window.addEvent(\'domready\', function() {\r\n\r\n              " +
                        "  function dontdoubleclickme() {\r\n                    this.setProperty(\'disabled\', \'d" +
                        "isabled\');\r\n                }\r\n\r\n                // check element not null before add" +
                        "Event because Compact has not all the elements\r\n                if (document.getEle" +
                        "ment(\'#boxToolsStartStopAcquisitions input\'))\r\n                    document.getElement" +
                        "(\'#boxToolsStartStopAcquisitions input\').addEvent(\'click\', function() { dontdoublecl" +
                        "ickme.delay(1000, this); });\r\n                if (document.getElement(\'#boxToolsStart" +
                        "StopScheduler input\'))\r\n                    document.getElement(\'#boxToolsStartStopSc" +
                        "heduler input\').addEvent(\'click\', function() { dontdoubleclickme.delay(1000, this); })" +
                        ";\r\n                if (document.getElement(\'#boxToolsStartStopActivityLogging input" +
                        "\'))\r\n                    document.getElement(\'#boxToolsStartStopActivityLogging input" +
                        "\').addEvent(\'click\', function() { dontdoubleclickme.delay(1000, this); });\r\n\r\n         " +
                        "   });\r\n        </script>\r\n\r\n        <table class=\"wrapper\" align=\"center\">\r\n       " +
                        "     <tr>\r\n                <td id=\"boxToolsStartStopAcquisitions\">\r\n                  " +
                        "  "));
            // Same parser accessor used for the remaining children; the two blocks go into the two
            // td cells whose ids the script above queries.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The cell ids in the surrounding markup must stay boxToolsStartStopAcquisitions and
            // boxToolsStartStopScheduler or the double-click guard no longer finds the buttons.
            System.Web.UI.HtmlControls.HtmlGenericControl startStopAcquisitionsBlock1 = this.@__BuildControlstartStopAcquisitionsBlock();
            @__parser.AddParsedSubObject(startStopAcquisitionsBlock1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n                <td id=\"boxToolsStartStopScheduler\">\r\n          " +
                        "          "));
            System.Web.UI.HtmlControls.HtmlGenericControl startStopSchedulerBlock1 = this.@__BuildControlstartStopSchedulerBlock();
            @__parser.AddParsedSubObject(startStopSchedulerBlock1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }

        /// <summary>
        /// Builds the page title user control; it calls InitializeAsUserControl with this page
        /// rather than ApplyStyleSheetSkin, which sets the control up against its hosting page
        /// before it joins the tree.
        /// </summary>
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

        /// <summary>
        /// Fills the "PageTitleArea" content with just the title control between two whitespace
        /// literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            uc_pagetitle_ascx PageTitle11 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(PageTitle11);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Sets the master page, runs culture initialization, then registers both content templates
        /// by placeholder name; the names "ContentArea" and "PageTitleArea" must match placeholders
        /// in WorkingArea.master, and the builders only run when the master instantiates those
        /// templates.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.tools_startstop_aspx @__ctrl) {
            // Set here, during FrameworkInitialize, which is before PreInit, the last point at
            // which MasterPageFile may still be changed.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Runs before any template is registered, so culture settings are in place before
            // later parsing and rendering of content.
            this.InitializeCulture();
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Order matters: the base setup runs first, then the tree is built, then the shared
        /// dependencies are attached, and last request validation is switched on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Uses the static value filled in by the constructor, which has always run on this
            // instance before FrameworkInitialize is called.
            this.AddWrappedFileDependencies(global::ASP.tools_startstop_aspx.@__fileDependencies);
            // Marks the form, query string and cookie collections for validation, so potentially
            // dangerous input raises an HttpRequestValidationException when those collections are
            // read later.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed constant that the framework uses as this page type's hash; it is
        /// independent of instance state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -900285723;
        }

        /// <summary>
        /// Only defers to the base implementation, which runs the full page lifecycle, including
        /// FrameworkInitialize above, for this request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
