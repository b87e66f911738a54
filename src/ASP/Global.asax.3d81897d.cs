using System.EnterpriseServices;
using System.Web;
using Dalvato.Go.Presentation.Web;

#pragma warning disable 1591

namespace ASP
{
    /// <summary>
    ///Global_asax 的导向源
    ///</summary>
    public partial class global_asax : global::Dalvato.Go.Presentation.Web.DalvatoGlobal
    {
   	
    }
   
}
#pragma warning restore 1591
