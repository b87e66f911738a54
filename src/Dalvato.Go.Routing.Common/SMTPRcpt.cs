/*
 * Sends one RCPT command per step for the recipient at the held index, with a new instance per
 * recipient, then goes on to DATA.
 */
namespace Dalvato.Go.Routing.Common
{
	public class SMTPRcpt : SMTPStepProcessor
	{
		int _index;
		
		public SMTPRcpt(Message msg, SMTPConfiguration conf, SMTPSession session, int index)
			:base(msg, conf, session)
		{
			_index = index;
		}

        public override RoutingReport FailureReason
		{
			get { return RoutingReport.RcptToError; }
		}
		
		protected override string SpecializedGetSentBytes()
		{
			return string.Format(RCPT, Session.Recipients[_index]);
		}
		
		protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
		{
			// With two recipients, indexes 0 and 1 are sent, and the second reply makes the index
			// 2, equal to Count, so SMTPDataBegin follows.
			_index++;
			if (_index < Session.Recipients.Count)
				return new SMTPRcpt(Message, Configuration, Session, _index);
			return new SMTPDataBegin(Message, Configuration, Session);
		}
	}
}
