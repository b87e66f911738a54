/*
 * Defines the runtime class for the ~/UC/GenericLiteral.ascx user control, derived from
 * GenericLiteral. FrameworkInitialize builds a tree with one Literal as the only child and assigns
 * it to the inherited litOutput field. The base class fills that Literal, so nothing else is
 * rendered by this control.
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
    public class uc_genericliteral_ascx : Dalvato.Go.Presentation.Web.UC.GenericLiteral 
    {
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode]
        public uc_genericliteral_ascx()
        {
            // Sets the control's virtual location so that "~/" and relative URLs it resolves are
            // interpreted relative to the UC folder.
            base.AppRelativeVirtualPath = "~/UC/GenericLiteral.ascx";
            if (!global::ASP.uc_genericliteral_ascx.__initialized)
            {
                global::ASP.uc_genericliteral_ascx.__initialized = true;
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
                // Casts the running application object to the global_asax type. If the application
                // class is of another type, an InvalidCastException follows.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllitOutput() {
            System.Web.UI.WebControls.Literal @__ctrl;
            // If an object activator is registered, the Literal is obtained from it; otherwise it
            // is constructed with new. A null result from the activator makes the ID assignment
            // below throw.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            // The Literal is published to the inherited field before it is added to the tree, so
            // base-class code can set its Text.
            this.litOutput = @__ctrl;
            @__ctrl.ID = "litOutput";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(uc_genericliteral_ascx __ctrl)  { 

System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

System.Web.UI.WebControls.Literal __ctrl1;
__ctrl1 = this.__BuildControllitOutput();
__parser.AddParsedSubObject(__ctrl1);
}

[System.Diagnostics.DebuggerNonUserCode]
protected override void FrameworkInitialize()  {
    // The base is initialized before the tree is built, so the child is in place for every later
    // lifecycle stage.
    base.FrameworkInitialize();
    this.__BuildControlTree(this);
}

    }

}
