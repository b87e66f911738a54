/*
 * Tracks a device's link state by counting failed communication cycles separately for acquisition
 * and verification, and declares no-link once either count exceeds a limit. Update is called once
 * per cycle. It adjusts the counters, derives the evaluation and no-link flags, traces a timeout
 * and appends a boolean alarm value to the caller's list. Add must run first, because it creates
 * the alarm model that Update needs to emit values; without it Update updates the flags and then
 * only logs an exception.
 */
using Dalvato.Go.Trace;
using System;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Engine
{
    public class NoLinkEngine
    {
        #region Properties

        public bool IsThereFirstAccess { get; private set; }
        /// <summary>
        /// Failures are counted only once this is true, so a device that has never communicated is
        /// not reported as no-link.
        /// </summary>
        public bool WasThereCommunication { get; private set; }        
        public bool IsThereNoLink { get; private set; }
        public bool IsThereAProblemBeingEvaluated { get; private set; }
        public ResourceDataModel NoLinkAlarmModel { get; private set; }

        private Device ParentDevice { get; set; }

        private uint FailureCounterByAcquisition { get; set; }
        private uint FailureCounterByVerification { get; set; }

        #endregion

        #region Construction

        public NoLinkEngine(Device device, bool wasThereCommunicationInit)
        {
            this.ParentDevice = device;

            this.FailureCounterByAcquisition = 0;
            this.FailureCounterByVerification = 0;

            this.IsThereFirstAccess = false;
            this.IsThereNoLink = false;

            WasThereCommunication = wasThereCommunicationInit;
        }

        #endregion

        #region Methods

        public void Update(ResourceDataValueList valuesList, bool isCommunicationFailed, bool isThereAnyCommunication, NoLinkSource source)
        {
            this.IsThereFirstAccess = true;

            if (isThereAnyCommunication)
            {
                WasThereCommunication = true;
            }

            // A failure before any communication has been seen falls to the else branch and resets
            // counters as if the cycle had succeeded.
            if (isCommunicationFailed && WasThereCommunication)
            {
                switch (source)
                {
                    case NoLinkSource.Acquisition:
                        FailureCounterByAcquisition++;
                        break;

                    case NoLinkSource.Verification:
                        FailureCounterByVerification++;
                        break;

                    default:
                        break;
                }
            }
            else
            {
                switch (source)
                {
                    case NoLinkSource.Acquisition:
                        FailureCounterByAcquisition = 0;
                        FailureCounterByVerification = 0;
                        break;

                    case NoLinkSource.Verification:
                        FailureCounterByVerification = 0;
                        // For devices where IsNewWayDevice is false, a successful verification
                        // leaves the acquisition counter untouched, so acquisition failures keep
                        // accumulating.
                        if (ParentDevice.IsNewWayDevice)
                        {
                            FailureCounterByAcquisition = 0;
                        }
                        break;

                    default:
                        break;
                }
            }

            // A device-specific limit, when set, overrides the limit shared by the network
            // interface.
            var threshold = this.ParentDevice.ParentNetworkInterface.GlobalNoLinkLimit;
            if (this.ParentDevice.NoLinkLimit.HasValue)
            {
                threshold = this.ParentDevice.NoLinkLimit.Value;
            }

            // The comparison is strictly greater. With a threshold of 3, the fourth consecutive
            // failure (counter 4) raises no-link, while counters 1 to 3 only set
            // IsThereAProblemBeingEvaluated.
            var isNoLinkCondition = (this.FailureCounterByAcquisition > threshold) || (this.FailureCounterByVerification > threshold);
            this.IsThereAProblemBeingEvaluated = !isNoLinkCondition && (this.FailureCounterByAcquisition > 0 || this.FailureCounterByVerification != 0);
            this.IsThereNoLink = isNoLinkCondition;

            if (isNoLinkCondition)
            {
                String source_s;
                switch (source)
                {
                    case NoLinkSource.Acquisition:
                        source_s = "BUILT IN ACQUISITION";
                        break;
                    case NoLinkSource.Verification:
                        source_s = "BUILT IN VERIFICATION";
                        break;
                    default:
                        source_s = "BUILT IN ACQUISITION OR VERIFICATION";
                        break;
                }
                Trace.Tracer.Trace(Trace.TraceLevel.Level4.Scope(Dalvato.Go.Constants.TraceScopes.AcAndDam), $"No-Link Timeout! FAC={FailureCounterByAcquisition} , FBV={FailureCounterByVerification} , NLL={threshold} , SOURCE={source_s}.");
            }

            if (NoLinkAlarmModel == null)
            {
                EngineLog.AddMessage(EngineLogClass.Exception, new string[] {
                    @"A problem has occurred while verifing if device was on link or not. The No-Link model is null."
                });
                return;
            }
            
            // With a null list, the counters and flags are still updated and only the emission of
            // the value is skipped.
            if (valuesList == null)
            {
                return;
            }
            var noLinkDataValue = NoLinkAlarmModel.CreateDataValue();
            noLinkDataValue.SetValue(isNoLinkCondition);
            // A failed cycle still below the limit keeps its false value but is also marked
            // Undecided, so consumers can tell it apart from a confirmed link.
            if (isCommunicationFailed == true && isNoLinkCondition == false)
            {
                noLinkDataValue.ValueStatus |= ValueStatus.Undecided;
            }

            var dataValue = new ResourceDataValue(NoLinkAlarmModel);
            dataValue.SetDataValue(noLinkDataValue, true);
            valuesList.Add(dataValue);
        }

        /// <summary>
        /// Replaces any previous alarm model and registers the new one under its Id in the given
        /// collection.
        /// </summary>
        public void Add(DataModelCollection resourceCollection)
        {
            NoLinkAlarmModel = new NoLinkErrorDataModel(ParentDevice);
            resourceCollection.Add(NoLinkAlarmModel.Id, NoLinkAlarmModel);
        }

        #endregion
    }

}
