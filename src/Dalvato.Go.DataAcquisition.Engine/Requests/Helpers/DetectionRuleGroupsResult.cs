/*
 * Tracks one driver's detection sequence at given network coordinates. Build turns each rule of
 * the sequence into a DetectionRuleResult and attaches it to a compatible DetectionAccess in the
 * shared collection, creating a new access when none fits. Once the accesses have evaluated their
 * replies, Evaluate combines the per-rule statuses according to the sequence type (And or Or), and
 * AddNextRule schedules one further exchange for a rule still without a reply. All rule results
 * share one expression workspace, and the port settings chosen in the constructor decide which
 * accesses count as compatible.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Helpers
{
    public class DetectionRuleGroupsResult
    {
        private Driver driver;
        private List<DetectionRuleResult> detectionResults;

        /// <summary>
        /// This one workspace is handed to every DetectionRuleResult built here, so all rules of
        /// this sequence evaluate against the same EWorkspace.
        /// </summary>
        private EWorkspace commonWorkspace;

        private DetectionSequence detectionSequence;

        private NetworkCoordinates detectionCoordinates;

        private SerialPortSettings nativePortSettings;

        /// <summary>
        /// Static, so one logger serves every instance; in this class it only receives the
        /// missing-settings warning.
        /// </summary>
        private static DeferredLogger logger = new DeferredLogger();

        #region Ctor

        public DetectionRuleGroupsResult(Driver driver, NetworkCoordinates networkCoordinates, ListOfPortSettings defaultSettings)
        {
            this.Driver = driver;

            this.detectionSequence = driver.Anagraphics.DetectionSequence;
            this.detectionCoordinates = networkCoordinates;

            this.commonWorkspace = new EWorkspace( null);

            this.DetectionResults = new List<DetectionRuleResult>();

            // Has to run in the constructor because Build and AddNextRule use nativePortSettings
            // to look up compatible accesses.
            SetNativeSettingsAndLogIfNecessary(driver, defaultSettings);
        }

        #endregion Ctor

        public IdentityCode GetFamilyCode()
        {
            // Uses exact equality, so a code whose class combines AsFamilyCode with other flags is
            // not matched, unlike the bitwise test in GetModelPolyCode. Null entries and results
            // without a code are skipped, and null is returned when nothing matches.
            var firstResult = DetectionResults.FirstOrDefault(c => c?.FoundIdentityCode?.IdentityCodeClass == IdentityCodeClass.AsFamilyCode);
            return firstResult?.FoundIdentityCode;
        }

        public IdentityCode GetModelPolyCode()
        {
            var firstResult = DetectionResults.FirstOrDefault(c =>
            {
                if (c != null)
                {
                    var identityCode = c.FoundIdentityCode;
                    var polyOrModelIdentityCodeClass = identityCode?.IdentityCodeClass;

                    // The class is nullable here. With no found code, the & yields null, the
                    // comparison is false and the result is skipped. A class carrying either the
                    // model bit or the poly bit matches.
                    if (((polyOrModelIdentityCodeClass) & IdentityCodeClass.AsModelCode) == IdentityCodeClass.AsModelCode
                        || ((polyOrModelIdentityCodeClass) & IdentityCodeClass.AsPolyCode) == IdentityCodeClass.AsPolyCode)
                    {
                        return true;
                    }
                }

                return false;
            });
            return firstResult?.FoundIdentityCode;
        }

        public DetectionRuleResultStatus Evaluate()
        {
            return this.Evaluate(out _);
        }

        /// <summary>
        /// Evaluate tutti la DetectionRuleResult
        /// </summary>
        /// <returns></returns>
        public DetectionRuleResultStatus Evaluate(out IdentityCodeClass evaluationDetails)
        {
            var parentDetectionType = detectionSequence.SequenceType;

            // Or-branch accumulators: parentSatisfaction becomes NotSatisfied on any NotSatisfied
            // result and otherwise stays NoLink, while parentSatisfactionFound outranks both.
            var parentSatisfaction = DetectionRuleResultStatus.NoLink;
            // And-branch fallback, returned when some rule failed. It becomes NoLink as soon as
            // any rule has no reply, so NoLink outranks NotSatisfied.
            var parentLink = DetectionRuleResultStatus.NotSatisfied;

            var clearSatisfaction = true;

            var clearSatisfactionNotEvaluatedFound = false;

            var parentSatisfactionFound = false;

            evaluationDetails = IdentityCodeClass.NotAnIdentityCode;

            foreach (var item in this.DetectionResults)
            {
                // And examples: [Satisfied, NotSatisfied] leaves parentLink NotSatisfied and
                // returns NotSatisfied. [Satisfied, NoLink, NotSatisfied] returns NoLink.
                // [Satisfied, NotEvaluated] returns NotEvaluated. evaluationDetails still gathers
                // the classes of satisfied rules even when the overall result is not Satisfied.
                if (parentDetectionType == DetectionSequenceType.And)
                {
                    //  Composita
                    switch (item.Status)
                    {
                        case DetectionRuleResultStatus.NotEvaluated:
                            clearSatisfactionNotEvaluatedFound = true;
                            break;
                        case DetectionRuleResultStatus.NoLink:
                            parentLink = DetectionRuleResultStatus.NoLink;
                            clearSatisfaction = false;
                            break;
                        case DetectionRuleResultStatus.NotSatisfied:
                            clearSatisfaction = false;
                            break;
                        case DetectionRuleResultStatus.Satisfied:
                            evaluationDetails |= item.DetectionRule.IdentityCodeClass;
                            break;

                        default:
                            throw new Exception($"Unexpected Result !");
                    }
                }
                else
                {
                    //  OR
                    switch (item.Status)
                    {
                        // Or examples: [NoLink, NotSatisfied] returns NotSatisfied, [NotSatisfied,
                        // Satisfied] returns Satisfied, and all NoLink returns NoLink. A rule
                        // still NotEvaluated throws in an Or sequence.
                        case DetectionRuleResultStatus.NoLink:
                            break;

                        case DetectionRuleResultStatus.NotEvaluated:
                            throw new Exception("Not Evaluated Status unespected !");
                        case DetectionRuleResultStatus.NotSatisfied:
                            parentSatisfaction = DetectionRuleResultStatus.NotSatisfied;
                            break;

                        case DetectionRuleResultStatus.Satisfied:
                            parentSatisfactionFound = true;
                            evaluationDetails |= item.DetectionRule.IdentityCodeClass;
                            break;
                        default:
                            throw new Exception($"Unexpected Result !");
                    }
                }
            }

            // With no results at all, an And sequence reports Satisfied and an Or sequence reports
            // NoLink.
            if (parentDetectionType == DetectionSequenceType.And)
            {
                return clearSatisfaction
                    ? (clearSatisfactionNotEvaluatedFound
                        ? DetectionRuleResultStatus.NotEvaluated
                        : DetectionRuleResultStatus.Satisfied)
                    : parentLink;
            }

            return parentSatisfactionFound ? DetectionRuleResultStatus.Satisfied : parentSatisfaction;
        }

        /// <summary>
        /// Provide all found IdentityCode
        /// </summary>
        /// <returns></returns>
        public IdentityCodeCollection FoundIdentityCodes()
        {
            // Codes are added in DetectionResults order, which follows the order in which Build
            // walked the detection sequence.
            var returnValue = new IdentityCodeCollection();

            foreach (var detectionResult in DetectionResults)
            {
                if (detectionResult.FoundIdentityCode != null)
                {
                    returnValue.Add(detectionResult.FoundIdentityCode);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Adds the network DetectionRule
        /// </summary>
        /// <param name="detectionAccessCollection"></param>
        public void AddNextRule(DetectionAccessCollection detectionAccessCollection, DeviceDetectionRequest parentDetectionRequest)
        {
            //  subsequent detectionAccess, while the first to return Empty !!!
            foreach (var detectionRule in DetectionResults)
            {
                // Rules whose access was never exchanged also end as NoLink, because EvaluateRules
                // passes them null. The first NoLink rule therefore marks the next exchange to
                // run.
                if (detectionRule.Status == DetectionRuleResultStatus.NoLink)
                {
                    var command = detectionRule.CommandCodec;
                    var detectionAccess = detectionAccessCollection.GetCompatible(command, this.nativePortSettings);

                    if (detectionAccess == null)
                    {
                        throw new Exception(@"Unexpected Null DecAcc");
                    }

                    // At most one exchange is scheduled per call. If the first NoLink rule's
                    // access is already requested, nothing is added and no later rule is examined.
                    if (detectionAccess.IsExecutionRequested)
                    {
                        return;
                    }

                    detectionAccess.IsExecutionRequested = true;

                    var fieldBusAccess = detectionAccess.FieldBusAccess;
                    // The parent request receives the same FieldBusAccess object whose
                    // ReceivedBytes that access's EvaluateRules reads.
                    parentDetectionRequest.AddFieldBusAccess(fieldBusAccess);

                    return;
                }
            }
        }

        public void Build(DetectionAccessCollection detectionAccessCollection, DeviceDetectionRequest parentDetectionRequest)
        {
            for (int i = 0; i < this.detectionSequence.Count; i++)
            {
                var executeNext = true;
                var detectionRule = this.detectionSequence[i];

                // In an And sequence, only the first rule and later rules carrying the AsPolyCode
                // bit are requested right away. Other later rules are attached but left for
                // AddNextRule, and Or sequences request every rule. Example: in an And sequence of
                // three rules where only the third has the AsPolyCode bit, indexes 0 and 2 are
                // requested now.
                if (this.detectionSequence.SequenceType == DetectionSequenceType.And && i != 0)
                {
                    if (!((detectionRule.IdentityCodeClass & IdentityCodeClass.AsPolyCode) == IdentityCodeClass.AsPolyCode))
                    {
                        executeNext = false;
                    }
                }

                // Creating the result also generates the rule's identification command for the
                // detection coordinates.
                var detectionRuleResult = this.AddDetectionRuleResult(detectionRule, this.detectionCoordinates);

                var commandCodec = detectionRuleResult.CommandCodec;
                var fba = parentDetectionRequest.BuildFieldBusCommandToMemory(commandCodec, this.Driver, null);

                // A rule whose command fits an access already in the passed collection joins it
                // and shares that access's reply.
                var detectionAccess = detectionAccessCollection.GetCompatible(commandCodec, this.nativePortSettings);

                if (detectionAccess != null)
                {
                    detectionAccess.AddDetectionRuleResult(detectionRuleResult, commandCodec);
                    // Uses |= so a deferred rule never clears a request already made by another
                    // rule on this access.
                    detectionAccess.IsExecutionRequested |= executeNext;

                }
                else
                {
                    var errorMessage = $"There are multiple re-direction requests and this one is not supported!";
                    // Count + 1 gives the collection size after the new access below is added, and
                    // the rule number is one-based.
                    errorMessage += $" targetAddress: {this.detectionCoordinates.TargetAddress}; detectionAccessCollection.Count: {detectionAccessCollection.Count + 1}; detectionRule: {i + 1}; detectionRules.Count: {this.detectionSequence.Count}";

                    // The rule is asked again for a command for the same coordinates. That fresh
                    // codec becomes both the encoder and the decoder of the new access.
                    detectionRuleResult.RenewCommandCodec(this.detectionCoordinates);
                    commandCodec = detectionRuleResult.CommandCodec;

                    var fieldBusAccess = parentDetectionRequest.BuildFieldBusCommandToMemory(commandCodec, this.Driver, errorMessage);
                    var newDetectionAccess = new DetectionAccess(commandCodec, fieldBusAccess, this.nativePortSettings);
                    newDetectionAccess.AddDetectionRuleResult(detectionRuleResult, commandCodec);
                    newDetectionAccess.IsExecutionRequested |= executeNext;

                    detectionAccessCollection.Add(newDetectionAccess);
                }
            }
        }

        public DetectionSequence OriginalDetectionSequence => this.detectionSequence;

        /// <summary>
        /// Property Driver
        /// </summary>
        public Driver Driver { get => this.driver; private set => this.driver = value; }

        /// <summary>
        /// Adds the result holder of the given rule
        /// </summary>
        /// <returns></returns>
        private DetectionRuleResult AddDetectionRuleResult(DetectionRule rule, NetworkCoordinates networkCoordinates)
           {
               var result = new DetectionRuleResult(rule, networkCoordinates, this.commonWorkspace);
               this.DetectionResults.Add(result);
               return result;
           }

        /// <summary>
        /// Settings are picked by priority: the driver's own limitations first, then the default
        /// for its network protocol, then the fixed fallback below.
        /// </summary>
        private void SetNativeSettingsAndLogIfNecessary(Driver driver, ListOfPortSettings defaultSettings)
        {
            var limitations = driver.Anagraphics?.Limitations;
            if (limitations?.SerialPortSettings != null)
            {
                this.nativePortSettings = limitations.SerialPortSettings;
            }
            else if (driver.Anagraphics != null)
            {
                var protocol = driver.Anagraphics.NetworkProtocol;
                if (defaultSettings.ContainsKey(protocol))
                {
                    this.nativePortSettings = defaultSettings[protocol];
                }
            }

            // Default Settings
            if (this.nativePortSettings == null)
            {
                // The fallback is 9600 baud, even parity, 8 data bits and one stop bit. It also
                // applies when the protocol has no default entry, and in that case a warning goes
                // to the deferred logger.
                this.nativePortSettings = new FullSerialPortSettings(9600,
                                                      System.IO.Ports.Parity.Even,
                                                      8,
                                                      System.IO.Ports.StopBits.One);

                logger.AddMessage(EngineLogClass.Warning, @"Driver NativePortSettings Not Found !");
            }
        }

        /// <summary>
        /// Property DetectionResults
        /// </summary>
        public List<DetectionRuleResult> DetectionResults
        {
            get => this.detectionResults;
            set => this.detectionResults = value;
        }
    }
}
