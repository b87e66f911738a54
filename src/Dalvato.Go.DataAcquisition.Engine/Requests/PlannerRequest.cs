using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// A request that plans other requests: when the engine starts it, it generates its planned
    /// requests and sends them to its interface; a subclass gives its reply once they are all
    /// completed.
    /// </summary>
    public abstract class PlannerRequest : DamRequest
    {
        private List<DamRequest> _plannedRequests = new List<DamRequest>();

        protected PlannerRequest(NetworkInterface parentNetworkInterface)
            : base(parentNetworkInterface)
        {
        }

        protected abstract List<DamRequest> GeneratePlannedRequests();

        protected override void CustomizedStartProcessing()
        {
            _plannedRequests = GeneratePlannedRequests() ?? new List<DamRequest>();
            foreach (DamRequest request in _plannedRequests)
            {
                ParentNetworkInterface.SendDamRequest(request);
            }
        }

        /// <summary>
        /// True once every planned request has given its final reply.
        /// </summary>
        protected bool ArePlannedRequestsCompleted()
        {
            return _plannedRequests.All(request => request.IsExecutionCompleted);
        }

        protected override void CustomizedKill()
        {
            foreach (DamRequest request in _plannedRequests)
            {
                request.Kill();
            }
        }
    }
}
