/*
 * Plans the verification of one device as sub-requests. It runs a detection limited to the
 * device's own driver, and adds a resource check if the subclass supplies one. Other classes in
 * the assembly report the two outcomes through internal setters. After every planned request
 * completes, FinalizeAndGetReply folds the outcomes into mismatch, partial-match and no-link
 * flags. A no-link result marks the device as unlinked and skips mismatch handling. Otherwise the
 * subclass handles the mismatch and may return a resource whose boolean value goes into the
 * blackboard update.
 */
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;
using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    ////////////////////////////////////
    // Checks CB and links compatibility

    public abstract class VerifyIntegrityRequestCore : PlannerRequest
    {
        /////////////////////
        // CONSTRUCTOR WORK

        protected VerifyIntegrityRequestCore(NetworkInterface parentNetworkInterface, Device device) : base(parentNetworkInterface)
        {
            this.Device = device;

            // NotComputed matches no case in the switch below, so an outcome that is never
            // reported adds no flag.
            this.ResourceVerificationFailed = InstrumentMismatchResult.NotComputed;
            this.ScanVerificationFailed = InstrumentMismatchResult.NotComputed;
        }

        ////////////
        // METHODS

        protected abstract Dalvato.Go.DataAcquisition.Engine.Requests.DamRequest GetResourceVerificationRequest(Device device);
        protected abstract Dalvato.Go.DataAcquisition.Engine.DataModels.ResourceDataModel HandledMismatchEventAndReturnMismatchResource(bool isMismatched, bool isPartiallyMismatched);

        protected override List<DamRequest> GeneratePlannedRequests()
        {
            List<DamRequest> plannedRequests = new List<DamRequest>();

            {
                // A one-element list limits detection to the device's current driver.
                var driversList = new List<Driver> { this.Device.Driver };

                DeviceDetectionRequest detectionRequest = new Dalvato.Go.DataAcquisition.Engine.Requests.DeviceVerificationRequest(this.ParentNetworkInterface, driversList, this.Device, this, null);
                plannedRequests.Add(detectionRequest);
            }

            {
                DamRequest request = this.GetResourceVerificationRequest(this.Device);

                if (request != null)
                {
                    plannedRequests.Add(request);
                }
                else
                {
                    // Without a resource request nobody would report this outcome, so it is set
                    // here to a value that raises no flag.
                    this.ResourceVerificationFailed = InstrumentMismatchResult.Successful;
                }
            }
            
            return plannedRequests;
        }
        protected override DamReply FinalizeAndGetReply()
        {
            // Returns null until every planned sub-request has finished, so the outcome properties
            // are read only after that point.
            if (false == ArePlannedRequestsCompleted()) return null;

            ResourceDataValueList updateBlackboardRequestValues = new ResourceDataValueList();

            var partialBlackboardMatch = false;
            var blackboardDidMatch = false;
            var noLink = false;

            // The flags are OR-ed, so the order of the two outcomes makes no difference.
            List<InstrumentMismatchResult> outcomes = new List<InstrumentMismatchResult>() { ResourceVerificationFailed, ScanVerificationFailed };

            foreach (InstrumentMismatchResult outcome in outcomes)
            {
                switch (outcome)
                {
                    // Failed sets the flag that is later passed as isMismatched.
                    case InstrumentMismatchResult.Failed:
                        blackboardDidMatch = true;
                        break;

                    case InstrumentMismatchResult.PartialMatch:
                        partialBlackboardMatch = true;
                        break;

                    case InstrumentMismatchResult.NoLink:
                        noLink = true;
                        break;
                }
            }

            // Example: resource Successful and scan PartialMatch give HandledMismatch(false, true)
            // and a stored value of true. Scan NoLink with resource Failed takes the else branch,
            // and the handler is never called.
            if (false == noLink)
            {
                var mismatchResourceModel = this.HandledMismatchEventAndReturnMismatchResource(blackboardDidMatch, partialBlackboardMatch);

                if (null != mismatchResourceModel)
                {
                    DataValue dataValue = mismatchResourceModel.GetNewDataValue();

                    // The value is true if either kind of mismatch was seen.
                    dataValue.SetValue(blackboardDidMatch || partialBlackboardMatch);

                    ResourceDataValue resourceDataValue = new ResourceDataValue(mismatchResourceModel) { DataValue = dataValue };

                    updateBlackboardRequestValues.Add(resourceDataValue);
                }

                // The two boolean arguments are swapped relative to the no-link branch below.
                this.Device.UpdateNoLink(updateBlackboardRequestValues, false, true, NoLinkSource.Verification);
            }
            else
            {
                this.Device.UpdateNoLink(updateBlackboardRequestValues, true, false, NoLinkSource.Verification);
            }

            /////////////////////////////////////////////
            // LET HOST KNOW ABOUT INSTRUMENT DETECTION

            return new UpdateBlackboardReply(this.ParentNetworkInterface, this.Device, updateBlackboardRequestValues);
        }
        protected override string ExtraToString()
        {
            return String.Format("Device [{0}]", this.Device.Id);
        }

        /////////////////
        // CONDITION #2

        internal InstrumentMismatchResult ResourceVerificationFailed
        {
            // Private getters mean only this class reads the outcomes, while the internal setters
            // let other classes write them.
            private get { return this.resourceVerificationFailed; }
            set { this.resourceVerificationFailed = value; }
        }
        internal InstrumentMismatchResult ScanVerificationFailed
        {
            private get { return this.scanVerificationFailed; }
            set { this.scanVerificationFailed = value; }
        }

        //////////////////
        // PROPERTIES #1

        protected Device Device
        {
            get { return this.device; }
            private set { this.device = value; }
        }

        /////////////
        // FIELDS #2

        private InstrumentMismatchResult resourceVerificationFailed;
        private InstrumentMismatchResult scanVerificationFailed;

        /////////////
        // FIELDS #3

        private Device device;
    }
}
