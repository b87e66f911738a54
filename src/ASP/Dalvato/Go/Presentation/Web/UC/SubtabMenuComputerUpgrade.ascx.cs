/*
 * SubtabMenuComputerUpgrade user control on UCDisplayControl that keeps an IsEditable flag in view
 * state; its designer partial declares four SubtabItem tabs, sbtTab0 to sbtTab3, plus the sbtLock
 * literal and the WkaSubtabsArea panel.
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
    public partial class SubtabMenuComputerUpgrade : UCDisplayControl
    {
        #region ITALIAN FRENCH

        #region Properties
        public bool IsEditable
        {
            get
            {
                // Missing key means false; any value stored here must be a bool, or the cast below
                // throws.
                if (this.ViewState["IsEditable"] == null)
                    return false;
                else
                    return (bool)this.ViewState["IsEditable"];

            }
            set { this.ViewState["IsEditable"] = value; }
        }

        #endregion
        #endregion
    }


}
