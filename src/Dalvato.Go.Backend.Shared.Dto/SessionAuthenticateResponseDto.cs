/*
 * Bundles a session core, an integer authentication result and an error-page redirect flag.
 */
namespace Dalvato.Go.Backend.Shared.Dto
{
    public class SessionAuthenticateResponseDto
    {
        public SessionCoreDto SessionCore { get; set; }
        public int AuthenticationResult { get; set; }
        public bool RedirectToErrorPage { get; set; }
    }
}
