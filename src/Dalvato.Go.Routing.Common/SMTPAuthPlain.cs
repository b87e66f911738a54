/*
 * Runs SASL PLAIN login as a two-step SMTPAuthProcessor sequence. The first step sends the base
 * class's AUTH_PLAIN command text, and the second sends the Base64 credentials. The step array is
 * static, so every instance walks the same two functions, indexed by the base class's StepIndex.
 */
namespace Dalvato.Go.Routing.Common
{
    public class SMTPAuthPlain : SMTPAuthProcessor
    {
        public SMTPAuthPlain(Message msg, SMTPConfiguration conf, SMTPSession session)
            : base(msg, conf, session)
        { }

        protected override AuthStepFunction[] AuthStepFunctions
        {
            get { return FUNCTIONS; }
        }

        static AuthStepFunction[] FUNCTIONS = new AuthStepFunction[] { Step1, Step2 };

        static string Step1(SMTPConfiguration conf, string challenge)
        {
            return AUTH_PLAIN;
        }

        static string Step2(SMTPConfiguration conf, string challenge)
        {
            return ComposePlainLogin(conf);
        }

        static string ComposePlainLogin(SMTPConfiguration conf)
        {
            string userAndPassword;
            // The configured user fills both id slots, so the text is user, NUL, user, NUL,
            // password: user "u1" and password "pw" give u1\0u1\0pw before encoding.
            userAndPassword =
                "" +
                conf.User + '\0' +
                conf.User + '\0' +
                conf.Password;
            // The encoded string goes through RouterTracerCloaker.Cloak, together with
            // PASSWORD_CLOAKING_MESSAGE, before it is returned as the text to send.
            return RouterTracerCloaker.Cloak(ComposeB64String(userAndPassword), PASSWORD_CLOAKING_MESSAGE);
        }
    }
}
