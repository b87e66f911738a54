using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// AUTH CRAM-MD5 (RFC 2195): the command, then the user and the HMAC-MD5 of the server's
    /// challenge keyed with the password, in base 64.
    /// </summary>
    public class SMTPAuthCramMD5 : SMTPAuthProcessor
    {
        public SMTPAuthCramMD5(Message msg, SMTPConfiguration conf, SMTPSession session)
            : base(msg, conf, session)
        { }

        protected override AuthStepFunction[] AuthStepFunctions
        {
            get { return FUNCTIONS; }
        }

        static AuthStepFunction[] FUNCTIONS = new AuthStepFunction[] { Step1, Step2 };

        static string Step1(SMTPConfiguration conf, string challenge)
        {
            return AUTH_CRAM_MD5;
        }

        static string Step2(SMTPConfiguration conf, string challenge)
        {
            byte[] decodedChallenge = Convert.FromBase64String(challenge);
            using (var hmac = new HMACMD5(Encoding.UTF8.GetBytes(conf.Password ?? string.Empty)))
            {
                string digest = string.Concat(hmac.ComputeHash(decodedChallenge).Select(b => b.ToString("x2")));
                return RouterTracerCloaker.Cloak(ComposeB64String(conf.User + " " + digest), PASSWORD_CLOAKING_MESSAGE);
            }
        }
    }
}
