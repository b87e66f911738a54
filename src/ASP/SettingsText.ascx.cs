/*
 * Defines the runtime class for the ~/UC/SettingsText.ascx user control, derived from
 * SettingsText. It renders one table row with an icon cell, a title header cell and an input cell.
 * The input cell contains a TextBox, an italic range hint and a validation Literal. During
 * FrameworkInitialize each child is created and assigned to an inherited field, through which the
 * base class sets the title, the range text and validation messages and reads the entered value.
 * Because the output starts with a tr, the host must nest the control in a table.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Security;

using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared;

namespace ASP
{
    public class uc_settingstext_ascx : Dalvato.Go.Presentation.Web.UC.SettingsText 
    {
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode]
        public uc_settingstext_ascx()
        {
            // Sets the control's virtual path so that relative URLs resolve against the UC folder.
            base.AppRelativeVirtualPath = "~/UC/SettingsText.ascx";
            if (!global::ASP.uc_settingstext_ascx.__initialized)
            {
                global::ASP.uc_settingstext_ascx.__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the application instance to global_asax, which throws if the running
                // application class differs.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Image __BuildControliconRestart() {
            System.Web.UI.WebControls.Image @__ctrl;
            // Uses the registered activator to create the Image when available, and falls back to
            // direct construction.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Image)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Image))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Image();
            }
            this.iconRestart = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "iconRestart";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllitTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // The title Literal renders unencoded inside the row's th cell.
            this.litTitle = @__ctrl;
            @__ctrl.ID = "litTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.TextBox __BuildControltextBox() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                // The TextBox is resolved through the activator when one is registered.
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.textBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "textBox";
            // Predictable mode builds the client id from the naming containers' ids joined by
            // underscores. For example, if this control's ClientID is settings_speed, the input
            // renders with id settings_speed_textBox. Client script can then find it without
            // server-side lookups, but renaming any container changes the id.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Predictable;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllitRange() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // The range Literal is wrapped by the builder in an 80%-size italic span with 10px
            // left padding, placed just after the input.
            this.litRange = @__ctrl;
            @__ctrl.ID = "litRange";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllitValidation() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // The validation Literal comes after the range hint in the same cell.
            this.litValidation = @__ctrl;
            @__ctrl.ID = "litValidation";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(uc_settingstext_ascx __ctrl) { 

// Keeps view state on, so values the base class assigns in code, such as the title and range text,
// persist across postbacks.
__ctrl.EnableViewState = true;

System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

// The order of these additions is the order of the HTML. The icon goes in the 16px cell, the title
// in the th, and then the input, the span with the range, and the validation text share the last
// cell. Moving a call misplaces a control or breaks the span and cell nesting.
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<tr>\r\n    <td style=\"width: 16px\">\r\n        "));
System.Web.UI.WebControls.Image __ctrl1;
__ctrl1 = this.__BuildControliconRestart();
__parser.AddParsedSubObject(__ctrl1);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n    <th>\r\n        "));
System.Web.UI.WebControls.Literal __ctrl2;
__ctrl2 = this.__BuildControllitTitle();
__parser.AddParsedSubObject(__ctrl2);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </th>\r\n    <td>\r\n        "));
System.Web.UI.WebControls.TextBox __ctrl3;
__ctrl3 = this.__BuildControltextBox();
__parser.AddParsedSubObject(__ctrl3);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<span style=\"font-size: 80%; font-style: italic; padding-left: 10px\">"));
System.Web.UI.WebControls.Literal __ctrl4;
__ctrl4 = this.__BuildControllitRange();
__parser.AddParsedSubObject(__ctrl4);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span>"));
System.Web.UI.WebControls.Literal __ctrl5;
__ctrl5 = this.__BuildControllitValidation();
__parser.AddParsedSubObject(__ctrl5);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </td>\r\n</tr>"));
}

[System.Diagnostics.DebuggerNonUserCode]
protected override void FrameworkInitialize()  {
    // Runs base initialization and then builds the row, so the inherited fields are filled before
    // Init.
    base.FrameworkInitialize();
    this.__BuildControlTree(this);
}

    }

}
