/*
 * Sends QUIT, reached either after the end of data or straight after EHLO in scan mode, then moves
 * to the success state on the reply.
 */
namespace Dalvato.Go.Routing.Common
{
	public class SMTPQuit : SMTPStepProcessor
	{
		public SMTPQuit(Message msg, SMTPConfiguration conf, SMTPSession session)
			:base(msg, conf, session)
		{}

        public override RoutingReport FailureReason
		{
			get { return RoutingReport.QuitError; }
        }
		
		protected override string SpecializedGetSentBytes()
		{
			return QUIT;
		}
		
		protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
		{
			return new SMTPSuccess(Message, Configuration, Session);
		}
	}
}
