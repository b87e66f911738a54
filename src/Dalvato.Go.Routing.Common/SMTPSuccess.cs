/*
 * End state reached after QUIT, reporting NoError. The chain has to stop here, since asking this
 * state for bytes or handing it a reply throws an exception.
 */
namespace Dalvato.Go.Routing.Common
{
	public class SMTPSuccess : SMTPStepProcessor
	{
		public SMTPSuccess(Message msg, SMTPConfiguration conf, SMTPSession session)
			:base(msg, conf, session)
		{}
		
		public override RoutingReport FailureReason
		{
			get { return RoutingReport.NoError; }
		}
		
		protected override string SpecializedGetSentBytes()
		{
			throw new System.Exception("The method or operation is not implemented.");
		}
		
		protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}
	}
}
