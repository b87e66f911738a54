namespace Dalvato.Go.Routing.Common
{
    /// <summary>AUTH LOGIN: the command, then the user and the password, each in base 64.</summary>
    public class SMTPAuthLogin : SMTPAuthProcessor
    {
        public SMTPAuthLogin(Message msg, SMTPConfiguration conf, SMTPSession session)
            : base(msg, conf, session)
        { }

        protected override AuthStepFunction[] AuthStepFunctions
        {
            get { return FUNCTIONS; }
        }

        static AuthStepFunction[] FUNCTIONS = new AuthStepFunction[] { Step1, Step2, Step3 };

        static string Step1(SMTPConfiguration conf, string challenge)
        {
            return AUTH_LOGIN;
        }

        static string Step2(SMTPConfiguration conf, string challenge)
        {
            return ComposeB64String(conf.User);
        }

        static string Step3(SMTPConfiguration conf, string challenge)
        {
            return RouterTracerCloaker.Cloak(ComposeB64String(conf.Password), PASSWORD_CLOAKING_MESSAGE);
        }
    }
}
