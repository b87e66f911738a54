/*
 * Exposes one read-write NetworkGridSiteDto property named Site.
 */
namespace Dalvato.Go.Backend.Shared.Dto.NetworkGrid
{
    public interface INetworkGridSiteDto
    {
        NetworkGridSiteDto Site { get; set; }
    }
}
