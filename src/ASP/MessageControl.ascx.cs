/*
 * Defines the runtime class for the ~/UC/MessageControl.ascx user control, derived from
 * UC_MessageControl. FrameworkInitialize adds one Panel as the only child. That Panel wraps a
 * fixed HTML message box into which five Literals are placed: a title, a subtitle and three detail
 * lines. Each Literal is stored in an inherited field, so the base class can fill or hide parts of
 * the message. The fields are set only after the tree has been built.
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
    public class uc_messagecontrol_ascx : Dalvato.Go.Presentation.Web.UC.UC_MessageControl 
    {
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode]
        public uc_messagecontrol_ascx()
        {
            // Stores the control's location so that relative URLs are resolved against the UC
            // folder.
            base.AppRelativeVirtualPath = "~/UC/MessageControl.ascx";
            if (!global::ASP.uc_messagecontrol_ascx.__initialized)
            {
                global::ASP.uc_messagecontrol_ascx.__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Returns the request's profile typed as DefaultProfile. The cast throws if a
                // different profile class is configured.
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
        private System.Web.UI.WebControls.Literal __BuildControllblTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            // When an activator is registered, the Literal comes from it; otherwise it is created
            // directly. A null result would make the ID assignment throw.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // Exposes the title Literal to the base class through the inherited field before it is
            // placed in the tree.
            this.lblTitle = @__ctrl;
            @__ctrl.ID = "lblTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllblSubtitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // The subtitle Literal is placed inside the h4 element by the Panel builder.
            this.lblSubtitle = @__ctrl;
            @__ctrl.ID = "lblSubtitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllblDet1() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // The first detail Literal renders inside a paragraph, so its whitespace and line
            // breaks are collapsed by the browser.
            this.lblDet1 = @__ctrl;
            @__ctrl.ID = "lblDet1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllblDet2() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // The second detail Literal renders inside a pre element, so its line breaks and
            // spacing are shown as given.
            this.lblDet2 = @__ctrl;
            @__ctrl.ID = "lblDet2";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllblDet3() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // The third detail Literal also sits in a pre element, in the last position of the
            // box.
            this.lblDet3 = @__ctrl;
            @__ctrl.ID = "lblDet3";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Panel __BuildControlboxCustomMessage() {
            System.Web.UI.WebControls.Panel @__ctrl;
            // The Panel is resolved through the activator when one exists, just like the Literals.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Panel)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.boxCustomMessage = @__ctrl;
            // The page's stylesheet skin is applied before ID and CssClass are set, so the values
            // assigned below override any that the skin supplies.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "boxCustomMessage";
            // The Panel renders as a div carrying this CSS class around the whole message box.
            @__ctrl.CssClass = "customCourtesy";

System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

// Static markup and Literals are added in strict alternation. The order of these calls is the
// order of the output, so moving one call places its text outside its intended h3, h4, p or pre
// element. With the default Mode, a Literal writes its Text unencoded, so markup in a message is
// rendered as HTML.
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxMessage\">\r\n        <h3>\r\n            "));
System.Web.UI.WebControls.Literal __ctrl2;
__ctrl2 = this.__BuildControllblTitle();
__parser.AddParsedSubObject(__ctrl2);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h3>\r\n        <h4>\r\n            "));
System.Web.UI.WebControls.Literal __ctrl3;
__ctrl3 = this.__BuildControllblSubtitle();
__parser.AddParsedSubObject(__ctrl3);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h4>\r\n        <p>\r\n            "));
System.Web.UI.WebControls.Literal __ctrl4;
__ctrl4 = this.__BuildControllblDet1();
__parser.AddParsedSubObject(__ctrl4);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n        <pre>"));
System.Web.UI.WebControls.Literal __ctrl5;
__ctrl5 = this.__BuildControllblDet2();
__parser.AddParsedSubObject(__ctrl5);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</pre>\r\n        <pre>"));
System.Web.UI.WebControls.Literal __ctrl6;
__ctrl6 = this.__BuildControllblDet3();
__parser.AddParsedSubObject(__ctrl6);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</pre>\r\n    </div>\r\n"));
return @__ctrl;
}

[System.Diagnostics.DebuggerNonUserCode]
private void __BuildControlTree(uc_messagecontrol_ascx __ctrl)  { 

System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

System.Web.UI.WebControls.Panel __ctrl7;
__ctrl7 = this.__BuildControlboxCustomMessage();
// The Panel is the only direct child of the control, so hiding it hides the whole message.
__parser.AddParsedSubObject(__ctrl7);
}

[System.Diagnostics.DebuggerNonUserCode]
protected override void FrameworkInitialize()  {
    // Base initialization precedes the tree build, so all five inherited fields are set before
    // Init runs.
    base.FrameworkInitialize();
    this.__BuildControlTree(this);
}

    }

}
