/*
 * Defines the runtime class for the ~/UC/SettingsBoolean.ascx user control, derived from
 * SettingsBoolean. It renders a single table row with three cells: an icon, a title and a checkbox
 * followed by a validation Literal. FrameworkInitialize builds that row and stores the Image, the
 * title Literal, the CheckBox and the validation Literal in inherited fields, where the base class
 * reads and writes them. The output begins with a bare tr, so the hosting page must place the
 * control inside a table.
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
    public class uc_settingsboolean_ascx : Dalvato.Go.Presentation.Web.UC.SettingsBoolean 
    {
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode]
        public uc_settingsboolean_ascx()
        {
            // Sets the app-relative path used to resolve relative URLs, such as an image URL given
            // for the icon, from this control.
            base.AppRelativeVirtualPath = "~/UC/SettingsBoolean.ascx";
            if (!global::ASP.uc_settingsboolean_ascx.__initialized)
            {
                global::ASP.uc_settingsboolean_ascx.__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Casts the request's profile to DefaultProfile. The cast fails with
                // InvalidCastException if another profile class is configured.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Image __BuildControliconRestart() {
            System.Web.UI.WebControls.Image @__ctrl;
            // Gets the Image from the registered activator if there is one, and otherwise creates
            // it directly.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Image)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Image))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Image();
            }
            this.iconRestart = @__ctrl;
            // The skin is applied before ID is set, so that property assignments made afterwards
            // take precedence over the skin.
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
            // The title Literal is written unencoded into the row's th cell.
            this.litTitle = @__ctrl;
            @__ctrl.ID = "litTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.CheckBox __BuildControlcheckBoxValue() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                // The checkbox is resolved the same way as the other controls. Its posted Checked
                // state is then available to the base class through the inherited field.
                @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxValue = @__ctrl;
            // Skin values are applied first, so that properties the base class sets later replace
            // them.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxValue";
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
            // The validation Literal follows the checkbox directly in the same cell, so a message
            // appears next to the box.
            this.litValidation = @__ctrl;
            @__ctrl.ID = "litValidation";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(uc_settingsboolean_ascx __ctrl) { 

// View state stays on for this control, so properties that the base class sets in code, such as
// the title text or the icon's visibility, survive postbacks without being set again.
__ctrl.EnableViewState = true;

System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

// The row's markup and its controls are added in output order. The 16px first cell holds the icon,
// the th holds the title, and the last cell holds the checkbox and the message. Reordering these
// calls breaks the cell nesting.
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<tr>\r\n    <td style=\"width: 16px\">\r\n        "));
System.Web.UI.WebControls.Image __ctrl1;
__ctrl1 = this.__BuildControliconRestart();
__parser.AddParsedSubObject(__ctrl1);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n    <th>\r\n        "));
System.Web.UI.WebControls.Literal __ctrl2;
__ctrl2 = this.__BuildControllitTitle();
__parser.AddParsedSubObject(__ctrl2);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </th>\r\n    <td>\r\n        "));
System.Web.UI.WebControls.CheckBox __ctrl3;
__ctrl3 = this.__BuildControlcheckBoxValue();
__parser.AddParsedSubObject(__ctrl3);
System.Web.UI.WebControls.Literal __ctrl4;
__ctrl4 = this.__BuildControllitValidation();
__parser.AddParsedSubObject(__ctrl4);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </td>\r\n</tr>"));
}

[System.Diagnostics.DebuggerNonUserCode]
protected override void FrameworkInitialize()  {
    base.FrameworkInitialize();
    // The tree is built after base initialization, so every inherited control field is assigned
    // before Init.
    this.__BuildControlTree(this);
}

    }

}
