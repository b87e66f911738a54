/*
 * Builds the control tree for one recipient row of the validation popup. FrameworkInitialize calls
 * __BuildControlTree, which adds a single Panel. The panel builder calls each control builder in
 * markup order and places literal HTML between the controls, giving a table row with the recipient
 * label, status label, send-code button, hidden please-wait label, code text box and submit
 * button. Each builder stores its control in an inherited field, so base-class code such as the
 * two click handlers can use those fields once the tree exists.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class settings_recipientsvalidationpopup_ucsinglerecipient_ascx : global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_recipientsvalidationpopup_ucsinglerecipient_ascx() {
            this.AppRelativeVirtualPath = "~/Settings/RecipientsValidationPopup_UcSingleRecipient.ascx";
            // The flag guards one-time static setup, and on first construction it is only set to
            // true.
            if ((global::ASP.settings_recipientsvalidationpopup_ucsinglerecipient_ascx.@__initialized == false)) {
                global::ASP.settings_recipientsvalidationpopup_ucsinglerecipient_ascx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelRecipientToValidate() {
            System.Web.UI.WebControls.Label @__ctrl;
            // When a WebObjectActivator is registered, the control comes from it so that injected
            // construction can apply. Otherwise the label is created directly.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // The field is assigned before any styling, so the inherited member refers to the same
            // instance that goes into the tree.
            this.@labelRecipientToValidate = @__ctrl;
            // The skin is applied before ID and other properties are set, so values assigned
            // afterwards win over skin values.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelRecipientToValidate";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelRecipientValidationStatus() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // Same pattern as the recipient label. This field is what base-class code uses to show
            // the validation status.
            this.@labelRecipientValidationStatus = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelRecipientValidationStatus";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbuttonGenerateAndSendNewValidationCode() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.@buttonGenerateAndSendNewValidationCode = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "buttonGenerateAndSendNewValidationCode";
            // The client script setSendCode(this) runs in the browser before the postback that
            // raises the server Click event.
            @__ctrl.OnClientClick = "setSendCode(this)";
            @__ctrl.CssClass = "sendValidationButton";
            // Removing the handler before adding it keeps exactly one subscription, even if this
            // builder runs twice on the same control.
            @__ctrl.Click -= new System.EventHandler(this.@buttonGenerateAndSendNewValidationCode_Click);
            @__ctrl.Click += new System.EventHandler(this.@buttonGenerateAndSendNewValidationCode_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelPleaseWait() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.@labelPleaseWait = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelPleaseWait";
            // The label is rendered with display:none, so it is not visible when the page first
            // loads.
            @__ctrl.Attributes["style"] = @"display:none";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControltextBoxValidationCode() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.@textBoxValidationCode = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "textBoxValidationCode";
            // The CSS class is the only attribute set on the text box besides its ID, so its look
            // comes from the stylesheet.
            @__ctrl.CssClass = "inputValidationCode";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbuttonSubmitValidationCode() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.@buttonSubmitValidationCode = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "buttonSubmitValidationCode";
            // The same remove-then-add step as the send button ensures
            // buttonSubmitValidationCode_Click fires once per click.
            @__ctrl.Click -= new System.EventHandler(this.@buttonSubmitValidationCode_Click);
            @__ctrl.Click += new System.EventHandler(this.@buttonSubmitValidationCode_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel @__BuildControlPanelVisibility() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.@PanelVisibility = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "PanelVisibility";
            // This literal opens a table row and its first cell, and later literals close each
            // cell and the row. The Controls.Add calls must therefore stay in this order, or the
            // rendered HTML tags would no longer nest.
            @__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n      <tr>\r\n        <td style=\"vertical-align:middle\">\r\n            "));

            System.Web.UI.WebControls.Label @__ctrl1 = this.__BuildControllabelRecipientToValidate();

            @__ctrl.Controls.Add(@__ctrl1);

            @__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n        </td>    \r\n        <td style=\"vertical-align:middle\">\r\n            "));

            System.Web.UI.WebControls.Label @__ctrl2 = this.__BuildControllabelRecipientValidationStatus();

            @__ctrl.Controls.Add(@__ctrl2);

            @__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n        </td>                 \r\n        <td style=\"vertical-align:middle\">\r\n            "));

            System.Web.UI.WebControls.Button @__ctrl3 = this.__BuildControlbuttonGenerateAndSendNewValidationCode();

            @__ctrl.Controls.Add(@__ctrl3);

            @__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n            "));

            System.Web.UI.WebControls.Label @__ctrl4 = this.__BuildControllabelPleaseWait();

            @__ctrl.Controls.Add(@__ctrl4);

            // This cell has no right padding, and the next cell has no left padding, so the code
            // text box and submit button sit flush together.
            @__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n        </td>        \r\n        <td style=\"padding-right:0px\">\r\n            "));

            System.Web.UI.WebControls.TextBox @__ctrl5 = this.__BuildControltextBoxValidationCode();

            @__ctrl.Controls.Add(@__ctrl5);

            @__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td style=\"padding-left:0px\">\r\n            "));

            System.Web.UI.WebControls.Button @__ctrl6 = this.__BuildControlbuttonSubmitValidationCode();

            @__ctrl.Controls.Add(@__ctrl6);

            // This literal closes the last cell and the row, which completes the markup opened at
            // the start of the panel.
            @__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n        </td>  \r\n    </tr>\r\n"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.settings_recipientsvalidationpopup_ucsinglerecipient_ascx @__ctrl) {

            // The panel is the only server control at the top level, so hiding it hides the whole
            // row.
            System.Web.UI.WebControls.Panel @__ctrl1 = this.__BuildControlPanelVisibility();

            @__ctrl.Controls.Add(@__ctrl1);

            // Trailing whitespace from the markup after the panel is kept as a literal.
            @__ctrl.Controls.Add(new System.Web.UI.LiteralControl("\r\n        "));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The base initialization runs first, and the tree is built before any lifecycle event
            // can reach the controls.
            this.@__BuildControlTree(this);
        }
    }
}
