namespace Dalvato.Go.Frontend.Web.UC
{
    /// <summary>
    /// The Web API call statistics panel (~/UC/WebApiStats.ascx) that the working area master declares. 045's
    /// control tree shows a panel with a repeater of calls; the calls' statistics (WebApiCallStats) stand
    /// nowhere, ApiClient collects its statistics only into the trace, and the product's controls hold no
    /// repeater, so the master's markup does not place the panel.
    /// </summary>
    public class WebApiStats : System.Web.UI.UserControl
    {
    }
}
