using Dalvato.GO.Core;
using Dalvato.UC.Web;
using Dalvato.UC.Web.Utility;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalvato.GO.Core.Data;
using Dalvato.GO.Log;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Frontend.Web.App_Code;
using Dalvato.Go.Frontend.Web.Schedular;

public partial class global_asax : System.Web.HttpApplication
{
#pragma warning restore 1591
}
