/*
 * Sends the DATA start command. On the reply it splits the message into chunks through
 * MailMessageProcessor and starts the chunk steps at index 0.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Routing.Common
{
	class SMTPDataBegin : SMTPStepProcessor
	{
		public SMTPDataBegin(Message msg, SMTPConfiguration conf, SMTPSession session)
			:base(msg, conf, session)
		{}

        public override RoutingReport FailureReason
		{
			get { return RoutingReport.DataError; }
		}
		
		protected override string SpecializedGetSentBytes()
		{
			return DATA_START;
		}
		
		protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
		{
			List<string> dataLines = MailMessageProcessor.GetMessageChunks(Message, Configuration, Session);
			return new SMTPData(Message, Configuration, Session, dataLines, 0);
		}
	}
}
