/*
 * Sends HELO with the client id, either when EHLO is skipped or when EHLO found no usable AUTH
 * method. On any reply it moves straight to MAIL FROM without authenticating.
 */
namespace Dalvato.Go.Routing.Common
{
	public class SMTPHelo : SMTPStepProcessor
	{
		public SMTPHelo(Message msg, SMTPConfiguration conf, SMTPSession session)
			:base(msg, conf, session)
		{}
		
		public override RoutingReport FailureReason
		{
			get { return RoutingReport.EHLOError; }
		}
		
		protected override string SpecializedGetSentBytes()
		{
			return HELO + Configuration.ClientId;
		}
		
		protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
		{
			return new SMTPMail(Message, Configuration, Session);
		}
	}
}
