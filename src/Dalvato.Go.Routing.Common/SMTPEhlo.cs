/*
 * Sends EHLO with the client id and passes every line of the reply through a keyword table, whose
 * handlers record on the session the AUTH methods on offer and, in some cases, a STARTTLS request.
 * The next state is then chosen from that session state: STARTTLS first, then the first supported
 * AUTH method in table order, otherwise HELO. In scan mode the reply lines and AUTH tokens are
 * recorded for the server, and the chain goes straight to QUIT.
 */
using System;

namespace Dalvato.Go.Routing.Common
{
    public class SMTPEhlo: SMTPStepProcessor
    {
        const string MID_8BITMIME = "8BITMIME";
        const string MID_AUTH = "AUTH";
        const string MID_SIZE = "SIZE";
        const string MID_STARTTLS = "STARTTLS";
        const string AUTH_PLAIN = "PLAIN";
        const string AUTH_LOGIN = "LOGIN";
        const string AUTH_CRAM_MD5 = "CRAM-MD5";
        const string AUTH_DIGEST_MD5 = "DIGEST-MD5";

        const char AUTH_METHODS_DIVIDER = ' ';

        public SMTPEhlo(Message msg, SMTPConfiguration conf, SMTPSession session)
            : base(msg, conf, session)
        { }

        public override RoutingReport FailureReason
        {
            get { return RoutingReport.EHLOError; }
        }

        protected override string SpecializedGetSentBytes()
        {
            return EHLO + Configuration.ClientId;
        }

        protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCode, string[] data)
        {
            //qui devo leggere tutte le righe del messaggio e cercare quelle di cui mi interessa recuperare i parametri
            for (int i = 0; i < returnCode.Length; i++)
            {
                // Only lines after the first reply line are recorded as scan data. The data array
                // needs at least as many entries as returnCode.
                if (Configuration.ScanModeData != null && i != 0) { Configuration.ScanModeData.AddEhlo(Configuration.ServerName, data[i]); }
                EvaluateReplyLine(returnCode[i], data[i]);
            }
            return NextStep();
        }

        private void EvaluateReplyLine(ReturnCode code, string data)
        {
            // Only the first table entry whose keyword matches handles a line, so a line matching
            // two keywords is processed once, by the earlier entry.
            foreach (var mapItem in RETURN_DATA_MAP)
                if (mapItem.IsMatched(data))
                {
                    mapItem.Process(data, Message, Configuration, Session);
                    break;
                }
        }

        private SMTPStepProcessor NextStep()
        //Ritorna il prossimo step di connessione nel rispetto della gerarchia che impone
        //per prima STARTTLS, poi AUTH, poi HELO;
        {
            // Scan mode ends the session once capabilities are gathered, with no TLS, AUTH or
            // mail.
            if (Configuration.ScanModeData != null) { return new SMTPQuit(Message, Configuration, Session); }
            return NextStep(Session.AvailableAuthMethods);
        }

        private SMTPStepProcessor NextStep(AuthMethod authMethod)
        {
            if (Session.TLSStatusRequest)
            {
                // Clearing the request means a later pass through this method goes on to AUTH
                // unless a new STARTTLS line sets it again.
                Session.TLSStatusRequest = false;
                return new SMTPStartTLS(Message, Configuration, Session);
            }
            // AUTH_MAPPING order sets preference, and entries with no step type (Free, DigestMD5)
            // are never chosen, so a server offering both LOGIN and PLAIN gets the LOGIN step. The
            // chosen type is built through its (Message, SMTPConfiguration, SMTPSession)
            // constructor, which every mapped type must have.
            foreach (var mapItem in AUTH_MAPPING)
                if (mapItem.ProcessType != null && (authMethod & mapItem.AuthMethod) == mapItem.AuthMethod)
                    return (SMTPStepProcessor)mapItem.ProcessType.GetConstructor(new Type[] { typeof(Message), typeof(SMTPConfiguration), typeof(SMTPSession) }).Invoke(new object[] { Message, Configuration, Session });
            return new SMTPHelo(Message, Configuration, Session); //in questo caso è l'HELO iniziale
        }

        //*******************************
        //processi matchati
        static bool EightBitMimeProcess(string text, Message message, SMTPConfiguration configuration, SMTPSession session)
        {
            // 8BITMIME lines are matched so that they are consumed, but nothing is recorded.
            return true;
        }

        static bool AuthProcess(string text, Message message, SMTPConfiguration configuration, SMTPSession session)
        {
            // Tokens are upper-cased so they match the table ids regardless of case. A line such
            // as "auth login plain" splits into AUTH, LOGIN and PLAIN: LOGIN and PLAIN set the
            // Login and Plain flags, while AUTH and unknown names are ignored.
            text = text.ToUpper();
            // The set is reset first, so a later AUTH line replaces what an earlier one set
            // instead of adding to it.
            session.AvailableAuthMethods = AuthMethod.None;
            foreach (var e in text.Split(AUTH_METHODS_DIVIDER))
            {
                if (configuration.ScanModeData != null) { configuration.ScanModeData.AddAuth(configuration.ServerName, e); }
                foreach (var mi in AUTH_MAPPING)
                    if (mi.Id != null && mi.Id == e)
                    {
                        session.AvailableAuthMethods |= mi.AuthMethod;
                        break;
                    }
            }
            return true;
        }

        static bool SizeProcess(string text, Message message, SMTPConfiguration configuration, SMTPSession session)
        {
            // SIZE lines are matched and consumed without recording anything.
            return true;
        }

        static bool StartTLSProcess(string text, Message message, SMTPConfiguration configuration, SMTPSession session)
        {
            // STARTTLS is requested only on Windows CE and only when the configuration allows it;
            // on other platforms the capability is ignored.
            if ((Environment.OSVersion.Platform == PlatformID.WinCE) && configuration.AllowStartTLS)
            {
                session.TLSStatusRequest = true;
            }
            return true;
        }

        //*** la definizione del mapping ***/
        static AuthMethodMapItem[] AUTH_MAPPING = new AuthMethodMapItem[] {
            new AuthMethodMapItem(null, AuthMethod.Free, null),
            new AuthMethodMapItem(AUTH_LOGIN, AuthMethod.Login, typeof(SMTPAuthLogin)),
            new AuthMethodMapItem(AUTH_PLAIN, AuthMethod.Plain, typeof(SMTPAuthPlain)),
            new AuthMethodMapItem(AUTH_CRAM_MD5, AuthMethod.CramMD5, typeof(SMTPAuthCramMD5)),
            new AuthMethodMapItem(AUTH_DIGEST_MD5, AuthMethod.DigestMD5, null)
        };

        /// <summary>
        /// Keyword table for reply lines, in match order; whether a line matches is decided by
        /// SMTPProcessingMapItem.IsMatched.
        /// </summary>
        static SMTPProcessingMapItem[] RETURN_DATA_MAP = new SMTPProcessingMapItem[] {
            new SMTPProcessingMapItem(MID_8BITMIME, new SMTPProcessFunction(EightBitMimeProcess)),
            new SMTPProcessingMapItem(MID_AUTH, new SMTPProcessFunction(AuthProcess)),
            new SMTPProcessingMapItem(MID_SIZE, new SMTPProcessFunction(SizeProcess)),
            new SMTPProcessingMapItem(MID_STARTTLS, new SMTPProcessFunction(StartTLSProcess))
        };
    }
}
