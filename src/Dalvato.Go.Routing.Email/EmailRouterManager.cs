using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Routing.Common;

namespace Dalvato.Go.Routing.Email
{
    /// <summary>
    /// Sends one message: through the system's mail client (SystemMailWrapper) when the generic
    /// settings ask for it, otherwise step by step over a socket with the SMTP steps, from the
    /// connection (SMTPConnect) to QUIT. The first negative or missing reply ends the session with
    /// that step's report.
    /// </summary>
    public class EmailRouterManager : SocketRouterManager<SMTPConfiguration>
    {
        private const int ReceiveBufferSize = 4096;

        public EmailRouterManager(EmailRouter router) : base(router)
        { }

        public override string Name => "Email";

        public override RoutingReport CommunicationLoop(Message message)
        {
            SMTPConfiguration configuration = Router.Configuration;

            if (GenericSettings.UseSystemMailWrapper)
            {
                var wrapper = new SystemMailWrapper(message, Router);
                bool sent = GenericSettings.UseMailKit ? wrapper.SendMailWithMailKit() : wrapper.SendMail();
                return sent ? RoutingReport.Success : RoutingReport.MessageFailure;
            }

            var session = new SMTPSession(message);
            var buffer = new byte[ReceiveBufferSize];
            SMTPStepProcessor step = new SMTPConnect(message, configuration, session);
            int? received = Connect(buffer, configuration.ServerName, configuration.ServerPort, configuration.ServerTimeout);

            while (true)
            {
                if (received == null || (received == 0 && !step.SkipReply))
                    return step.FailureReason;

                SMTPStepProcessor next = step.ProcessReceivedBytes(StringHelper.FillStringFromASCII(buffer, received.Value));
                if (next == null)
                    return step.FailureReason;
                if (next is SMTPSuccess)
                    return RoutingReport.Success;

                step = next;
                received = SendAndReceive(step.GetSentBytes(), step.SkipReply ? null : buffer, configuration.ServerTimeout);
            }
        }

        public override void SpecializedThreadClosureActions(RoutingReport report)
        {
            Router.Tracer.Enqueue(string.Format("Failure code: {0}", report));
            CloseSocket();
        }
    }
}
