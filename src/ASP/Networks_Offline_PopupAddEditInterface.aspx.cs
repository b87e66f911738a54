/*
 * Builds the popup page for adding, editing or deleting a network interface. Controls go into the
 * ToolbarArea, ContentArea and PageTitleArea regions of ~/WorkingArea.master. Each private builder
 * creates one control, stores it in the matching field inherited from
 * Networks_Offline_PopupAddEditInterface, and returns it. Three content builders add those
 * controls in a fixed order, and the content area is drawn by a render method that finds them
 * again by child index. The embedded client script switches between serial and LAN detail rows
 * from the radio choice, asks for confirmation before a delete postback, and reloads the parent
 * window on close. The file dependency list is built once per type and attached to every instance.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///Networks_Offline_PopupAddEditInterface_aspx class.
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class settings_networks_offline_popupaddeditinterface_aspx : global::Dalvato.Go.Presentation.Web.Settings.Networks_Offline_PopupAddEditInterface, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// This flag is shared by all requests for this page type. It is false until the first
        /// instance has built the dependency list, then true, so later constructors skip rebuilding
        /// the array.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// This field holds the dependency list built by the first constructor. FrameworkInitialize
        /// attaches it to every instance, so it has to be filled before any instance initializes.
        /// Construction always comes before FrameworkInitialize on the same object, so that order
        /// is kept.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// The constructor sets the page's app-relative path on every instance, because that path
        /// is per-instance state. Only on the first instance does it also collect the shared list
        /// of markup files this page is built from.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_networks_offline_popupaddeditinterface_aspx() {
            string[] dependencies;
            // The path starts with "~/", so it is resolved against the application root and stays
            // valid wherever the application is mounted.
            base.AppRelativeVirtualPath = "~/Settings/Networks_Offline_PopupAddEditInterface.aspx";
            // Only the first construction pays for building and wrapping the array. Once the flag
            // is true, the static list from that first run is reused.
            if ((global::ASP.settings_networks_offline_popupaddeditinterface_aspx.@__initialized == false)) {
                // The thirteen entries are the user controls the page uses, the master page, and
                // the page file itself at index 8. A change to any listed file makes the runtime
                // treat the page as out of date. A user control added to the markup but not listed
                // here would not be watched.
                dependencies = new string[13];
                dependencies[0] = "~/UC/GenericText.ascx";
                dependencies[1] = "~/UC/GeneralMessage.ascx";
                dependencies[2] = "~/UC/GenericContainer.ascx";
                dependencies[3] = "~/UC/GenericSelect.ascx";
                dependencies[4] = "~/UC/MngLevSub.ascx";
                dependencies[5] = "~/UC/GenericCheckBox.ascx";
                dependencies[6] = "~/UC/GenericGrid.ascx";
                dependencies[7] = "~/WorkingArea.master";
                dependencies[8] = "~/Settings/Networks_Offline_PopupAddEditInterface.aspx";
                dependencies[9] = "~/UC/PageTitle.ascx";
                dependencies[10] = "~/UC/WebApiStats.ascx";
                dependencies[11] = "~/UC/GenericTextArea.ascx";
                dependencies[12] = "~/UC/GenericTextBox.ascx";
                // This converts the virtual paths into the form that AddWrappedFileDependencies
                // takes in FrameworkInitialize. One result is shared by every later instance.
                global::ASP.settings_networks_offline_popupaddeditinterface_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the list is stored, so a constructor that sees true
                // finds __fileDependencies already filled.
                global::ASP.settings_networks_offline_popupaddeditinterface_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// This gives typed access to the request's profile. The cast throws InvalidCastException
        /// if the profile object is not a DefaultProfile, and yields null if the context returns
        /// null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// This gives typed access to this request's application object, cast to the global_asax
        /// class so its members can be reached without a cast at each use.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the label that shows the wait text inside the toolbar's PanelWaitMessage table.
        /// The field is assigned before any property is set, so base-class code that touches
        /// LabelWaitMessage sees this same instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelWaitMessage() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelWaitMessage = @__ctrl;
            // TemplateControl ties the control to this page, so relative paths and resources it
            // resolves are looked up against this page.
            @__ctrl.TemplateControl = this;
            // Any theme skin for Label is applied here, before the ID is set; values set after
            // this line override the skin.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelWaitMessage";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Save button and binds its server Click event to the base class's
        /// LinkButtonSave_Click. The client script adds no click handler to this button, so
        /// clicking it posts back directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlLinkButtonSave() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.LinkButtonSave = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButtonSave";
            // The script finds this button with the selector td.dosome a.watGenericSave. It calls
            // setStyle on the result without a null check, so both this class and the button's
            // place in the td.dosome cell must stay.
            @__ctrl.CssClass = "watGenericSave";
            // Removing the handler before adding it keeps exactly one subscription, even if this
            // builder runs twice on the same control. Removing a handler that was never attached
            // does nothing.
            @__ctrl.Click -= new global::System.EventHandler(base.LinkButtonSave_Click);
            @__ctrl.Click += new global::System.EventHandler(base.LinkButtonSave_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Delete button bound to LinkButtonDelete_Click. On the client, the button's
        /// own click navigation is cancelled. A confirmation dialog then calls __doPostBack with
        /// this button's PostBackUniqueId as the target.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlLinkButtonDelete() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.LinkButtonDelete = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButtonDelete";
            // The script matches this class with td.dosome a.watGenericDelete. Every use of it
            // there is guarded with a null check, so the toolbar script still works when this
            // button is not rendered.
            @__ctrl.CssClass = "watGenericDelete";
            @__ctrl.Click -= new global::System.EventHandler(base.LinkButtonDelete_Click);
            @__ctrl.Click += new global::System.EventHandler(base.LinkButtonDelete_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the close button bound to IlbCloseClick. The script cancels the link's own click
        /// with onclick returning false and reloads the parent window instead. The server handler
        /// is only reached when that script wiring has not run.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlilbClose() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbClose = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbClose";
            // The page CSS floats links in .dosome to the left but floats a.watPopupClose to the
            // right. The script also finds the close button through this class.
            @__ctrl.CssClass = "watPopupClose";
            @__ctrl.Click -= new global::System.EventHandler(base.IlbCloseClick);
            @__ctrl.Click += new global::System.EventHandler(base.IlbCloseClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ToolbarArea with the wait panel holding LabelWaitMessage, followed by Save, Delete
        /// and Close inside the td.dosome cell. No render delegate is set here, so children render
        /// in the order they are added. Each literal chunk therefore has to open or close exactly
        /// the HTML around the next control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.WebControls.Label @__ctrl2;
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl3;
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl4;
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl5;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // This opening markup holds the popup wrapper marker, the page-local CSS, and the
            // toolbar table up to the open h4 that LabelWaitMessage fills. The .inputArea rule
            // fixes that block in place with a white background and z-index 100, so other content
            // scrolls beneath it.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

     <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->
    <div id=""pnlWrapperGenericPopup"" style=""padding:0"">
        <!--&nbsp;-->
    </div>

     <style type=""text/css"">

         .generalmessage {
             margin: 5px 30px 0px 10px;
         }

        #workingArea {
            margin : 0;
            overflow: hidden;
        }

        /*
         #workingArea .wkaWrapperArea.showToolbar .wkaToolbarArea {
             position: fixed;
             z-index:100;
             width: 100%;
             height: 50px;
             padding: 0px;
             margin: 0px;
         }

         #workingArea .wkaWrapperArea.showToolbar .wkaContentArea {
             padding-top:40px;
         }
         */

          .inputArea {
            padding-left:10px;
            position:fixed;
            z-index:100;
            width:100%;
            background-color:white;
            /* border-bottom: 1px solid #CCCCCC; */
        }

         .scrollableContent {
             padding-top:145px;
             padding-right: 28px;
         }

         .dosome a {
             float:left;
         }

             .dosome a.watPopupClose {
                 float: right;
             }

         #HeaderLabelWaitMessage {
            display: inline;
            padding-left: 30px;
         }

         .input-table {
             border-spacing:10px;
         }

         #main-table-interface {
            margin-top: 20px;
            margin-left: auto;
            margin-right: auto;
         }

         #decSerialPort {
             width: 100%;
         }

         .radio-input, .radio-label {
             cursor:pointer;
         }

     </style>

    <table>
    <tr>
        <td class=""goprev""></td>
        <td class=""dosome"">
           <table id=""PanelWaitMessage"">
               <tr>
                    <td><img src=""../media/img/Common/Ajax/Progress1.gif"" alt="""" /></td>
                    <td style=""text-align:left""><h4 id=""HeaderLabelWaitMessage"">"));
            // The label is added between the literal that opens the h4 and the one that closes it,
            // so its text becomes the h4 content.
            @__ctrl2 = this.@__BuildControlLabelWaitMessage();
            @__parser.AddParsedSubObject(@__ctrl2);
            // This closes the wait panel table. The script hides table#PanelWaitMessage in the
            // initial state and shows it only in the in-progress state.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("</h4></td>\r\n               </tr>\r\n           </table>\r\n           "));
            // Buttons are added in the order Save, Delete, Close. Close is floated right, so it
            // sits at the right edge of the toolbar cell whatever its position in the markup.
            @__ctrl3 = this.@__BuildControlLinkButtonSave();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(" \r\n           "));
            @__ctrl4 = this.@__BuildControlLinkButtonDelete();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(" \r\n           "));
            @__ctrl5 = this.@__BuildControlilbClose();
            @__parser.AddParsedSubObject(@__ctrl5);
            // This closes the toolbar cell and table. The empty goprev and gonext cells sit on
            // either side of the button cell.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td class=\"gonext\"></td>\r\n    </tr>\r\n</table>\r\n\r\n"));
        }
        
        /// <summary>
        /// This literal becomes child index 0 of the content area and is written before the script
        /// block. The script's delete handler reads a global startUpData.questionConfirmDeletion,
        /// so that object must exist on the client before Delete is clicked.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlLiteralJsStartupData() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.LiteralJsStartupData = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "LiteralJsStartupData";
            return @__ctrl;
        }
        
        /// <summary>
        /// This literal becomes child index 1 of the content area and is rendered immediately after
        /// the embedded script block.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljavaScriptPlaceHolder() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.javaScriptPlaceHolder = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "javaScriptPlaceHolder";
            return @__ctrl;
        }
        
        /// <summary>
        /// This literal becomes child index 2 and is rendered after javaScriptPlaceHolder, ahead of
        /// the fixed message area.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljsPlaceHolder() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            this.jsPlaceHolder = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "jsPlaceHolder";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the message user control, child index 3. It is rendered inside the fixed
        /// inputAreaTemplateUpload block at the top of the content area.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_generalmessage_ascx();
            this.GeneralMessage1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label for the hardware kind row, child index 4. It is rendered in the
        /// th to the left of the option group.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelKind() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelKind = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelKind";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first option of the RadioButtonHardwareType group, child index 5. The script
        /// treats it as the serial choice. While it is checked, ifcComDets is shown and the scan
        /// profile dropdown is set to '0'.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButton @__BuildControlRadioButtonHardwareType1() {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            this.RadioButtonHardwareType1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "RadioButtonHardwareType1";
            // All three hardware radios share this GroupName. They render with one name attribute,
            // so the browser lets only one of them be checked and the post carries a single
            // choice.
            @__ctrl.GroupName = "RadioButtonHardwareType";
            // The script attaches showHidePanelsAcconrdingToRadioButtons to every element matching
            // .radio-input. This class is what makes a click on a radio refresh the detail rows.
            @__ctrl.CssClass = "radio-input";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the first radio, child index 6. With no AssociatedControlID it
        /// renders as a span rather than a label element, so clicking it would not check the radio.
        /// The script binds a click handler to it by ClientID that checks _radioHardwareType1 and
        /// refreshes the panels.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelSMI_Aka_SerialAdapter() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelSMI_Aka_SerialAdapter = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelSMI_Aka_SerialAdapter";
            // The radio-label class only gives the caption a pointer cursor through the page CSS.
            // The click binding itself uses the ClientID, not this class.
            @__ctrl.CssClass = "radio-label";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the serial port dropdown, child index 7, in the first row of
        /// ifcComDets.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelPort1() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelPort1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelPort1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the serial port selector, child index 8. It lives inside ifcComDets, which is
        /// displayed only while the first hardware radio is checked.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlDropDownListSerialPort() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.DropDownListSerialPort = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DropDownListSerialPort";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the serial protocol dropdown, child index 9.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelProtocol1() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelProtocol1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelProtocol1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the serial protocol selector, child index 10. When LAN is chosen it is hidden
        /// with its row through a display style only, so it is still part of the form and its value
        /// is still posted.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlDropDownListSerialProtocol1() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.DropDownListSerialProtocol1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DropDownListSerialProtocol1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second hardware radio, child index 11, which the script treats as the LAN
        /// choice. Any state where the first radio is not checked, including this one, shows
        /// ifcLanDets and sets the scan profile dropdown to '3'.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButton @__BuildControlRadioButtonHardwareType2() {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            this.RadioButtonHardwareType2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "RadioButtonHardwareType2";
            @__ctrl.GroupName = "RadioButtonHardwareType";
            @__ctrl.CssClass = "radio-input";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the LAN radio, child index 12. Its client click handler checks
        /// _radioHardwareType2 and then refreshes the panels.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelLanAdapter() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelLanAdapter = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelLanAdapter";
            @__ctrl.CssClass = "radio-label";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the four LAN IP octet boxes, child index 13, inside ifcLanDets.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelAddress1() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelAddress1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelAddress1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first LAN IP octet box, child index 14. The render method writes a literal
        /// "." after each of the first three boxes, so entries 192, 168, 1 and 10 read on screen as
        /// 192.168.1.10.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxIP1() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxIP1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxIP1";
            // Three characters is enough for any octet from 0 to 255. The limit caps only the
            // length and does not restrict the value, so 999 also fits.
            @__ctrl.MaxLength = 3;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "IPs");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second LAN IP octet box, child index 15. A "." literal is rendered after it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxIP2() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxIP2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxIP2";
            @__ctrl.MaxLength = 3;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "IPs");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third LAN IP octet box, child index 16. A "." literal is rendered after it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxIP3() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxIP3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxIP3";
            @__ctrl.MaxLength = 3;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "IPs");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fourth LAN IP octet box, child index 17. No dot is written after it; the
        /// port row follows.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxIP4() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxIP4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxIP4";
            @__ctrl.MaxLength = 3;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "IPs");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the UDP port box, child index 18.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelPort2() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelPort2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelPort2";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the UDP port entry, child index 19. Unlike the octet boxes it has no MaxLength,
        /// so the browser does not cap its length.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxUDPPort() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxUDPPort = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxUDPPort";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the LAN protocol dropdown, child index 20.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelProtocol2() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelProtocol2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelProtocol2";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the LAN protocol selector, child index 21, the last control inside ifcLanDets.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlDropDownListProtocolLan() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.DropDownListProtocolLan = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DropDownListProtocolLan";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third radio in the hardware group, child index 22. Its row is rendered with
        /// display: none and the script holds no reference to it. If it were checked, the script's
        /// else branch would show the LAN rows and set '3', just as for the second radio.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButton @__BuildControlRadioButtonHardwareType3() {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            this.RadioButtonHardwareType3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "RadioButtonHardwareType3";
            @__ctrl.GroupName = "RadioButtonHardwareType";
            @__ctrl.CssClass = "radio-input";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption in the hidden Modbus TCP option row, child index 23.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelModbusTcp_NotUsed() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelModbusTcp_NotUsed = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelModbusTcp_NotUsed";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the hidden Modbus IP boxes, child index 24, inside ifcMbDets.
        /// That row is rendered with display: none.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelAddress2() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelAddress2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelAddress2";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first hidden Modbus IP octet box, child index 25. As with the LAN boxes, a
        /// "." literal follows each of the first three.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxIPmb1() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxIPmb1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxIPmb1";
            @__ctrl.MaxLength = 3;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "IPs");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second hidden Modbus IP octet box, child index 26.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxIPmb2() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxIPmb2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxIPmb2";
            @__ctrl.MaxLength = 3;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "IPs");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third hidden Modbus IP octet box, child index 27.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxIPmb3() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxIPmb3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxIPmb3";
            @__ctrl.MaxLength = 3;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "IPs");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fourth hidden Modbus IP octet box, child index 28, with no dot after it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxIPmb4() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxIPmb4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxIPmb4";
            @__ctrl.MaxLength = 3;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "IPs");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the hidden Modbus port box, child index 29.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelPort3() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelPort3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelPort3";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the hidden Modbus TCP port entry, child index 30. Its row is never displayed,
        /// but the box is still inside the form and its value is posted.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControlTextBoxMbTcpPort() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBoxMbTcpPort = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxMbTcpPort";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the caption for the field bus row, child index 31.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabelFieldBus() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.LabelFieldBus = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelFieldBus";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the scan adapter profile dropdown, child index 32, the last child of the content
        /// area. The script sets its value to '0' for the first radio and '3' otherwise, on load
        /// and on every radio or caption click. A manual pick is therefore replaced whenever the
        /// hardware choice is refreshed.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlDropDownListScanAdapterProfile() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.DropDownListScanAdapterProfile = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DropDownListScanAdapterProfile";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the ContentArea children in exactly the order that __RenderContent3 reads them by
        /// index, from 0 for LiteralJsStartupData to 32 for DropDownListScanAdapterProfile.
        /// Inserting, removing or reordering a call here shifts every later index. The render
        /// method would then put controls in the wrong cells, or fail with an index out of range.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.WebControls.Literal @__ctrl2;
            global::System.Web.UI.WebControls.Literal @__ctrl3;
            global::System.Web.UI.WebControls.Literal @__ctrl4;
            global::ASP.uc_generalmessage_ascx @__ctrl5;
            global::System.Web.UI.WebControls.Label @__ctrl6;
            global::System.Web.UI.WebControls.RadioButton @__ctrl7;
            global::System.Web.UI.WebControls.Label @__ctrl8;
            global::System.Web.UI.WebControls.Label @__ctrl9;
            global::System.Web.UI.WebControls.DropDownList @__ctrl10;
            global::System.Web.UI.WebControls.Label @__ctrl11;
            global::System.Web.UI.WebControls.DropDownList @__ctrl12;
            global::System.Web.UI.WebControls.RadioButton @__ctrl13;
            global::System.Web.UI.WebControls.Label @__ctrl14;
            global::System.Web.UI.WebControls.Label @__ctrl15;
            global::System.Web.UI.WebControls.TextBox @__ctrl16;
            global::System.Web.UI.WebControls.TextBox @__ctrl17;
            global::System.Web.UI.WebControls.TextBox @__ctrl18;
            global::System.Web.UI.WebControls.TextBox @__ctrl19;
            global::System.Web.UI.WebControls.Label @__ctrl20;
            global::System.Web.UI.WebControls.TextBox @__ctrl21;
            global::System.Web.UI.WebControls.Label @__ctrl22;
            global::System.Web.UI.WebControls.DropDownList @__ctrl23;
            global::System.Web.UI.WebControls.RadioButton @__ctrl24;
            global::System.Web.UI.WebControls.Label @__ctrl25;
            global::System.Web.UI.WebControls.Label @__ctrl26;
            global::System.Web.UI.WebControls.TextBox @__ctrl27;
            global::System.Web.UI.WebControls.TextBox @__ctrl28;
            global::System.Web.UI.WebControls.TextBox @__ctrl29;
            global::System.Web.UI.WebControls.TextBox @__ctrl30;
            global::System.Web.UI.WebControls.Label @__ctrl31;
            global::System.Web.UI.WebControls.TextBox @__ctrl32;
            global::System.Web.UI.WebControls.Label @__ctrl33;
            global::System.Web.UI.WebControls.DropDownList @__ctrl34;
            // Unlike the toolbar builder, this method adds no literal controls. All static HTML
            // for this region is written by the render delegate instead.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl2 = this.@__BuildControlLiteralJsStartupData();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl3 = this.@__BuildControljavaScriptPlaceHolder();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl4 = this.@__BuildControljsPlaceHolder();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__ctrl5 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl6 = this.@__BuildControlLabelKind();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__ctrl7 = this.@__BuildControlRadioButtonHardwareType1();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__ctrl8 = this.@__BuildControlLabelSMI_Aka_SerialAdapter();
            @__parser.AddParsedSubObject(@__ctrl8);
            @__ctrl9 = this.@__BuildControlLabelPort1();
            @__parser.AddParsedSubObject(@__ctrl9);
            @__ctrl10 = this.@__BuildControlDropDownListSerialPort();
            @__parser.AddParsedSubObject(@__ctrl10);
            @__ctrl11 = this.@__BuildControlLabelProtocol1();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__ctrl12 = this.@__BuildControlDropDownListSerialProtocol1();
            @__parser.AddParsedSubObject(@__ctrl12);
            @__ctrl13 = this.@__BuildControlRadioButtonHardwareType2();
            @__parser.AddParsedSubObject(@__ctrl13);
            @__ctrl14 = this.@__BuildControlLabelLanAdapter();
            @__parser.AddParsedSubObject(@__ctrl14);
            @__ctrl15 = this.@__BuildControlLabelAddress1();
            @__parser.AddParsedSubObject(@__ctrl15);
            @__ctrl16 = this.@__BuildControlTextBoxIP1();
            @__parser.AddParsedSubObject(@__ctrl16);
            @__ctrl17 = this.@__BuildControlTextBoxIP2();
            @__parser.AddParsedSubObject(@__ctrl17);
            @__ctrl18 = this.@__BuildControlTextBoxIP3();
            @__parser.AddParsedSubObject(@__ctrl18);
            @__ctrl19 = this.@__BuildControlTextBoxIP4();
            @__parser.AddParsedSubObject(@__ctrl19);
            @__ctrl20 = this.@__BuildControlLabelPort2();
            @__parser.AddParsedSubObject(@__ctrl20);
            @__ctrl21 = this.@__BuildControlTextBoxUDPPort();
            @__parser.AddParsedSubObject(@__ctrl21);
            @__ctrl22 = this.@__BuildControlLabelProtocol2();
            @__parser.AddParsedSubObject(@__ctrl22);
            @__ctrl23 = this.@__BuildControlDropDownListProtocolLan();
            @__parser.AddParsedSubObject(@__ctrl23);
            @__ctrl24 = this.@__BuildControlRadioButtonHardwareType3();
            @__parser.AddParsedSubObject(@__ctrl24);
            @__ctrl25 = this.@__BuildControlLabelModbusTcp_NotUsed();
            @__parser.AddParsedSubObject(@__ctrl25);
            @__ctrl26 = this.@__BuildControlLabelAddress2();
            @__parser.AddParsedSubObject(@__ctrl26);
            @__ctrl27 = this.@__BuildControlTextBoxIPmb1();
            @__parser.AddParsedSubObject(@__ctrl27);
            @__ctrl28 = this.@__BuildControlTextBoxIPmb2();
            @__parser.AddParsedSubObject(@__ctrl28);
            @__ctrl29 = this.@__BuildControlTextBoxIPmb3();
            @__parser.AddParsedSubObject(@__ctrl29);
            @__ctrl30 = this.@__BuildControlTextBoxIPmb4();
            @__parser.AddParsedSubObject(@__ctrl30);
            @__ctrl31 = this.@__BuildControlLabelPort3();
            @__parser.AddParsedSubObject(@__ctrl31);
            @__ctrl32 = this.@__BuildControlTextBoxMbTcpPort();
            @__parser.AddParsedSubObject(@__ctrl32);
            @__ctrl33 = this.@__BuildControlLabelFieldBus();
            @__parser.AddParsedSubObject(@__ctrl33);
            @__ctrl34 = this.@__BuildControlDropDownListScanAdapterProfile();
            @__parser.AddParsedSubObject(@__ctrl34);
            // Once a render delegate is set, the content control no longer renders its children by
            // itself. Only children that __RenderContent3 renders explicitly by index reach the
            // output.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent3));
        }
        
        /// <summary>
        /// Writes the content area in this order: the startup literal, the client script, the two
        /// script placeholders, the fixed message block, then the main table with the hardware
        /// options and detail rows. parameterContainer is the control filled by
        /// __BuildControlContent3, so Controls[i] is the i-th control added there.
        /// </summary>
        private void @__RenderContent3(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // This leading whitespace is followed by child 0, so the startup literal is written
            // before the script that uses it.
            @__w.Write("\r\n\r\n     ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[0])).RenderControl(@__w);
            // Opens the client module networkExt.gridExtEditDevice. On domready, initialize finds
            // the wait panel and toolbar links by CSS selectors inside td.dosome and the first two
            // radios by client ID. It then wires events, sets the state to initial, and applies
            // visibility. The returned object exposes only initialize.
            @__w.Write("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n       //<![CDATA[\r\n\r\n            window.addEvent('domready', function () {\r\n                networkExt.gridExtEditDevice.initialize();\r\n            });\r\n\r\n            var networkExt = networkExt || {};\r\n\r\n            networkExt.gridExtEditDevice = (function () {  // networkExt.gridExtEditDevice BEGIN\r\n\r\n                // Private Fields \r\n                var _panelWaitMessage = null;\r\n                var _linkButtonSave = null;\r\n                var _linkButtonDelete = null;\r\n                var _linkButtonClose = null;\r\n                var _radioHardwareType1 = null;\r\n                var _radioHardwareType2 = null;\r\n\r\n                // initial state\r\n                var STATE_INITIAL = \"initial\";\r\n\r\n                // when operation in progress\r\n                var STATE_OPERATION_IN_PROGRESS = \"operation_in_progress\";\r\n\r\n                var _state = STATE_INITIAL; // initial state\r\n\r\n                return {\r\n                    initialize: initialize,\r\n                }\r\n\r\n                function initialize() { \r\n                    _panelWaitMessage = document.getElement(\'td.dosome table#PanelWaitMessage\');  \r\n                    _linkButtonClose = document.getElement(\'td.dosome a.watPopupClose\');\r\n                    _linkButtonSave = document.getElement(\'td.dosome a.watGenericSave\');\r\n                    _linkButtonDelete = document.getElement(\'td.dosome a.watGenericDelete\');\r\n                    _radioHardwareType1 = document.getElementById(\'");
            // The client ID is written at render time because the radio sits inside master-page
            // naming containers. Its HTML id carries container prefixes that a hard-coded string
            // would miss.
            @__w.Write(this.RadioButtonHardwareType1.ClientID);
            @__w.Write("\'); // RadioButtonHardwareType1\r\n                    _radioHardwareType2 = document.getElementById(\'");
            @__w.Write(this.RadioButtonHardwareType2.ClientID);
            // wireToolbarEvent adds click handlers for close and delete and sets each onclick to
            // return false, which cancels the links' own postback navigation. Save is left
            // unwired, so it posts back normally. wireRadioEvent then attaches the panel toggle to
            // every .radio-input element.
            @__w.Write("\'); // RadioButtonHardwareType2\r\n                \r\n                    wireToolbarEvent();\r\n                    wireRadioEvent();\r\n\r\n                    setStateByUserInput();\r\n                    setVisibilityByState();\r\n                }\r\n\r\n                // EVENT WIRING\r\n                function wireToolbarEvent()\r\n                { \r\n                    if (_linkButtonClose) {\r\n                        _linkButtonClose.addEvent(\'click\', onClosePopup);\r\n                        _linkButtonClose.onclick = function () { return false; };\r\n                    }\r\n\r\n                    if (_linkButtonDelete) {\r\n                        _linkButtonDelete.addEvent(\'click\', onInterfaceDelete);\r\n                        _linkButtonDelete.onclick = function () { return false; };\r\n                    }\r\n                }\r\n\r\n                function wireRadioEvent()\r\n                {\r\n                    $$(\'.radio-input\').addEvent(\'click\', showHidePanelsAcconrdingToRadioButtons);\r\n\r\n                    $(\'");
            // The captions render as spans, so each one gets its own click handler that checks its
            // radio by hand and reruns the panel toggle. Without these handlers a click on the
            // caption text would change nothing.
            @__w.Write(this.LabelSMI_Aka_SerialAdapter.ClientID);
            @__w.Write("\').addEvent(\'click\', function () { // \'LabelSMI_Aka_SerialAdapter\'\r\n                        _radioHardwareType1.checked = true;                        \r\n                        showHidePanelsAcconrdingToRadioButtons();\r\n                    });\r\n\r\n                    $(\'");
            @__w.Write(this.LabelLanAdapter.ClientID);
            // onInterfaceDelete shows startUpData.questionConfirmDeletion in a confirm dialog.
            // Only when the user accepts does it post back; cancelling leaves the page untouched.
            @__w.Write("\').addEvent(\'click\', function () { // \'LabelLanAdapter\'\r\n                        _radioHardwareType2.checked = true;                        \r\n                        showHidePanelsAcconrdingToRadioButtons();\r\n                    });\r\n                }\r\n\r\n                // FUNCTION THAT RESPONDS TO WIRED EVENTS\r\n                function onInterfaceDelete()\r\n                {\r\n                    var question = startUpData.questionConfirmDeletion;\r\n                    if (confirm(question)) {\r\n                        __doPostBack(\'");
            // The button's PostBackUniqueId is passed to __doPostBack as the event target with an
            // empty argument. This attributes the confirmed postback to the Delete button.
            @__w.Write(this.LinkButtonDelete.PostBackUniqueId);
            // onClosePopup reloads the parent by assigning its location to itself, which also
            // drops this popup without a server round trip. setVisibilityByState shows the buttons
            // and hides the wait panel in the initial state, and does the reverse while an
            // operation is in progress. Both states finish by rerunning the panel toggle, which
            // finds ifcComDets and ifcLanDets by id.
            @__w.Write("\', \'\');  // _linkButtonDelete.id\r\n                    }\r\n                }\r\n\r\n                function onClosePopup(item) {\r\n                    // the same command (explained) is injected via server side in generic popup control\r\n                    // this approach is the best because we skip one postback but we reload entirely the parent page\r\n                    // so the parent page is anyway refreshed!!!\r\n                    window.parent.location = window.parent.location;\r\n                }\r\n\r\n                // UI STATE MACHINE CONTROLLER\r\n\r\n                function setStateByUserInput() {\r\n                    _state = STATE_INITIAL;\r\n                }\r\n\r\n                function setVisibilityByState()\r\n                {\r\n                    switch (_state)\r\n                    {\r\n                        case STATE_INITIAL:\r\n                            _panelWaitMessage.setStyle(\'display\', \'none\');\r\n                            _linkButtonClose.setStyle(\'display\', \'\');\r\n                            if (_linkButtonDelete) _linkButtonDelete.setStyle(\'display\', \'\');\r\n                            _linkButtonSave.setStyle(\'display\', \'\');\r\n                            showHidePanelsAcconrdingToRadioButtons();\r\n                            break;\r\n\r\n                        case STATE_OPERATION_IN_PROGRESS:\r\n                            _panelWaitMessage.setStyle(\'display\', \'\');\r\n                            _linkButtonClose.setStyle(\'display\', \'none\');\r\n                            if (_linkButtonDelete) _linkButtonDelete.setStyle(\'display\', \'none\');\r\n                            _linkButtonSave.setStyle(\'display\', \'none\');\r\n                            showHidePanelsAcconrdingToRadioButtons();\r\n                    }\r\n                }\r\n\r\n                function showHidePanelsAcconrdingToRadioButtons()\r\n                {\r\n                    \r\n                    var ifcComDets = document.getElementById(\'ifcComDets\');\r\n                    var ifcLanDets = document.getElementById(\'ifcLanDets\');\r\n\r\n                    if (_radioHardwareType1.checked) {\r\n                        ifcComDets.setStyle(\'display\', \'\');\r\n                        ifcLanDets.setStyle(\'display\', \'none\');\r\n                        $(\'");
            // The serial choice applies here: ifcComDets is shown, ifcLanDets is hidden, and the
            // scan profile dropdown is forced to '0'.
            @__w.Write(this.DropDownListScanAdapterProfile.ClientID);
            @__w.Write("\').setFormElementValue(\'0\'); // DropDownListScanAdapterProfile\r\n                    }\r\n                    else {\r\n                        ifcComDets.setStyle(\'display\', \'none\');\r\n                        ifcLanDets.setStyle(\'display\', \'\');\r\n                        $(\'");
            // Every other case, including a page where no radio is checked at all, shows
            // ifcLanDets, hides ifcComDets and forces the dropdown to '3'. For example, a form
            // loaded with nothing selected opens on the LAN rows with '3' chosen.
            @__w.Write(this.DropDownListScanAdapterProfile.ClientID);
            // The CDATA markers around the inline code keep the script valid if the page is read
            // as XHTML. After the script, children 1 and 2 are rendered.
            @__w.Write("\').setFormElementValue(\'3\'); // DropDownListScanAdapterProfile\r\n                    }\r\n\r\n                }\r\n\r\n                // UI WIDGET VISIBILITY OR ATTRIBUTES MODIFIERS\r\n                function disableAllBeforePostback()\r\n                {\r\n                    // readonly all! no care of rollback from his action because of the following postback\r\n                    // we use readonly instead of disabled because disabled input are not posted back\r\n                    $$(\'input\').set(\'readonly\', \'readonly\');\r\n\r\n                    _state = STATE_OPERATION_IN_PROGRESS;\r\n                    setVisibilityByState();\r\n                }\r\n\r\n            })(); // networkExt.gridExt END\r\n\r\n       //]]>\r\n    </script>\r\n\r\n    ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[1])).RenderControl(@__w);
            @__w.Write("\r\n    ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[2])).RenderControl(@__w);
            // Opens the inputAreaTemplateUpload block. The .inputArea CSS fixes it at the top of
            // the popup with a white background, and it holds only GeneralMessage1, child 3.
            @__w.Write("\r\n\r\n    <div id=\"inputAreaTemplateUpload\" class=\"inputArea\">\r\n\r\n        ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[3])).RenderControl(@__w);
            // Opens the main table. A cellspacing of 20 and auto left and right margins from the
            // page CSS center it. The hardware kind label, child 4, goes in its first header cell.
            @__w.Write("\r\n\r\n    </div>\r\n        <div id=\"box\">\r\n            <table class=\"wkaDataEntry\" style=\"padding-right: 2px;padding-bottom: 10px;padding-top: 10px;\">\r\n                <tr>\r\n                    <td class=\"wdeRecordDetail\"> \r\n                          \r\n                            <!-- MAIN TABLE BEGIN -->\r\n                             \r\n                                <table id=\"main-table-interface\" cellspacing=\"20\">\r\n                                <tbody>\r\n                                    <tr>\r\n                                        <th style=\"padding-top:6px\">");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[4])).RenderControl(@__w);
            // Opens the option group table; its first row holds the serial radio, child 5.
            @__w.Write("</th>\r\n                                        <td>\r\n\r\n                                             <table class=\"optsgroup\">\r\n                                                <tbody>\r\n                                                    <tr>\r\n                                                        <th>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[5])).RenderControl(@__w);
            // The serial caption, child 6, sits beside its radio, followed by an empty third cell.
            @__w.Write("</th>\r\n                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[6])).RenderControl(@__w);
            // Opens the ifcComDets row. The script shows or hides it by setting its display style.
            // It holds the serial port and protocol pairs, children 7 to 10.
            @__w.Write("</td>\r\n                                                        <td></td>\r\n                                                    </tr>\r\n                                                    <tr id=\"ifcComDets\" class=\"folded\">\r\n                                                        <th></th>\r\n                                                        <td colspan=\"2\">\r\n                                                            <table class=\"input-table\">\r\n                                                                <tbody>\r\n                                                                    <tr>\r\n                                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[7])).RenderControl(@__w);
            @__w.Write("</td>\r\n                                                                        <td>\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[8])).RenderControl(@__w);
            // This starts the serial protocol line, with caption child 9 and dropdown child 10.
            @__w.Write("\r\n                                                                        </td>\r\n                                                                    </tr>\r\n                                                                    <tr>\r\n                                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[9])).RenderControl(@__w);
            @__w.Write("</td>\r\n                                                                        <td> \r\n                                                                           ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[10])).RenderControl(@__w);
            // This closes ifcComDets and opens the LAN option row, with radio child 11 and caption
            // child 12.
            @__w.Write("\r\n                                                                        </td>\r\n                                                                    </tr>\r\n                                                                </tbody>\r\n                                                            </table>\r\n                                                        </td>\r\n                                                    </tr>\r\n\r\n                                                    <tr>\r\n                                                        <th>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[11])).RenderControl(@__w);
            @__w.Write("</th>\r\n                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[12])).RenderControl(@__w);
            // Opens the ifcLanDets row with an empty class. The script toggles its display, and it
            // holds the LAN address, UDP port and protocol, children 13 to 21.
            @__w.Write("</td>\r\n                                                        <td></td>\r\n                                                    </tr>\r\n\r\n                                                     <tr id=\"ifcLanDets\" class=\"\">\r\n                                                        <th></th>\r\n                                                        <td colspan=\"2\">\r\n                                                            <table class=\"input-table\">\r\n                                                                <tbody>\r\n                                                                    <tr><td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[13])).RenderControl(@__w);
            @__w.Write("</td>\r\n                                                                        <td>\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[14])).RenderControl(@__w);
            // The dot written between octet boxes is plain text. It is not part of any box's
            // value, so each box posts its own number.
            @__w.Write(".\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[15])).RenderControl(@__w);
            @__w.Write(".\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[16])).RenderControl(@__w);
            @__w.Write(".\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[17])).RenderControl(@__w);
            // This closes the address cell and starts the UDP port line, caption child 18 and box
            // child 19.
            @__w.Write("\r\n                                                                        </td>\r\n                                                                    </tr>\r\n                                                                    <tr>\r\n                                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[18])).RenderControl(@__w);
            @__w.Write("</td>\r\n                                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[19])).RenderControl(@__w);
            // This starts the LAN protocol line, caption child 20 and dropdown child 21.
            @__w.Write("</td>\r\n                                                                    </tr>\r\n                                                                    <tr>\r\n                                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[20])).RenderControl(@__w);
            @__w.Write("</td>\r\n                                                                        <td>\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[21])).RenderControl(@__w);
            // The Modbus option row is given an inline display: none that the script never
            // changes. It stays hidden whichever radio is chosen, while its radio, child 22, and
            // caption, child 23, are still rendered.
            @__w.Write("\r\n                                                                        </td>\r\n                                                                    </tr>\r\n                                                                </tbody>\r\n                                                            </table>\r\n                                                        </td>\r\n                                                    </tr>\r\n\r\n\r\n                                                    <!-- BEGIN HIDDEN TCP Modbus, NOT USED -->\r\n                                                     <tr style=\"display: none;\">\r\n                                                        <th>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[22])).RenderControl(@__w);
            @__w.Write("</th>\r\n                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[23])).RenderControl(@__w);
            // Opens ifcMbDets, also fixed at display: none, holding the Modbus address boxes and
            // port, children 24 to 30.
            @__w.Write("</td>\r\n                                                        <td></td>\r\n                                                    </tr>\r\n\r\n                                                    <tr id=\"ifcMbDets\" class=\"folded\" style=\"display: none;\">\r\n                                                        <th></th>\r\n                                                        <td colspan=\"2\">\r\n                                                            <table>\r\n                                                                <tbody>\r\n                                                                    <tr><td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[24])).RenderControl(@__w);
            @__w.Write("</td>\r\n                                                                        <td>\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[25])).RenderControl(@__w);
            @__w.Write(".\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[26])).RenderControl(@__w);
            @__w.Write(".\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[27])).RenderControl(@__w);
            @__w.Write(".\r\n                                                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[28])).RenderControl(@__w);
            @__w.Write("\r\n                                                                        </td>\r\n                                                                    </tr>\r\n                                                                    <tr>\r\n                                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[29])).RenderControl(@__w);
            @__w.Write("</td>\r\n                                                                        <td>");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[30])).RenderControl(@__w);
            // This closes the option group and opens the combomenu row, which holds the field bus
            // caption, child 31, and the scan profile dropdown, child 32.
            @__w.Write("</td>\r\n                                                                    </tr>\r\n                                                                </tbody>\r\n                                                            </table>\r\n                                                        </td>\r\n                                                    </tr>\r\n\r\n                                                    <!-- END NOT USED, HIDDEN TCP Modbus -->\r\n\r\n                                                 </tbody>\r\n                                            </table>\r\n\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr class=\"combomenu\">\r\n                                        <th style=\"padding-top:6px\">");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[31])).RenderControl(@__w);
            @__w.Write("</th>\r\n                                        <td> \r\n                                            ");
            ((global::System.Web.UI.Control)(parameterContainer.Controls[32])).RenderControl(@__w);
            // This closes the main table, the data entry table and the #box div. Nothing is
            // rendered after child 32.
            @__w.Write("\r\n                                        </td>\r\n                                    </tr>\r\n                                </tbody>\r\n                            </table> \r\n\r\n                            <!-- MAIN TABLE END --> \r\n                    </td>\r\n                </tr>\r\n             </table> \r\n    </div>\r\n\r\n");
        }
        
        /// <summary>
        /// Creates the page title user control and initializes it against the page, so the children
        /// from its own markup exist before it renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_pagetitle_ascx();
            this.PageTitle1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills PageTitleArea with PageTitle1 between two whitespace literals. With no render
        /// delegate, these render in the order they are added.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(global::System.Web.UI.Control @__ctrl) {
            global::ASP.uc_pagetitle_ascx @__ctrl2;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl2 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Configures the page and registers one builder for each master-page region. The master
        /// page file has to be set at this early stage, because ASP.NET accepts a change to it only
        /// up to the PreInit stage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.settings_networks_offline_popupaddeditinterface_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // View state stays on, so control values and properties set on the server survive each
            // postback from Save or Delete.
            @__ctrl.EnableViewState = true;
            // Culture is set up before the content templates are registered or built. Resources
            // and formats resolved while controls are created then follow the request's culture.
            this.InitializeCulture();
            // Each name must match the ID of a content placeholder in the master page. A name with
            // no matching placeholder raises an error when the master is applied.
            this.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("ContentArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // A page with a master allows only whitespace outside its content regions, so these
            // literals carry nothing but line breaks.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n"));
        }
        
        /// <summary>
        /// Runs once for each page instance, in this order: base setup, the control tree with its
        /// content templates, the shared file dependencies, then request validation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the static list built by the first constructor. It is always filled here,
            // because the constructor has run on this object before initialization.
            this.AddWrappedFileDependencies(global::ASP.settings_networks_offline_popupaddeditinterface_aspx.@__fileDependencies);
            // Turns on request validation for this request. Form, query string and cookie values
            // are checked for markup-like content when first read, and a failing value raises
            // HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value for this page type, the same for every instance. The page
        /// framework uses it when checking posted view state, so view state produced under a
        /// different value fails to load.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1814414467;
        }
        
        /// <summary>
        /// This is the HTTP handler entry point. It hands the request to the base page, which runs
        /// the whole page lifecycle, including the control tree built above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
