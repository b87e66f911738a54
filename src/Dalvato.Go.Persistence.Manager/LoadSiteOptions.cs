/*
 * Detail levels that LoadSites can request, from the site header alone to resources.
 */
namespace Dalvato.Go.Persistence.Manager
{
    public enum LoadSiteOptions
    {
        HeaderOnly,
        Interfaces,
        Devices,
        Resources
    }
}
