/*
 * Ways to show historical data, as a table or chart; None is zero.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum HistoricalDataDisplayMode
    {
        None = 0,
        Table = 1,
        Chart = 2
    }
}
