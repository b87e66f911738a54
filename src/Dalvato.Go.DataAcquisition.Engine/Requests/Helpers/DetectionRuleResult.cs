/*
 * Holds the outcome of one detection rule. The constructor builds the rule's identification
 * command and starts the status as NotEvaluated. EvaluateSatisfaction later turns the decoded
 * reply into a status and an identity code, passing the owning group's shared workspace to each
 * rule check.
 */
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Helpers
{
    public class DetectionRuleResult
    {
        private IdentityCode foundIdentityCode;

        private CommandCodec commandCodec;

        readonly private DetectionRule detectionRule;

        private DetectionRuleResultStatus status;

        readonly private EWorkspace _commonWorkspace;

        #region Ctor

        public DetectionRuleResult(DetectionRule detectionRule, NetworkCoordinates networkCoordinates, EWorkspace commonWorkspace)
        {
            this.detectionRule = detectionRule;
            this.CommandCodec = this.detectionRule.GenerateIdentificationCommand(networkCoordinates);

            this._commonWorkspace = commonWorkspace;

            this.status = DetectionRuleResultStatus.NotEvaluated;

            this.FoundIdentityCode = null;
        }

        #endregion Ctor

        #region Member Methods

        public void EvaluateSatisfaction(byte[] receivedData)
        {
            // Null means no reply, so the status becomes NoLink and FoundIdentityCode keeps its
            // previous value, which stays null unless an earlier call set it.
            if (receivedData == null)
            {
                this.status = DetectionRuleResultStatus.NoLink;
                return;
            }

            this.status = this.detectionRule.IsSatisfied(receivedData, this._commonWorkspace) ? DetectionRuleResultStatus.Satisfied : DetectionRuleResultStatus.NotSatisfied;

            // The identity code is read whether or not the rule is satisfied, so a NotSatisfied
            // result can still carry a code.
            this.FoundIdentityCode = this.detectionRule.AsIdentityCode(receivedData, this._commonWorkspace);
        }

        public void RenewCommandCodec(NetworkCoordinates networkCoordinates)
        {
            this.CommandCodec = this.detectionRule.GenerateIdentificationCommand(networkCoordinates);
        }

        public override string ToString()
        {
            string returnValue = string.Empty;

            if (this.DetectionRule != null)
            {
                // Produces the rule text, three spaces and an arrow, then the status, for example
                // "<rule>   -->Satisfied". Without a rule, only the status is returned.
                returnValue += $@"{this.DetectionRule}   -->";
            }

            returnValue += this.Status.ToString();

            return returnValue;
        }

        #endregion Member Methods

        #region Properties

        /// <summary>
        /// Property DetectionRule
        /// </summary>
        public DetectionRule DetectionRule => this.detectionRule;

        /// <summary>
        /// Property Status
        /// </summary>
        public DetectionRuleResultStatus Status => this.status;

        /// <summary>
        /// Property FoundIdentityCode
        /// </summary>
        public IdentityCode FoundIdentityCode { get => foundIdentityCode; private set => foundIdentityCode = value; }

        /// <summary>
        /// Property CommandCodec
        /// </summary>
        public CommandCodec CommandCodec { get => commandCodec; private set => commandCodec = value; }

        #endregion Properties
    }
}
