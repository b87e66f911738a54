/*
 * Opens the SMTP chain without sending anything, so the first reply handled is the server's
 * greeting. After it, plain HELO is chosen when authentication is turned off, otherwise EHLO.
 */
namespace Dalvato.Go.Routing.Common
{
	public class SMTPConnect : SMTPStepProcessor
	{
		public SMTPConnect(Message msg, SMTPConfiguration conf, SMTPSession session)
			:base(msg, conf, session)
        {
        }

        public override RoutingReport FailureReason
        {
			get { return RoutingReport.ConnectError; }
        }
		
		protected override string SpecializedGetSentBytes()
		{
			return null;
		}
		
		protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCode, string[] data)
		{
			if (Configuration.DontAuthenticate)
				return new SMTPHelo(Message, Configuration, Session);
			return new SMTPEhlo(Message, Configuration, Session);
		}
	}
}
