/*
 * Submits a validation code for one recipient; ValidationCode is a field, not a property.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class RecipientsValidationVerifyDto
    {
        public string Recipient { get; set; }
        public int ValidationType { get; set; }
        public string ValidationCode;
    }
}
