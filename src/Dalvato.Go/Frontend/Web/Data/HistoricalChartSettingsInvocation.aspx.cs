/*
 * Declares a class with no members, fields or behavior of its own.
 */
namespace Dalvato.Go.Frontend.Web.Data
{
    public class HistoricalChartSettingsInvocation
    {
    }
}
