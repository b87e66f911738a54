/*
 * Builds a modal popup panel on top of its code-behind base class. The panel holds a title, a
 * button whose click goes to the code-behind's dataAcquisitionStartStop_Click, a status line, and
 * restart controls that start hidden. FrameworkInitialize calls __BuildControlTree. That method
 * creates the server controls through the __BuildControl methods, each of which stores its control
 * in the inherited field of the same name. The tree then interleaves those controls with static
 * HTML and two scripts, so their order in the output follows the sequence of AddParsedSubObject
 * calls. The client script opens the popup from a toolbar link and closes it from a close image,
 * only switching the container's display.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// uc_popupstartstop_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ControlBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class uc_popupstartstop_ascx : global::Dalvato.Go.Presentation.Web.UC.PopupStartStop {
        
        /// <summary>
        /// Auto generated field.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Cast on every read. A profile of another type throws InvalidCastException, and a
                // null Context.Profile comes back as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Auto generated field.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Typed access to the global_asax application object; an application instance of
                // another type makes the cast throw.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Static, so one flag is shared by all instances of this type in the application domain.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_popupstartstop_ascx() {
            // Sets the base for URLs the server resolves inside this control. The close image's
            // ../media path sits in literal HTML, so the browser resolves it against the page's
            // own URL instead.
            this.AppRelativeVirtualPath = "~/UC/PopupStartStop.ascx";
            if ((global::ASP.uc_popupstartstop_ascx.@__initialized == false)) {
                global::ASP.uc_popupstartstop_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// __BuildControldataAcquisitionTitle() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControldataAcquisitionTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            // Like the other builders except the blockquote, this takes the Label from
            // WebObjectActivator when one is registered and constructs it otherwise. The activator
            // must return a non-null Label, or the cast or the next lines fail.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.dataAcquisitionTitle = @__ctrl;
            // Applies the page's stylesheet-theme skin before ID and other properties are set, so
            // any property assigned after this call overrides the skin's value.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dataAcquisitionTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControldataAcquisitionButton() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControldataAcquisitionButton() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.dataAcquisitionButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dataAcquisitionButton";
            // With submit behavior off, the button renders as an input of type button and posts
            // back through the page's __doPostBack script rather than by submitting the form
            // natively.
            @__ctrl.UseSubmitBehavior = false;
            // Removing before adding leaves exactly one subscription, even if the activator hands
            // back a Button that already carries this handler. On a freshly constructed Button the
            // removal does nothing.
            @__ctrl.Click -= new global::System.EventHandler(this.dataAcquisitionStartStop_Click);
            @__ctrl.Click += new global::System.EventHandler(this.dataAcquisitionStartStop_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControldataAcquisitionStatusLabel() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControldataAcquisitionStatusLabel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            // Rendered in a paragraph before a colon and a span holding dataAcquisitionStatusText.
            // For example, label Status and text Running give Status: <span>Running</span>.
            this.dataAcquisitionStatusLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dataAcquisitionStatusLabel";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControldataAcquisitionStatusText() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControldataAcquisitionStatusText() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // A Literal writes its text with no wrapping tag, so the enclosing span in the tree is
            // the only element around the status text. No skin is applied to it here.
            this.dataAcquisitionStatusText = @__ctrl;
            @__ctrl.ID = "dataAcquisitionStatusText";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlwhenStoppedRestartAtLabel() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlwhenStoppedRestartAtLabel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.whenStoppedRestartAtLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "whenStoppedRestartAtLabel";
            // Visible false means the control writes no HTML at all, not even a hidden element. It
            // stays absent from the page until the code-behind sets Visible to true.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlwhenStartedRestartAfterLabel() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlwhenStartedRestartAfterLabel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.whenStartedRestartAfterLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "whenStartedRestartAfterLabel";
            // Starts invisible like the restart-at label, and renders next to it in the ancillary
            // paragraph once the code-behind shows it.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlwhenStartedMinutesTextBox() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlwhenStartedMinutesTextBox() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.whenStartedMinutesTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "whenStartedMinutesTextBox";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onkeydown", "return (event.keyCode!=13);");
            // The onkeydown attribute set just above returns false for key code 13 (Enter) and
            // true for every other key. This cancels Enter in the box instead of letting it submit
            // the form. Like the labels around it, the box starts out not rendered.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlwhenStartedMinutesLabel() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlwhenStartedMinutesLabel() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.whenStartedMinutesLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "whenStartedMinutesLabel";
            // Last of the four controls in the ancillary paragraph; it starts invisible and
            // renders only once the code-behind shows it.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlstartStopAcquisitionsBlock() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlstartStopAcquisitionsBlock() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // Unlike the other builders, this creates the blockquote directly from its tag name
            // without consulting WebObjectActivator, and applies no skin.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("blockquote");
            this.startStopAcquisitionsBlock = @__ctrl;
            @__ctrl.ID = "startStopAcquisitionsBlock";
            // All eight children are built before any of them is added; output order comes only
            // from the AddParsedSubObject calls below. That order is: the title inside an h5, the
            // button, a p with status label, colon and status text in a span, then a p of class
            // ancillary with the restart-at label, restart-after label, minutes box and minutes
            // label.
            global::System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.__BuildControldataAcquisitionTitle();
            global::System.Web.UI.WebControls.Button @__ctrl2;
            @__ctrl2 = this.__BuildControldataAcquisitionButton();
            global::System.Web.UI.WebControls.Label @__ctrl3;
            @__ctrl3 = this.__BuildControldataAcquisitionStatusLabel();
            global::System.Web.UI.WebControls.Literal @__ctrl4;
            @__ctrl4 = this.__BuildControldataAcquisitionStatusText();
            global::System.Web.UI.WebControls.Label @__ctrl5;
            @__ctrl5 = this.__BuildControlwhenStoppedRestartAtLabel();
            global::System.Web.UI.WebControls.Label @__ctrl6;
            @__ctrl6 = this.__BuildControlwhenStartedRestartAfterLabel();
            global::System.Web.UI.WebControls.TextBox @__ctrl7;
            @__ctrl7 = this.__BuildControlwhenStartedMinutesTextBox();
            global::System.Web.UI.WebControls.Label @__ctrl8;
            @__ctrl8 = this.__BuildControlwhenStartedMinutesLabel();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                                                    <h5>
                                                        "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"</h5>
                                                    "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                                                    <p>
                                                        "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(": <span>\r\n                                                            "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"</span>
                                                    </p>
                                                    <p class=""ancillary"">
                                                        "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl5);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                        "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl6);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                        "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl7);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                        "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl8);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                    </p>\r\n                                                "));
            // Returned unattached; __BuildControlTree places it inside the table cell with id
            // boxToolsStartStopAcquisitions.
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlInvisibleCheckboxToShowStartStopPopup() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlInvisibleCheckboxToShowStartStopPopup() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.InvisibleCheckboxToShowStartStopPopup = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "InvisibleCheckboxToShowStartStopPopup";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "InvisibleCheckboxToShowStartStopPopup");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            // The class and style attributes set just above go into the HTML as written.
            // display:none hides the checkbox only in the browser, so unlike the Visible=false
            // controls it is still rendered. The class keeps the plain name, while the rendered id
            // gets the naming container's prefix.
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlLiteralShowStartStopPopupFromToolbarClick() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlLiteralShowStartStopPopupFromToolbarClick() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // Rendered between the popup container and the toolbar script. That script intercepts
            // the toolbar link only when a global $ShowStartStopPopupFromToolbarClick exists at
            // domready; otherwise the link's own postback goes ahead.
            this.LiteralShowStartStopPopupFromToolbarClick = @__ctrl;
            @__ctrl.ID = "LiteralShowStartStopPopupFromToolbarClick";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the three top-level children first, then adds them between literal HTML. The
        /// blockquote goes into the popup's table cell, the hidden checkbox sits inside the
        /// modalPopUpContainerStartStop div after the dialog, and the Literal follows that div's
        /// closing tag, ahead of the final script. The container, the close image and the toolbar
        /// link are found by fixed ids and classes, so one copy of the control per page is assumed.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_popupstartstop_ascx @__ctrl) {
            // The first embedded script runs at domready. It finds the first input under
            // #boxToolsStartStopAcquisitions, which is the start/stop button because it precedes
            // the minutes box. On each click it disables that input after a 1000 ms delay, so the
            // click itself completes first and later clicks are ignored. When no such input
            // exists, nothing is wired.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.__BuildControlstartStopAcquisitionsBlock();
            global::System.Web.UI.WebControls.CheckBox @__ctrl2;
            @__ctrl2 = this.__BuildControlInvisibleCheckboxToShowStartStopPopup();
            global::System.Web.UI.WebControls.Literal @__ctrl3;
            // The closing script wires two handlers at domready. The a.watStopAcquisition link
            // inside .wkaToolbarArea opens the popup, and img.buttonCloseStartStopPopup closes it.
            // showStartStopPupup and hideStartStopPupup wrap the browser event when one is passed,
            // set the container's display to block or none, then call preventDefault so the link
            // neither navigates nor posts back. Called with no event, they only toggle the
            // display.
            @__ctrl3 = this.__BuildControlLiteralShowStartStopPopupFromToolbarClick();
            // View state stays on for the control, so properties the code-behind sets on the
            // children, such as label text or Visible, carry across postbacks.
            @__ctrl.EnableViewState = true;
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

<div class=""modalPopup"" id=""modalPopUpContainerStartStop"">
    <div class=""overlay-decorator"">
        <!--&nbsp;-->
    </div>
    <div class=""overlay-wrap"">
        <div class=""overlay"">
            <div class=""dialog-decorator"">
                <!--&nbsp;-->
            </div>
            <div class=""dialog-wrap"">
                    <div class=""content_div""> 
                        <div class=""startStopPanel"">
                            <div class=""popuptop_div"">
                               <img src=""../media/img/Menu/Popups/close.gif"" class=""buttonCloseStartStopPopup"" style=""float:right""/>
                         </div>
                           <div class=""inner_div""> 
                               <!-- start stop ui BEGIN-->
                                   <div id=""boxToolsStartStop"">

                                    <script language=""JavaScript"" type=""text/JavaScript"">

                                        window.addEvent('domready', function () {

                                            function dontdoubleclickme() {
                                                this.setProperty('disabled', 'disabled');
                                            }

                                            // check element not null before addEvent because Compact has not all the elements
                                            if (document.getElement('#boxToolsStartStopAcquisitions input'))
                                                document.getElement('#boxToolsStartStopAcquisitions input').addEvent('click', function () { dontdoubleclickme.delay(1000, this); });
                                        });
                                    </script>

                                    <table class=""wrapper"" align=""center"">
                                        <tr>
                                            <td id=""boxToolsStartStopAcquisitions"">
                                                "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
                                            </td>
                                        </tr>
                                    </table>
                                </div>
                               <!-- start stop ui END-->
                           </div>
                      </div>
                </div>
            </div>
        </div>
    </div>

    "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

</div>

 
    "));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"


    <script language=""JavaScript"" type=""text/JavaScript"">
        //<![CDATA[

        window.addEvent('domready',
        function () {
            if (document.getElement('.wkaToolbarArea a.watStopAcquisition')) {

                if (typeof $ShowStartStopPopupFromToolbarClick == 'undefined')
                    return; // we do not handle client side event to show popup, we let the click to propagate as a postback

                document.getElement('.wkaToolbarArea a.watStopAcquisition').addEvent('click', showStartStopPupup.bindWithEvent(this));
            }
        });

        window.addEvent('domready',
        function () {
            if (document.getElement('img.buttonCloseStartStopPopup')) {
                document.getElement('img.buttonCloseStartStopPopup').addEvent('click', hideStartStopPupup.bindWithEvent(this));
            }
        });

        function showStartStopPupup(event) {
            var mooEvent = null;
            if (event != null) mooEvent = new Event(event);

            openModalPopUpStartStop();

            // prevent default action
            if (mooEvent != null) mooEvent.preventDefault();
        }

        function hideStartStopPupup(event) {
            var mooEvent = null;
            if (event != null) mooEvent = new Event(event);

            closeModalPopUpStartStop();

            // prevent default action
            if (mooEvent != null) mooEvent.preventDefault();
        }

        function openModalPopUpStartStop() {
            $('modalPopUpContainerStartStop').style.display = 'block';
        }

        function closeModalPopUpStartStop() {
            var filteredBkg = $('modalPopUpContainerStartStop');
            filteredBkg.style.display = 'none';
        }

        //]]>
     </script>"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs before the tree is built. Every field the builders assign remains
            // null until __BuildControlTree has run.
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
