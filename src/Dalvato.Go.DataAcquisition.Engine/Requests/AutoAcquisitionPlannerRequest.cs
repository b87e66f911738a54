using System.Collections.Generic;
using System.Diagnostics;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// One loop of an interface's automatic acquisition: a resource reading for every registered
    /// device with a driver. Once they are all completed its reply closes the loop, and the
    /// interface plans the next one while it is acquiring.
    /// </summary>
    internal class AutoAcquisitionPlannerRequest : PlannerRequest
    {
        private readonly Stopwatch _loopTime = new Stopwatch();

        public AutoAcquisitionPlannerRequest(NetworkInterface parentNetworkInterface, uint id, uint acquisitionDeviceConfigGlobalPeriodSeconds)
            : base(parentNetworkInterface)
        {
            Id = id;
            AcquisitionDeviceConfigGlobalPeriodSeconds = acquisitionDeviceConfigGlobalPeriodSeconds;
        }

        public uint Id { get; }

        /// <summary>
        /// The least time between the starts of two loops.
        /// </summary>
        public uint AcquisitionDeviceConfigGlobalPeriodSeconds { get; }

        protected override List<DamRequest> GeneratePlannedRequests()
        {
            _loopTime.Restart();
            var requests = new List<DamRequest>();
            foreach (Device device in ParentNetworkInterface.GetRegisteredDevices())
            {
                if (device.Driver != null)
                {
                    requests.Add(device.CreateAcquisitionRequest());
                }
            }

            return requests;
        }

        protected override DamReply FinalizeAndGetReply()
        {
            if (!ArePlannedRequestsCompleted())
            {
                return null;
            }

            // The loop ends no sooner than its period.
            if (_loopTime.ElapsedMilliseconds < AcquisitionDeviceConfigGlobalPeriodSeconds * 1000L)
            {
                return null;
            }

            return new AutoAcquisitionLoopReply(ParentNetworkInterface, this, (uint)_loopTime.ElapsedMilliseconds);
        }

        protected override string ExtraToString()
        {
            return "Id " + Id;
        }
    }
}
