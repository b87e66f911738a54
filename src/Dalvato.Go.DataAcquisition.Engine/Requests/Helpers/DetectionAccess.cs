/*
 * Groups detection rule results that one field-bus exchange can answer: a rule is attached here
 * when IsCompatible accepts its codec and port settings, so several rules share one FieldBusAccess
 * reply. After the exchange, EvaluateRules decodes that single reply with each rule's own decoder
 * and lets every rule set its status. IsExecutionRequested records whether this exchange has been
 * scheduled.
 */
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Helpers
{
    /// <summary>
    /// Provide the Response to DetectionRules.
    /// It could be shared between severals DetectionRules to minimize communication.
    /// </summary>
    public class DetectionAccess
    {
        /// <summary>
        /// Each pair keeps a rule result together with the codec that decodes the shared reply for
        /// that rule.
        /// </summary>
        List<DetectionRuleDecoderPair> detectionRulesAndDecodersList;

        CommandCodec encoder;
        SerialPortSettings nativePortSettings;

        private FieldBusAccess fieldBusAccess;
        private bool isExecutionRequested;

        public DetectionAccess(CommandCodec commandCodec, FieldBusAccess fba, SerialPortSettings nativeSettings)
        {
            this.Encoder = commandCodec;
            this.NativePortSettings = nativeSettings;

            this.DetectionRulesAndDecodersList = new List<DetectionRuleDecoderPair>();

            this.fieldBusAccess = fba;
        }

        public void EvaluateRules()
        {
            // The reply is read once and reused for every rule. When it is null, nothing was
            // received, so each rule gets null and ends as NoLink.
            var receivedByte = this.fieldBusAccess.ReceivedBytes;

            foreach (var detectionRule in this.DetectionRulesAndDecodersList)
            {
                byte[] bytes = null;

                if (receivedByte != null)
                {
                    bytes = detectionRule.Decoder.DecodeReply(receivedByte);
                }

                detectionRule.Rule.EvaluateSatisfaction(bytes);
            }
        }

        public void AddDetectionRuleResult(DetectionRuleResult myDetectionRuleResult, CommandCodec myDecoder)
        {
            var detectionRuleDecoderPair = new DetectionRuleDecoderPair(myDetectionRuleResult, myDecoder);
            this.DetectionRulesAndDecodersList.Add(detectionRuleDecoderPair);
        }

        /// <summary>
        /// Checks the routing class, then the command type, then port settings equality. Any
        /// mismatch means the rule needs an exchange of its own.
        /// </summary>
        public bool IsCompatible(CommandCodec codec, SerialPortSettings nativeSettings)
        {
            if (this.Encoder.RoutingClass != codec.RoutingClass)
            {
                return false;
            }

            if (!this.Encoder.IsTheSameCommandType(codec))
            {
                return false;
            }

            if (!this.NativePortSettings.Equals(nativeSettings))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Property DetectionRulesAndDecodersList
        /// </summary>
        public List<DetectionRuleDecoderPair> DetectionRulesAndDecodersList { get => this.detectionRulesAndDecodersList; set => this.detectionRulesAndDecodersList = value; }

        /// <summary>
        /// Property Encoder
        /// </summary>
        public CommandCodec Encoder { get => this.encoder; set => this.encoder = value; }

        /// <summary>
        /// Property NativePortSettings
        /// </summary>
        public SerialPortSettings NativePortSettings { get => this.nativePortSettings; set => this.nativePortSettings = value; }

        public FieldBusAccess FieldBusAccess => this.fieldBusAccess;

        /// <summary>
        /// In the shown callers this flag is only ever raised, by |= in Build or by setting it true
        /// in AddNextRule, and never cleared.
        /// </summary>
        public bool IsExecutionRequested { get => this.isExecutionRequested; set => this.isExecutionRequested = value; }

    }
}
