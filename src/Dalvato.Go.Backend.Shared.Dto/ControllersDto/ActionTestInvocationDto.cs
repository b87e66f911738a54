/*
 * Carries a test send of one email or SMS message to one address or phone number.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class ActionTestInvocationDto
    {
        public string Exec { get; set; }
        public string EmailAddressOrPhoneNumber { get; set; }
        public string EmailOrSmsMessage { get; set; }
    }
}
