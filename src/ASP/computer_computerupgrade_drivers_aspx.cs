/*
 * Builds the page that lists device drivers for a computer upgrade and accepts driver uploads,
 * layered on the code-behind class it derives from. The constructor records, once per type, the
 * files whose edits make the page out of date. FrameworkInitialize then calls __BuildControlTree,
 * attaches those dependencies and turns on request validation. __BuildControlTree picks the master
 * page and registers six content templates, one for each ContentPlaceHolder of WorkingArea.master.
 * Each template fills its area with literal markup and with controls from small factory methods,
 * and each factory stores its control in a field of the base class before returning it. The
 * ContentArea template also emits client script that filters the driver table by a description
 * typed into a filter box.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.UI;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Diagnostics;
    using Dalvato.Go.Presentation.Web.Computer;
    
    
    /// <summary>
    /// The base class declares the fields that the factory methods below assign, such as ToolBar1
    /// and litDeviceDrivers. IRequiresSessionState marks the handler as needing read-write session
    /// state, so the session is loaded before the page runs.
    /// </summary>
    public class computer_computerupgrade_drivers_aspx : Dalvato.Go.Presentation.Web.Computer.ComputerUpgrade_Drivers, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// This flag is false until the first constructor call sets it. Because it is static, it is
        /// shared by every instance and every request for this page type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency object returned by GetWrappedFileDependencies. The
        /// constructor writes it once, and every FrameworkInitialize call reads it.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public computer_computerupgrade_drivers_aspx() {
            // The app-relative path is set first, so the dependency wrapping below and later path
            // resolution work against this page's location.
            this.AppRelativeVirtualPath = "~/Computer/ComputerUpgrade_Drivers.aspx";
            // The dependency list is built once per type and then shared by every later instance
            // of this page.
            if ((computer_computerupgrade_drivers_aspx.@__initialized == false)) {
                // The array size must equal the number of entries assigned below: 13 here, indexes
                // 0 to 12.
                string[] fileDependencies = new string[13];
                fileDependencies[0] = "~/UC/GeneralMessage.ascx";
                // The page's own .aspx is on the list, so an edit to its markup also counts as a
                // change.
                fileDependencies[1] = "~/Computer/ComputerUpgrade_Drivers.aspx";
                fileDependencies[2] = "~/UC/PopupStartStop.ascx";
                fileDependencies[3] = "~/UC/ToolBar.ascx";
                fileDependencies[4] = "~/UC/ParameterMapFileSlot.ascx";
                fileDependencies[5] = "~/UC/MngLevSub.ascx";
                fileDependencies[6] = "~/UC/PageTitle.ascx";
                fileDependencies[7] = "~/UC/SubtabMenuComputerUpgrade.ascx";
                // This entry matches the MasterPageFile set in __BuildControlTree. If the page
                // moves to another master, both places have to change together.
                fileDependencies[8] = "~/WorkingArea.master";
                fileDependencies[9] = "~/UC/Upload/UploadFileControl.ascx";
                fileDependencies[10] = "~/UC/WebApiStats.ascx";
                fileDependencies[11] = "~/UC/SubtabItem.ascx";
                fileDependencies[12] = "~/UC/MenuGeneral.ascx";
                // An edit to any of these files, including the master page and the user controls,
                // makes the compiled page out of date.
                computer_computerupgrade_drivers_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                // The flag is raised only after the static field is filled, so an instance that
                // skips the block finds the dependencies already stored.
                computer_computerupgrade_drivers_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// This property exposes the request's profile as DefaultProfile through an explicit cast.
        /// If Context.Profile holds some other type, the cast throws InvalidCastException when the
        /// property is read.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// This property returns the running application object as the global_asax type, so its
        /// members can be reached without a cast at each call site.
        /// </summary>
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlScriptArea1(System.Web.UI.Control @__ctrl) {
            // Each template builder receives its container and appends children through
            // IParserAccessor. The children render in the order they are added.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            // Dropzone must load in the script area, which renders separately from the content
            // area, so the upload control can use it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/dropzone/dro" +
                        "pzone.min.js\"></script>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::uc_toolbar_ascx @__BuildControlToolBar1() {
            // This method creates the toolbar user control for the ToolbarArea template and
            // returns it.
            global::uc_toolbar_ascx @__ctrl;
            // When a WebObjectActivator is registered, the control is taken from it. Otherwise the
            // control is created directly. The same pattern repeats in every builder below.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new global::uc_toolbar_ascx();
            }
            
            // The field is set before InitializeAsUserControl so that the code-behind sees the
            // instance created here.
            this.ToolBar1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            // The ID gives the control its name within its naming container. FindControl and
            // postback data use that name to locate the control.
            @__ctrl.ID = "ToolBar1";
            // The caller, __BuildControlContent2, places the returned control between two
            // whitespace literals.
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // The ToolbarArea template holds only the toolbar control and the line breaks around
            // it.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            // These whitespace literals reproduce the line breaks of the markup, so the rendered
            // HTML keeps the same layout.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            @__parser.AddParsedSubObject(@__BuildControlToolBar1());
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
            // A plain Literal needs no InitializeAsUserControl. It renders whatever Text it holds
            // at render time, and here it starts with none.
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            // The field is assigned before the ID is set, so the code-behind and the control tree
            // point to the same instance.
            this.modalPopupCSSLink = @__ctrl;
            // TemplateControl ties the literal to this page, so resolution of relative paths and
            // resources goes through it.
            @__ctrl.TemplateControl = this;
            
            // With this ID, the literal can be found under the name modalPopupCSSLink.
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlCss1(System.Web.UI.Control @__ctrl) {
            // The CssArea template emits the modal-popup literal first and then the static
            // dropzone stylesheets and page styles.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            // The literal is added before the dropzone stylesheets, so anything its Text emits
            // comes earlier in the output than those links.
            @__parser.AddParsedSubObject(@__BuildControlmodalPopupCSSLink());
            
            // The in-use class marks rows with an icon. The padding on sgnFilterShow_Drivers lines
            // the filter up with the driver list.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n" +
                        "    <link rel=\"stylesheet\" href=\"/script/dropzone/basic.min.css\" type=\"text/css\" media=\"screen\" />\r\n" +
                        "    <link rel=\"stylesheet\" href=\"/script/dropzone/dropzone.min.css\" type=\"text/css\" media=\"screen\" />\r\n" +
                        "\r\n" +
                        "      <style type=\"text/css\">\r\n" +
                        "        .in-use {\r\n" +
                        "            background: url(/media/img/Entities/Lists/Item.gif) no-repeat 50% 4px;\r\n" +
                        "        }\r\n" +
                        "\r\n" +
                        "          table.sgnFilterShow_Drivers {\r\n" +
                        "              padding-left:50px;\r\n" +
                        "          }\r\n" +
                        "\r\n" +
                        "      </style>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitJsStartupParameters() {
            // This literal's Text is written into ContentArea ahead of the inline script block.
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            // Because this literal comes first in ContentArea, any script in its Text is parsed
            // before the filter script that follows.
            this.litJsStartupParameters = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "litJsStartupParameters";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljavaScriptPlaceHolder() {
            // This literal is added to ContentArea right after the inline script block.
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            // The literal renders after the inline script, so script in its Text can call
            // clearFilter and manageDriversDisplay, which are defined by then.
            this.javaScriptPlaceHolder = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "javaScriptPlaceHolder";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            // This method builds the first of two instances of the same general-message user
            // control.
            global::uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::uc_generalmessage_ascx();
            }
            
            // The field gives the code-behind direct access to this instance, separate from the
            // restart notice.
            this.GeneralMessage1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            @__ctrl.ID = "GeneralMessage1";
            
            // ExtraCssClass actionfeedback is applied to the general feedback message.
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            // The attribute is applied through IAttributeAccessor, so the user control receives it
            // the same way as a markup attribute.
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::uc_generalmessage_ascx @__BuildControlGeneralMessageRestartNeeded() {
            // This method builds a second instance of the general-message control, used for the
            // restart notice.
            global::uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::uc_generalmessage_ascx();
            }
            
            // The separate ID GeneralMessageRestartNeeded lets both instances of the user control
            // sit in the same naming container without an ID clash.
            this.GeneralMessageRestartNeeded = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            @__ctrl.ID = "GeneralMessageRestartNeeded";
            
            // The restart notice gets the same actionfeedback class as GeneralMessage1, so both
            // messages are styled alike.
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitLoadingInProgress() {
            // This literal supplies the text shown inside the hidden fileLoader progress box.
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            // The text stays out of view until script shows the fileLoader div that wraps it.
            this.litLoadingInProgress = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "litLoadingInProgress";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralBoxTitle() {
            // This literal supplies the heading of the detail box.
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            // Its Text is rendered inside the h5 that opens the detail box.
            this.literalBoxTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "literalBoxTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitCancelUpgrade() {
            // This literal supplies the link text of the cancel anchor.
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            // Its Text is the label of the Cancel=1 link inside the hidden table row.
            this.litCancelUpgrade = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "litCancelUpgrade";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::uc_upload_uploadfilecontrol_ascx @__BuildControluploadDeviceDrivers() {
            // This method builds the upload user control for device drivers.
            global::uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_upload_uploadfilecontrol_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new global::uc_upload_uploadfilecontrol_ascx();
            }
            
            // The code-behind reaches the upload control through this field.
            // InitializeAsUserControl gives it the page before its ID is set.
            this.uploadDeviceDrivers = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            @__ctrl.ID = "uploadDeviceDrivers";
            return @__ctrl;
        }
 
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralDriverSearch() {
            // This literal supplies markup for the indented block above the driver table.
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            // The filter script looks up sgnFilterShow_inpDriverDescription,
            // sgnFilterShow_refDriverDescription and driversGridCaption by id. None of these
            // appear in this page's static markup, so they have to come from Text or controls
            // rendered with the page. Without them, MooTools $() returns null and the addEvent
            // calls fail at domready.
            this.literalDriverSearch = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "literalDriverSearch";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitDeviceDrivers() {
            // This literal supplies the rows of the driver table.
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            
            // Its Text goes straight between the opening and closing tags of the
            // computerUpgradeSlotTable table.
            this.litDeviceDrivers = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            @__ctrl.ID = "litDeviceDrivers";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            // The ContentArea template builds, in order: the startup literal, the inline script,
            // the script placeholder, the two messages, the hidden progress box and the detail box
            // with its upload control and driver table.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n      "));
            
            // The unload prompt in the script below appears only when a global
            // $userLeavingPageMessage is defined. Even then it is skipped when focus is on an
            // INPUT element or on one whose class contains watRestart. Nothing in this page's
            // static markup defines that variable.
            @__parser.AddParsedSubObject(@__BuildControllitJsStartupParameters());
            
            // At domready, rows whose span.spanLinkClass is empty are hidden. Typing in the
            // description box schedules a redraw after 1000 ms, and a change schedules one after
            // 500 ms. Each new call clears the pending timer, so only the last one fires.
            // manageDriversDisplay first shows every row that has a checkbox. If the lower-cased
            // filter text is not empty, it tests the cell at the reference value minus one, so a
            // value of 2 checks cells[1]. Rows that do not match are hidden. String.test treats
            // the filter text as a regular expression, so a dot matches any character.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n" +
                        "        //<![CDATA[\"\r\n" +
                        "        window.addEvent('domready',function() {\r\n" +
                        "\r\n" +
                        "            document.getElements('span.spanLinkClass').each(function(spn) {\r\n" +
                        "                if (spn.innerHTML.length < 1) {\r\n" +
                        "                    var myTr = spn.getParent().getParent('tr');\r\n" +
                        "                    myTr.setStyle('display', 'none');\r\n" +
                        "                }\r\n" +
                        "            }); \r\n" +
                        "        });\r\n" +
                        "\r\n" +
                        "        window.onbeforeunload = function (e) {\r\n" +
                        "            if (typeof $userLeavingPageMessage != 'undefined') {\r\n" +
                        "                var srt = e.srcElement.activeElement.tagName;\r\n" +
                        "                var isInput = srt.indexOf(\"INPUT\") != -1;\r\n" +
                        "                var className = e.srcElement.activeElement.className;\r\n" +
                        "                var isWatRestart =  className.indexOf(\"watRestart\") != -1;\r\n" +
                        "\r\n" +
                        "                if (!isInput && !isWatRestart) {\r\n" +
                        "                    return $userLeavingPageMessage; // stackoverflow.com/questions/276660\r\n" +
                        "                }\r\n" +
                        "            }\r\n" +
                        "        };\r\n" +
                        "\r\n" +
                        "\r\n" +
                        "        \r\n" +
                        "        window.addEvent('domready', function () {\r\n" +
                        "\r\n" +
                        "            // drivers filters\r\n" +
                        "            $('sgnFilterShow_inpDriverDescription').addEvent('keyup', redrawDrivers_delayedListing.pass(1000, this));\r\n" +
                        "            $('sgnFilterShow_inpDriverDescription').addEvent('change', redrawDrivers_delayedListing.pass(500, this));\r\n" +
                        "\r\n" +
                        "            if (document.getElement('.imgCommandClearFilter')) {\r\n" +
                        "                document.getElement('.imgCommandClearFilter').addEvent('click', clearFilter );\r\n" +
                        "            }\r\n" +
                        "            // drivers filters\r\n" +
                        "\r\n" +
                        "            manageDriversDisplay();\r\n" +
                        "\r\n" +
                        "        });\r\n" +
                        "\r\n" +
                        "        function clearFilter() {\r\n" +
                        "            $('sgnFilterShow_inpDriverDescription').set('value', '');\r\n" +
                        "            manageDriversDisplay();\r\n" +
                        "        }\r\n" +
                        "        \r\n" +
                        "        function manageDriversDisplay() {\r\n" +
                        "            var driverTable = $$('.computerUpgradeSlotTable')[0];\r\n" +
                        "            var drivers = $$(\".computerUpgradeSlotTable tbody input[type='checkbox']\");\r\n" +
                        "\r\n" +
                        "            drivers.each(function (currentCheckBox) {\r\n" +
                        "                // input --> td --> tr\r\n" +
                        "                var row = currentCheckBox.getParent().getParent();\r\n" +
                        "                row.setStyle('display', 'table-row');\r\n" +
                        "            }); // each\r\n" +
                        "\r\n" +
                        "\r\n" +
                        "            // APPLY DRIVER FILTERS BEGIN\r\n" +
                        "            var cdds = $('sgnFilterShow_inpDriverDescription').get('value').toLowerCase();\r\n" +
                        "            var cdrf = $('sgnFilterShow_refDriverDescription').get('value').toInt() - 1;\r\n" +
                        "\r\n" +
                        "            var driverGridCaption = $('driversGridCaption');\r\n" +
                        "\r\n" +
                        "            if (cdds != '') {\r\n" +
                        "                driverGridCaption.setStyle('display', '');\r\n" +
                        "\r\n" +
                        "                drivers.each(function (currentCheckBox) {\r\n" +
                        "                    // input --> td --> tr\r\n" +
                        "                    var crw = currentCheckBox.getParent().getParent();\r\n" +
                        "\r\n" +
                        "                    var mustBeSuppressed = false;\r\n" +
                        "\r\n" +
                        "                    if ($(crw.cells[cdrf]).innerText) { // changed .children[0] to innerText beacause td contains <br /> tags\r\n" +
                        "                        if (!$(crw.cells[cdrf]).innerText.toLowerCase().test(cdds))\r\n" +
                        "                            mustBeSuppressed = true;\r\n" +
                        "                    }\r\n" +
                        "                    else if ((!$(crw.cells[cdrf]).get('text').toLowerCase().test(cdds))) {\r\n" +
                        "                        mustBeSuppressed = true;\r\n" +
                        "                    }\r\n" +
                        "\r\n" +
                        "                    if (mustBeSuppressed) {\r\n" +
                        "                        crw.setStyle('display', 'none');\r\n" +
                        "                    } else {\r\n" +
                        "                        // nop; other rows can be invisible for other reason (device selection computed above)\r\n" +
                        "                    }\r\n" +
                        "                });\r\n" +
                        "            }\r\n" +
                        "            else {\r\n" +
                        "                driverGridCaption.setStyle('display', 'none');\r\n" +
                        "            }\r\n" +
                        "\r\n" +
                        "            // APPLY DRIVER FILTERS END\r\n" +
                        "        }\r\n" +
                        "\r\n" +
                        "\r\n" +
                        "        \r\n" +
                        "        /*DRIVERS FILTERS BEGIN */\r\n" +
                        "        function redrawDrivers_delayedListing(delayDrivers) {\r\n" +
                        "            \r\n" +
                        "            timedelayDrivers = delayDrivers || 0; // timeout to handle multiple update sequences\r\n" +
                        "            \r\n" +
                        "            if ($chk(this.redrawDrivers_ticket)) { $clear(this.redrawDrivers_ticket); };\r\n" +
                        "            this.redrawDrivers_ticket = redrawDrivers_updateListing.delay(timedelayDrivers, this);\r\n" +
                        "        }\r\n" +
                        "\r\n" +
                        "        function redrawDrivers_updateListing() {\r\n" +
                        "            manageDriversDisplay(); \r\n" +
                        "        }\r\n" +
                        "        /*DRIVERS FILTERS END */\r\n" +
                        "         \r\n" +
                        "        //]]>\r\n" +
                        "    </script>\r\n" +
                        "\r\n" +
                        "    "));
            
            // This placeholder is added after the inline script block, so anything it contains
            // comes after the functions that block defines.
            @__parser.AddParsedSubObject(@__BuildControljavaScriptPlaceHolder());
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            // Both messages are placed ahead of the progress box and the detail box, so feedback
            // appears above them.
            @__parser.AddParsedSubObject(@__BuildControlGeneralMessage1());
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            // The restart notice renders right after the general message, in a separate instance.
            @__parser.AddParsedSubObject(@__BuildControlGeneralMessageRestartNeeded());
            
            // The upload progress box starts hidden; script has to show it by its id fileLoader.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <!-- ### WAIT-UPLOADING ### -->\r\n    <div id=\"fileLoader\" class=\"generalmess" +
                        "age updateprogress\" style=\"display: none;\">\r\n        <p>\r\n            <img src=" +
                        "\"/media/img/Common/Ajax/Progress3.gif\" alt=\"\" />\r\n            "));
            
            // The loading literal is the only dynamic part of the progress box.
            @__parser.AddParsedSubObject(@__BuildControllitLoadingInProgress());
            
            // This literal opens the box div, the wkaDataEntry table, a cell and a blockquote.
            // They stay open until the literal at the end of this method closes them.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </p>\r\n    </div>\r\n    <div id=\"box\">\r\n        <table class=\"wkaDataEnt" +
                        "ry\">\r\n            <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n          " +
                        "          <blockquote class=\"detail\">\r\n                        <h5>\r\n        " +
                        "                    "));
            
            // The box title renders inside the h5 that the previous literal opened.
            @__parser.AddParsedSubObject(@__BuildControlliteralBoxTitle());
            
            // The cancel row is rendered with display:none. Its link reloads this page with
            // Cancel=1, which the code-behind can act on.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n                 " +
                        "           <tr style=\"display:none\">\r\n                                <td id=\"td" +
                        "Cancel\" colspan=\"4\">\r\n                                    <a href=\"Computer" +
                        "Upgrade_Drivers.aspx?Cancel=1\" style=\"margin: 10px 5px 2px 3px; padding: 5px 1" +
                        "0px; width: 100px; border-top: 1px solid #cccccc; border-bottom: 1px solid bl" +
                        "ack; border-left: 1px solid #cccccc; border-right: 1px solid black; backgroun" +
                        "d: #FCFCFC; text-align: center; text-decoration: none; font: normal 12px Verd" +
                        "ana; font-weight: bold; color: red;\">\r\n                                       " +
                        " "));
            
            // The cancel label sits inside the anchor, which is itself inside the hidden row.
            @__parser.AddParsedSubObject(@__BuildControllitCancelUpgrade());
            
            // This literal closes the anchor, the cell and the hidden row. It leaves the inner
            // table open for the upload control.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </a>\r\n                                </td>\r\n   " +
                        "                         </tr>\r\n                            "));
            
            // The upload control is added inside the same table as the hidden cancel row.
            @__parser.AddParsedSubObject(@__BuildControluploadDeviceDrivers());
            
            // This literal closes the inner table and opens a div with 50px of left padding for
            // the search markup.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n\r\n                        <div style=\"displa" +
                        "y:inline-block;padding-left:50px;\">\r\n                             "));
            
            // The driver search markup sits in its own indented block, matching the padding of the
            // driver table.
            @__parser.AddParsedSubObject(@__BuildControlliteralDriverSearch());
            
            // The class computerUpgradeSlotTable is the hook the filter script uses to find the
            // driver rows.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n\r\n                        <table class=\"comput" +
                        "erUpgradeSlotTable\">\r\n                            "));
            
            // The driver rows are written into this table as literal markup, so every row the
            // filter can act on must contain a checkbox in a direct cell.
            @__parser.AddParsedSubObject(@__BuildControllitDeviceDrivers());
            
            // Tags in this template open in one literal and close in another, so the literals have
            // to stay balanced as a set. Any edit to one must keep the others matching.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n\r\n                    </blockquote>\r\n     " +
                        "           </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::uc_pagetitle_ascx @__BuildControlPageTitle1() {
            // This method builds the page-title user control for the PageTitleArea template.
            global::uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new global::uc_pagetitle_ascx();
            }
            
            // The code-behind reaches the title control through this field.
            this.PageTitle1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            // The PageTitleArea template holds only the title control and the line breaks around
            // it.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            @__parser.AddParsedSubObject(@__BuildControlPageTitle1());
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::uc_subtabmenucomputerupgrade_ascx @__BuildControlSubtabComputerUpgrade1() {
            // This method builds the sub-tab menu for the SubtabsArea template.
            global::uc_subtabmenucomputerupgrade_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_subtabmenucomputerupgrade_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_subtabmenucomputerupgrade_ascx))));
            }
            else {
                @__ctrl = new global::uc_subtabmenucomputerupgrade_ascx();
            }
            
            // The code-behind reaches the sub-tab menu through this field.
            this.SubtabComputerUpgrade1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            @__ctrl.ID = "SubtabComputerUpgrade1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            // The SubtabsArea template holds only the sub-tab menu control.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            @__parser.AddParsedSubObject(@__BuildControlSubtabComputerUpgrade1());
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.computer_computerupgrade_drivers_aspx @__ctrl) {

    // A master page can be set only during or before PreInit. Setting it here, while the tree is
    // being built, comes early enough.
    this.MasterPageFile = "~/WorkingArea.master";
    // Event validation is off for this page, so postbacks are not checked against the values the
    // page rendered.
    this.EnableEventValidation = false;
    // InitializeCulture is where a page sets Culture and UICulture. Calling it here, before the
    // request is processed, applies that culture to the whole page.
    this.InitializeCulture();
    // Each content template name must match a ContentPlaceHolder ID in WorkingArea.master. A name
    // with no match there fails when the content is applied.
    this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlScriptArea1));
    // The toolbar goes to ToolbarArea. Templates are only registered here, and their builder
    // methods run when the master's placeholders are filled.
    this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent2));
    // The modal-popup literal, dropzone stylesheets and page styles go to CssArea.
    this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlCss1));
    // ContentArea holds the script, the messages, the upload control and the driver list. The
    // order in which they are added is the order in which they render.
    this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent3));
    // The page title goes to PageTitleArea.
    this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent5));
    // The sub-tab menu goes to SubtabsArea.
    this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent4));

    // With a master page, the page's own direct children are only these whitespace literals
    // between the Content blocks. All visible content lives in the templates.
    System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

    // These line breaks come from the spaces between directives and Content blocks in the markup.
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));

    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base framework setup runs first, and only then is this page's tree built on top
            // of it.
            base.FrameworkInitialize();
            // The control tree must exist before the file dependencies are attached and before the
            // request is handled.
            this.@__BuildControlTree(this);
            // The static field was filled by the constructor, which always runs before
            // FrameworkInitialize on the same instance.
            this.AddWrappedFileDependencies(computer_computerupgrade_drivers_aspx.@__fileDependencies);
            // ValidateInput turns on request validation. Form, query string and cookie values are
            // checked when they are first read, not here.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // The framework uses this fixed value to identify the page type. It stays the same on
            // every call.
            return -1527072639;
        }
        
        /// <summary>
        /// This override keeps the IHttpHandler entry point public on this type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // The request is handled entirely by the base page.
            base.ProcessRequest(context);
        }
    }
}
