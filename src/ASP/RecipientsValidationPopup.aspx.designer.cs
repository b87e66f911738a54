#pragma warning disable 1591

namespace ASP {
    
    
    public class settings_recipientsvalidationpopup_aspx : global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        private static bool initialized;
        
        private static object fileDependencies;
        
        public settings_recipientsvalidationpopup_aspx() {
            this.AppRelativeVirtualPath = "~/Settings/RecipientsValidationPopup.aspx";
            if (!initialized) {
                string[] dependencies = new string[] {
                    "~/UC/GenericText.ascx",
                    "~/UC/GeneralMessage.ascx",
                    "~/UC/GenericCheckBox.ascx",
                    "~/UC/GenericContainer.ascx",
                    "~/UC/GenericSelect.ascx",
                    "~/Settings/RecipientsValidationPopup.aspx",
                    "~/WorkingArea.master",
                    "~/UC/GenericGrid.ascx",
                    "~/UC/MngLevSub.ascx",
                    "~/Settings/RecipientsValidationPopup_UcSingleRecipient.ascx",
                    "~/UC/PageTitle.ascx",
                    "~/UC/WebApiStats.ascx",
                    "~/UC/GenericTextArea.ascx",
                    "~/UC/GenericTextBox.ascx",
                    "~/UC/MenuGeneral.ascx"
                };
                fileDependencies = this.GetWrappedFileDependencies(dependencies);
                initialized = true;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        private static T CreateControl<T>() where T : new() {
            global::System.IServiceProvider activator = global::System.Web.HttpRuntime.WebObjectActivator;
            if (activator != null) {
                return (T)activator.GetService(typeof(T));
            }
            return new T();
        }
        
        private T CreateUserControl<T>(string id) where T : global::System.Web.UI.UserControl, new() {
            T control = CreateControl<T>();
            control.InitializeAsUserControl(this.Page);
            control.ID = id;
            return control;
        }
        
        private global::System.Web.UI.WebControls.Literal CreateLiteral(string id) {
            global::System.Web.UI.WebControls.Literal literal = CreateControl<global::System.Web.UI.WebControls.Literal>();
            literal.TemplateControl = this;
            literal.ID = id;
            return literal;
        }
        
        private static void AddParsed(global::System.Web.UI.Control container, object child) {
            ((global::System.Web.UI.IParserAccessor)container).AddParsedSubObject(child);
        }
        
        private static void AddText(global::System.Web.UI.Control container, string text) {
            AddParsed(container, new global::System.Web.UI.LiteralControl(text));
        }
        
        private global::System.Web.UI.WebControls.Label __BuildControlLabelWaitMessage() {
            global::System.Web.UI.WebControls.Label label = CreateControl<global::System.Web.UI.WebControls.Label>();
            this.LabelWaitMessage = label;
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "LabelWaitMessage";
            return label;
        }
        
        private global::System.Web.UI.WebControls.LinkButton __BuildControlilbClose() {
            global::System.Web.UI.WebControls.LinkButton button = CreateControl<global::System.Web.UI.WebControls.LinkButton>();
            this.ilbClose = button;
            button.TemplateControl = this;
            button.ApplyStyleSheetSkin(this);
            button.ID = "ilbClose";
            button.CssClass = "watPopupClose";
            button.Click -= new global::System.EventHandler(this.ilbClose_Click);
            button.Click += new global::System.EventHandler(this.ilbClose_Click);
            return button;
        }
        
        private void __BuildControlContent1(global::System.Web.UI.Control container) {
            AddText(container, "\r\n\r\n     <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->\r\n    <div id=\"pnlWrapperGenericPopup\" style=\"padding:0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n\r\n     <style type=\"text/css\">\r\n\r\n         .generalmessage {\r\n             margin: 5px 30px 0px 10px;\r\n         }\r\n\r\n        #workingArea {\r\n            margin : 0;\r\n            padding: 0;\r\n            /*overflow: hidden;*/\r\n        }\r\n\r\n         #workingArea .wkaWrapperArea.showToolbar .wkaToolbarArea {\r\n             position: fixed;\r\n             z-index:100;\r\n             width: 100%;\r\n             height: 50px;\r\n             padding: 0px;\r\n             margin: 0px;\r\n         }\r\n\r\n         #workingArea .wkaWrapperArea.showToolbar .wkaContentArea {\r\n             padding-top:40px;\r\n         }\r\n\r\n          .inputArea {\r\n            padding-left:10px;\r\n            position:fixed;\r\n            z-index:100;\r\n            width:100%;\r\n            background-color:white;\r\n            /* border-bottom: 1px solid #CCCCCC; */\r\n        }\r\n\r\n         .scrollableContent {\r\n             padding-top:145px;\r\n             padding-right: 28px;\r\n         }\r\n\r\n         .dosome a {\r\n             float:left;\r\n         }\r\n\r\n             .dosome a.watPopupClose {\r\n                 float: right;\r\n             }\r\n\r\n         #HeaderLabelWaitMessage {\r\n            display: inline;\r\n            padding-left: 30px;\r\n         }\r\n\r\n         .inputValidationCode {\r\n             width: 80px;\r\n         }\r\n\r\n     </style>\r\n\r\n    <table>\r\n    <tr>\r\n        <td class=\"goprev\"></td>\r\n        <td class=\"dosome\">\r\n           <table id=\"PanelWaitMessage\">\r\n               <tr>\r\n                    <td><img src=\"../media/img/Common/Ajax/Progress1.gif\" alt=\"\" /></td>\r\n                    <td style=\"text-align:left\"><h4 id=\"HeaderLabelWaitMessage\">");
            AddParsed(container, this.__BuildControlLabelWaitMessage());
            AddText(container, "</h4></td>\r\n               </tr>\r\n           </table>\r\n           ");
            AddParsed(container, this.__BuildControlilbClose());
            AddText(container, "\r\n        </td>\r\n        <td class=\"gonext\"></td>\r\n    </tr>\r\n</table>\r\n\r\n");
        }
        
        private global::System.Web.UI.WebControls.Literal __BuildControlLiteralJsStartupData() {
            this.LiteralJsStartupData = this.CreateLiteral("LiteralJsStartupData");
            return this.LiteralJsStartupData;
        }
        
        private global::System.Web.UI.WebControls.Literal __BuildControljavaScriptPlaceHolder() {
            this.javaScriptPlaceHolder = this.CreateLiteral("javaScriptPlaceHolder");
            return this.javaScriptPlaceHolder;
        }
        
        private global::System.Web.UI.WebControls.Literal __BuildControljsPlaceHolder() {
            this.jsPlaceHolder = this.CreateLiteral("jsPlaceHolder");
            return this.jsPlaceHolder;
        }
        
        private global::System.Web.UI.WebControls.Literal __BuildControlliteralBoxRecipientsValidation() {
            this.literalBoxRecipientsValidation = this.CreateLiteral("literalBoxRecipientsValidation");
            return this.literalBoxRecipientsValidation;
        }
        
        private global::uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            global::uc_generalmessage_ascx message = CreateControl<global::uc_generalmessage_ascx>();
            this.GeneralMessage1 = message;
            message.InitializeAsUserControl(this.Page);
            message.ID = "GeneralMessage1";
            message.Type = default(global::Dalvato.Go.Presentation.Web.UC.GeneralMessageType);
            return message;
        }
        
        private global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx __BuildControlSingleRecipientValidator1() {
            this.SingleRecipientValidator1 = this.CreateUserControl<global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx>("SingleRecipientValidator1");
            return this.SingleRecipientValidator1;
        }
        
        private global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx __BuildControlSingleRecipientValidator2() {
            this.SingleRecipientValidator2 = this.CreateUserControl<global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx>("SingleRecipientValidator2");
            return this.SingleRecipientValidator2;
        }
        
        private global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx __BuildControlSingleRecipientValidator3() {
            this.SingleRecipientValidator3 = this.CreateUserControl<global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx>("SingleRecipientValidator3");
            return this.SingleRecipientValidator3;
        }
        
        private global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx __BuildControlSingleRecipientValidator4() {
            this.SingleRecipientValidator4 = this.CreateUserControl<global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx>("SingleRecipientValidator4");
            return this.SingleRecipientValidator4;
        }
        
        private global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx __BuildControlSingleRecipientValidator5() {
            this.SingleRecipientValidator5 = this.CreateUserControl<global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx>("SingleRecipientValidator5");
            return this.SingleRecipientValidator5;
        }
        
        private global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx __BuildControlSingleRecipientValidator6() {
            this.SingleRecipientValidator6 = this.CreateUserControl<global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx>("SingleRecipientValidator6");
            return this.SingleRecipientValidator6;
        }
        
        private global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx __BuildControlSingleRecipientValidator7() {
            this.SingleRecipientValidator7 = this.CreateUserControl<global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx>("SingleRecipientValidator7");
            return this.SingleRecipientValidator7;
        }
        
        private global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx __BuildControlSingleRecipientValidator8() {
            this.SingleRecipientValidator8 = this.CreateUserControl<global::settings_recipientsvalidationpopup_ucsinglerecipient_ascx>("SingleRecipientValidator8");
            return this.SingleRecipientValidator8;
        }
        
        private void __BuildControlContent3(global::System.Web.UI.Control container) {
            const string validatorSeparator = "\r\n                                ";
            AddText(container, "\r\n\r\n     ");
            AddParsed(container, this.__BuildControlLiteralJsStartupData());
            AddText(container, "\r\n    \r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        function setSendCode(elem) {\r\n            elem.setProperty('style', 'display:none');\r\n            elem.setProperty('value', '');\r\n            var span = elem.getNext();\r\n            span.setProperty('style', 'display:inline');\r\n        }\r\n    </script>  \r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        window.addEvent('domready', function () {\r\n            $('ToolbarArea_ilbClose').addEvent('click', function (e2) {\r\n                window.parent.networkExt.genericPopup.closePopup();\r\n\r\n                if (window.parent.afterPopupClosedCallback)\r\n                    window.parent.afterPopupClosedCallback();\r\n            });\r\n        });\r\n    </script>\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n       //<![CDATA[       \r\n            window.addEvent('domready', function () {\r\n                networkExt.gridExtEditDevice.initialize();\r\n            });\r\n\r\n            var networkExt = networkExt || {};\r\n\r\n            networkExt.gridExtEditDevice = (function () {  // networkExt.gridExtEditDevice BEGIN\r\n\r\n                // Private Fields\r\n                var _panelWaitMessage = null;\r\n                var _linkButtonClose = null;\r\n\r\n                // initial state\r\n                var STATE_INITIAL = \"initial\";\r\n\r\n                // when operation in progress\r\n                var STATE_OPERATION_IN_PROGRESS = \"operation_in_progress\";\r\n\r\n                var _state = STATE_INITIAL; // initial state\r\n\r\n                return {\r\n                    initialize: initialize\r\n                };\r\n\r\n                function initialize() {\r\n                    _panelWaitMessage = document.getElement('td.dosome table#PanelWaitMessage');\r\n                    _linkButtonClose = document.getElement('td.dosome a.watPopupClose');\r\n\r\n                    wireToolbarEvent();\r\n\r\n                    setStateByUserInput();\r\n                    setVisibilityByState();\r\n                }\r\n\r\n                // EVENT WIRING\r\n\r\n                function wireToolbarEvent()\r\n                {\r\n\r\n                }\r\n\r\n                // FUNCTION THAT RESPONDS TO WIRED EVENTS\r\n\r\n\r\n                // UI STATE MACHINE CONTROLLER\r\n\r\n                function setStateByUserInput() {\r\n                    _state = STATE_INITIAL;\r\n                }\r\n\r\n                function setVisibilityByState()\r\n                {\r\n                    switch (_state)\r\n                    {\r\n                        case STATE_INITIAL:\r\n\r\n                            _panelWaitMessage.setStyle('display', 'none');\r\n                            _linkButtonClose.setStyle('display', '');\r\n                            break;\r\n                        case STATE_OPERATION_IN_PROGRESS:\r\n\r\n                            _panelWaitMessage.setStyle('display', '');\r\n                            _linkButtonClose.setStyle('display', 'none');\r\n                    }\r\n                }\r\n\r\n\r\n            })(); // networkExt.gridExt END\r\n\r\n       //]]>\r\n    </script>\r\n\r\n    ");
            AddParsed(container, this.__BuildControljavaScriptPlaceHolder());
            AddText(container, "\r\n    ");
            AddParsed(container, this.__BuildControljsPlaceHolder());
            AddText(container, "\r\n     <div class=\"inputArea\">\r\n        <div id=\"box\">\r\n            <table class=\"wkaDataEntry\" style=\"padding-right: 20px;padding-bottom: 10px;padding-top: 10px;\">\r\n                <tr>\r\n                    <td class=\"wdeRecordDetail\">\r\n                        <blockquote class=\"detail\">\r\n                            <h5>\r\n                                ");
            AddParsed(container, this.__BuildControlliteralBoxRecipientsValidation());
            AddText(container, "\r\n                            </h5>\r\n\r\n                            ");
            AddParsed(container, this.__BuildControlGeneralMessage1());
            AddText(container, "\r\n\r\n                            <table>\r\n\r\n                                ");
            AddParsed(container, this.__BuildControlSingleRecipientValidator1());
            AddText(container, validatorSeparator);
            AddParsed(container, this.__BuildControlSingleRecipientValidator2());
            AddText(container, validatorSeparator);
            AddParsed(container, this.__BuildControlSingleRecipientValidator3());
            AddText(container, validatorSeparator);
            AddParsed(container, this.__BuildControlSingleRecipientValidator4());
            AddText(container, validatorSeparator);
            AddParsed(container, this.__BuildControlSingleRecipientValidator5());
            AddText(container, validatorSeparator);
            AddParsed(container, this.__BuildControlSingleRecipientValidator6());
            AddText(container, validatorSeparator);
            AddParsed(container, this.__BuildControlSingleRecipientValidator7());
            AddText(container, validatorSeparator);
            AddParsed(container, this.__BuildControlSingleRecipientValidator8());
            AddText(container, "\r\n\r\n                            </table>\r\n                        </blockquote>\r\n                    </td>\r\n                </tr>\r\n             </table>\r\n        </div>\r\n    </div>\r\n\r\n");
        }
        
        private global::uc_pagetitle_ascx __BuildControlPageTitle1() {
            this.PageTitle1 = this.CreateUserControl<global::uc_pagetitle_ascx>("PageTitle1");
            return this.PageTitle1;
        }
        
        private void __BuildControlContent5(global::System.Web.UI.Control container) {
            AddText(container, "\r\n    ");
            AddParsed(container, this.__BuildControlPageTitle1());
            AddText(container, "\r\n");
        }
        
        private void __BuildControlTree(settings_recipientsvalidationpopup_aspx page) {
            page.MasterPageFile = "~/WorkingArea.master";
            this.InitializeCulture();
            this.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("ContentArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            this.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
            AddText(page, "\r\n\r\n");
            AddText(page, "\r\n\r\n");
            AddText(page, "\r\n");
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(fileDependencies);
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return 413415239;
        }
        
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
