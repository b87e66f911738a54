using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// One step of an SMTP session: the command it sends and, from the server's reply, the step
    /// that follows. A negative reply ends the session with the step's FailureReason.
    /// </summary>
    public abstract class SMTPStepProcessor
    {
        protected const string HELO = "HELO ";
        protected const string EHLO = "EHLO ";
        protected const string MAIL_FROM = "MAIL FROM:<{0}>";
        protected const string RCPT = "RCPT TO:<{0}>";
        protected const string DATA_START = "DATA";
        protected const string DATA_CLOSING = ".";
        protected const string QUIT = "QUIT";
        protected const string AUTH_PLAIN = "AUTH PLAIN";
        protected const string AUTH_LOGIN = "AUTH LOGIN";
        protected const string AUTH_CRAM_MD5 = "AUTH CRAM-MD5";
        protected const string STARTTLS = "STARTTLS";

        /// <summary>Every command line ends so.</summary>
        public const string LINE_END = "\r\n";

        protected SMTPStepProcessor(Message msg, SMTPConfiguration conf, SMTPSession session)
        {
            Message = msg;
            Configuration = conf;
            Session = session;
        }

        public Message Message { get; }
        public SMTPConfiguration Configuration { get; }
        public SMTPSession Session { get; }

        /// <summary>The step sends and waits for no reply (the lines of the message text).</summary>
        public bool SkipReply { get; protected set; }

        public abstract RoutingReport FailureReason { get; }

        protected abstract string SpecializedGetSentBytes();
        protected abstract SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data);

        /// <summary>The command line to send, or null when the step sends nothing (the connection).</summary>
        public byte[] GetSentBytes()
        {
            string text = SpecializedGetSentBytes();
            return text == null ? null : StringHelper.CutStringToASCII(text + LINE_END);
        }

        /// <summary>
        /// The next step from the server's reply (one or more "NNN-text" / "NNN text" lines), or
        /// null when the reply is missing or negative (4xx, 5xx).
        /// </summary>
        public SMTPStepProcessor ProcessReceivedBytes(string reply)
        {
            if (SkipReply)
                return SpecializedProcessReceivedBytes(new ReturnCode[0], new string[0]);

            var codes = new List<ReturnCode>();
            var data = new List<string>();
            foreach (string line in (reply ?? string.Empty).Split(new[] { LINE_END }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                int code;
                if (line.Length < 3 || !int.TryParse(line.Substring(0, 3), out code))
                    return null;
                codes.Add((ReturnCode)code);
                data.Add(line.Length > 4 ? line.Substring(4) : string.Empty);
            }

            if (codes.Count == 0 || codes.Any(c => (int)c >= 400))
                return null;

            return SpecializedProcessReceivedBytes(codes.ToArray(), data.ToArray());
        }
    }
}
