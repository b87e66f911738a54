/*
 * Holds a single settable boolean, ServerReady, and nothing else.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class ComputerControllerRebootPollDto
    {
        public bool ServerReady { get; set; }   
    }
}
