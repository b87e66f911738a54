/*
 * Declares a user control whose only members are protected fields: a panel, three SubtabItem
 * controls and a literal, with no methods or logic.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace Dalvato.Go.Presentation.Web.UC
{ 
    public class SubtabMenuScheduler : System.Web.UI.UserControl
    {
        protected Panel WkaSubtabsArea;

        protected SubtabItem sbtTab0;

        protected SubtabItem sbtTab1;

        protected SubtabItem sbtTab2;

        protected Literal sbtLock;
    }
}
