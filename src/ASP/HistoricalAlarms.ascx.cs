/*
 * Defines the runtime class for the ~/UC/HistoricalAlarms.ascx user control, derived from
 * HistoricalAlarms. Its markup declares no children, so the tree built during FrameworkInitialize
 * is empty. Anything this control renders comes from the base class.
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
    public class uc_historicalalarms_ascx : Dalvato.Go.Presentation.Web.UC.HistoricalAlarms 
    {
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode]
        public uc_historicalalarms_ascx()
        {
            // Registers the control's app-relative location, which is used when resolving relative
            // paths from within it.
            base.AppRelativeVirtualPath = "~/UC/HistoricalAlarms.ascx";
            if (!global::ASP.uc_historicalalarms_ascx.__initialized)
            {
                global::ASP.uc_historicalalarms_ascx.__initialized = true;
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
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Adds nothing. Any child controls or output must be supplied by the base class at run
        /// time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(uc_historicalalarms_ascx __ctrl)  { 
}

[System.Diagnostics.DebuggerNonUserCode]
protected override void FrameworkInitialize()  {
    // Runs base initialization and then the empty tree build. This keeps the same order that the
    // other controls in the UC folder use.
    base.FrameworkInitialize();
    this.__BuildControlTree(this);
}

    }

}
