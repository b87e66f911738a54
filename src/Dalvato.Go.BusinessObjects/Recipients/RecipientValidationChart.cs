/*
 * States of a recipient's validation, and the kinds of message used to validate it.
 */
namespace Dalvato.Go.BusinessObjects.Recipients
{
	public enum ValidationState
	{
		NeverValidated = 0,
		Validated = 1,
		ValidatedThenFailed = 2,
	}

	public enum RecipientValidationType
	{
		EmailWith10MbAttachment = 0,
		EmailWithNoAttachment = 1,
		Sms = 2,
		None
	}
}
