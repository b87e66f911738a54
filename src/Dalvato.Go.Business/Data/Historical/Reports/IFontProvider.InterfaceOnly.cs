/*
 * Exposes a read-only ReportFont for use by reports.
 */
namespace Dalvato.Go.Business.Data.Historical.Reports
{
    public interface IFontProvider
    {
        ReportFont Font { get; }
    }
}
