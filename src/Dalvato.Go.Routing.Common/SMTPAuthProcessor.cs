/*
 * Drives a multi-step SMTP AUTH exchange from an ordered array of step functions supplied by a
 * subclass. Each round sends the output of the current function, then advances StepIndex on the
 * server's reply and keeps the reply's first line as the challenge for the next function. The same
 * instance stays in the chain until every function has run, and then control passes to MAIL FROM.
 */
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Routing.Common
{
    public abstract class SMTPAuthProcessor : SMTPStepProcessor
    {
        protected const string PASSWORD_CLOAKING_MESSAGE = "A password was transmitted";

        protected abstract AuthStepFunction[] AuthStepFunctions { get; }

        public SMTPAuthProcessor(Message msg, SMTPConfiguration conf, SMTPSession session)
            : base(msg, conf, session)
        {
            StepIndex = 0; //è il primo processo AUTH e si crea nel EhloProcessor.NextStep
        }

        public override RoutingReport FailureReason
        {
            get { return RoutingReport.AUTHError; }
        }

        protected override string SpecializedGetSentBytes()
        {
            var function = AuthStepFunctions[StepIndex];
            return function(Configuration, Challenge);
        }

        protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
        {
            StepIndex++;
            Challenge = data[0];
            // With two functions, the reply to step 0 makes the index 1 and this instance is
            // returned. The reply to step 1 makes it 2, which equals Length, so SMTPMail follows.
            if (StepIndex >= AuthStepFunctions.Length)
                return new SMTPMail(Message, Configuration, Session); //AUTH finito quindi pasa a MAIL
            else
            {
                if (data != null && data.Length != 0)
                    Challenge = data[0];
                return this; //continua con AUTH secondo step
            }
        }


        /// <summary>
        /// Turns the text into ASCII bytes, Base64-encodes them and turns the encoded bytes back
        /// into a string for sending.
        /// </summary>
        protected static string ComposeB64String(string text)
        {
            byte[] bytes = Base64Codec.ToBase64(StringHelper.CutStringToASCII(text));
            return StringHelper.FillStringFromASCII(bytes, bytes.Length);
        }

        int StepIndex
        {
            get { return _stepIndex; }
            set { _stepIndex = value; }
        }
        int _stepIndex;

        string Challenge
        {
            get { return _challenge; }
            set { _challenge = value; }
        }
        string _challenge;
    }
}
