/*
 * Exposes one read-write NetworkFilterCommandsDto property for implementing types.
 */
namespace Dalvato.Go.Backend.Shared.Dto.NetworkGrid
{
    public interface INetworkFilterCommandsDto
    {
        NetworkFilterCommandsDto NetworkFilterCommands { get; set; }
    }
}
