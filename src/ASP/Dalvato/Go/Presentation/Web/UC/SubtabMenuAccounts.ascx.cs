/*
 * Subtab menu user control built on UCDisplayControl that adds one IsEditable flag kept in view
 * state; its designer partial declares the three SubtabItem tabs, the sbtLock literal and the
 * WkaSubtabsArea panel.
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
    public partial class SubtabMenuAccounts : UCDisplayControl
    {
        #region ITALIAN FRENCH

        #region Properties
        public bool IsEditable
        {
            get
            {
                // A key that was never set reads as false, so the unboxing cast below never meets
                // null.
                if (this.ViewState["IsEditable"] == null)
                    return false;
                else
                    return (bool)this.ViewState["IsEditable"];

            }
            set { this.ViewState["IsEditable"] = value; }
        }


        #endregion
    }
#endregion
}
