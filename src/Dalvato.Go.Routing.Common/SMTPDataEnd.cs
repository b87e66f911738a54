/*
 * Sends the data closing text after the last body chunk, then moves on to QUIT on the server's
 * reply.
 */
namespace Dalvato.Go.Routing.Common
{
	class SMTPDataEnd : SMTPStepProcessor
	{
		public SMTPDataEnd(Message msg, SMTPConfiguration conf, SMTPSession session)
			:base(msg, conf, session)
		{}
		
		public override RoutingReport FailureReason
		{
			get { return RoutingReport.DataError; }
		}

		protected override string SpecializedGetSentBytes()
		{
			return DATA_CLOSING;
		}
		
		protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
		{
			return new SMTPQuit(Message, Configuration, Session);
		}
	}
}
