/*
 * User control on UCDisplayControl whose only added state is an IsEditable flag kept in view state
 * across postbacks; its designer partial declares five SubtabItem tabs, sbtTab0 to sbtTab4, the
 * sbtLock literal and the WkaSubtabsArea panel.
 */
using Dalvato.Go.Backend.Shared.SystemLog;
using Dalvato.Go.Backend.Shared.Exceptions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.DataProvider;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Backend.Shared.Utilities;
using Dalvato.Go.Presentation.Web.businessModule.Localization;
using Dalvato.Go.Presentation.Web.UC;



namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Generic subtab settings for pages
    /// </summary>
    public partial class SubtabMenuGenericSettings : UCDisplayControl
    {
        #region ITALIAN FRENCH

        #region Properties
        public bool IsEditable
        {
            get
            {
                // A page that never sets the flag gets false rather than a failed unboxing of
                // null.
                if (this.ViewState["IsEditable"] == null)
                    return false;
                else
                    return (bool)this.ViewState["IsEditable"];

            }
            // The key must match the one the getter reads.
            set { this.ViewState["IsEditable"] = value; }
        }

        
        #endregion
    }
#endregion
}
