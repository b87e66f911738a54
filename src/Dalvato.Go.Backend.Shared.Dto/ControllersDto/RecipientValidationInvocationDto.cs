/*
 * Asks to validate a recipients string of a given type and says whether several recipients are
 * allowed.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class RecipientValidationInvocationDto
    {
        public string Recipients { get; set; }
        public bool AllowMultiple { get; set; }
        public string RecipientsTypeString { get; set; }
    }
}
