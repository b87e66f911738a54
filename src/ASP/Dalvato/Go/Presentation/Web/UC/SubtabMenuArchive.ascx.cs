/*
 * SubtabMenuArchive user control on UCDisplayControl, with an IsEditable flag held in view state;
 * its designer partial declares tabs sbtTab0 to sbtTab2, the sbtLock literal and the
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
    public partial class SubtabMenuArchive : UCDisplayControl
    {
        #region ITALIAN FRENCH

        #region Properties
        public bool IsEditable
        {
            get
            {
                if (this.ViewState["IsEditable"] == null)
                    return false;
                else
                    return (bool)this.ViewState["IsEditable"];

            }
            // Written under the same key the getter reads, so the value round-trips across
            // postbacks of the page.
            set { this.ViewState["IsEditable"] = value; }
        }


        #endregion
    }
    #endregion
}
