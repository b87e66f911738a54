using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Frontend.Shared.Tags;

namespace Dalvato.Go.Presentation.Web.Data
{
    public partial class HistoricalInvocation : Common.BasePage
    {
    }
}
