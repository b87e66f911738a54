/*
 * Sends MAIL FROM filled with the configured sender, then starts the recipient steps at index 0.
 * It is reached from HELO or after every AUTH step has run.
 */
namespace Dalvato.Go.Routing.Common
{
	public class SMTPMail : SMTPStepProcessor
	{
		public SMTPMail(Message msg, SMTPConfiguration conf, SMTPSession session)
			:base(msg, conf, session)
		{}

		public override RoutingReport FailureReason
		{
			get { return RoutingReport.MailFromError; }
		}
		
		protected override string SpecializedGetSentBytes()
		{
			return string.Format(MAIL_FROM, Configuration.Sender);
		}
		
		protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
		{
			return new SMTPRcpt(Message, Configuration, Session, 0);
		}
	}
}
