namespace Dalvato.Go.Routing.Common
{
    /// <summary>STARTTLS, then EHLO again (SMTPEhlo asks for it only where the platform allows).</summary>
    public class SMTPStartTLS : SMTPStepProcessor
    {
        public SMTPStartTLS(Message msg, SMTPConfiguration conf, SMTPSession session)
            : base(msg, conf, session)
        { }

        public override RoutingReport FailureReason
        {
            get { return RoutingReport.StartTLSError; }
        }

        protected override string SpecializedGetSentBytes()
        {
            return STARTTLS;
        }

        protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
        {
            return new SMTPEhlo(Message, Configuration, Session);
        }
    }
}
