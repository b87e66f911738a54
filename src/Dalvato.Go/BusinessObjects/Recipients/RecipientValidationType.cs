/*
 * Recipient validation kinds; EmailWith10MbAttachment is zero, so it is the default.
 */
namespace Dalvato.Go.BusinessObjects.Recipients
{
    public enum RecipientValidationType
    {
        EmailWith10MbAttachment = 0,
        EmailWithNoAttachment = 1,
        Sms = 2
    }
}
