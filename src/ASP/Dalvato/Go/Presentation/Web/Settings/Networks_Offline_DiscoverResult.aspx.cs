using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



using Dalvato.Galtatro.Be.Network.Contract;
using Dalvato.Galtatro.Be.Contracts.BLL.Entities;
using Dalvato.Galtatro.Be.Contracts.Proxyserver.Remoting.Facade.Facade.Network;
using Dalvato.Galtatro.Be.Contracts.Services;
using Dalvato.Galtatro.Be.Network.Contract.Str;
using Dalvato.Go.Presentation.Web.Bases;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_DiscoverResult : BaseNetworkSettingsPage
    {
       

    }
}
