/*
 * Three loading kinds with fixed integer values: Other 0, Driver 1, Algorithm 2.
 */
namespace Dalvato.Go.Presentation.Web.Computer
{
    public enum LoadingType
    {
        Other = 0,
        Driver = 1,
        Algorithm = 2
    }
}
