using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
    using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

    /// <summary>
    /// A request of an interface's request and reply engine. The engine starts it
    /// (InitializeEngineRequest: the request enqueues its field bus accesses), then asks it for a
    /// reply at every turn (HandleReply) until it gives one; a reply that says the execution is
    /// complete takes the request off the engine. Requests dropped by the engine are cleaned up
    /// (their accesses killed).
    /// </summary>
    public abstract class DamRequest
    {
        /// <summary>
        /// The field bus accesses the request is waiting for.
        /// </summary>
        protected readonly List<FieldBusAccess> _listOfFieldBusAccesses = new List<FieldBusAccess>();

        private readonly object _sync = new object();

        protected DamRequest(NetworkInterface parentNetworkInterface)
        {
            ParentNetworkInterface = parentNetworkInterface;
            Status = DamRequestStatus.NotInitialized;
        }

        public NetworkInterface ParentNetworkInterface { get; }

        /// <summary>
        /// True for the requests of the periodic acquisition, false for single requests.
        /// </summary>
        public bool RequestPeriodicData { get; set; }

        public DamRequestStatus Status { get; private set; }

        public bool IsExecutionCompleted => Status == DamRequestStatus.Processed;

        /// <summary>
        /// Raised with the final reply of the request, before the engine applies it.
        /// </summary>
        public event System.EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<DamReply>> Completed;

        /// <summary>
        /// Starts the request: its accesses are enqueued on the interface.
        /// </summary>
        internal void InitializeEngineRequest()
        {
            lock (_sync)
            {
                _listOfFieldBusAccesses.Clear();
                Status = DamRequestStatus.RequestLoaded;
                CustomizedStartProcessing();
                Status = _listOfFieldBusAccesses.Count == 0 ? DamRequestStatus.EmptyRequest : DamRequestStatus.AwaitingReply;
            }
        }

        /// <summary>
        /// The reply, once the request has one; null while it is still waiting.
        /// </summary>
        internal DamReply HandleReply()
        {
            lock (_sync)
            {
                if (Status == DamRequestStatus.Processed || Status == DamRequestStatus.NotInitialized)
                {
                    return null;
                }

                DamReply reply = FinalizeAndGetReply();
                if (reply != null && reply.IsExecutionComplete)
                {
                    Status = DamRequestStatus.Processed;
                    Completed?.Invoke(this, new Dalvato.Go.Common.DataTypes.EventArgs<DamReply>(reply));
                }

                return reply;
            }
        }

        /// <summary>
        /// Drops the request: its pending accesses are killed.
        /// </summary>
        internal void InitializeCleanup()
        {
            Kill();
        }

        public void Kill()
        {
            lock (_sync)
            {
                foreach (FieldBusAccess access in _listOfFieldBusAccesses)
                {
                    access.Kill();
                }

                CustomizedKill();
                Status = DamRequestStatus.Processed;
            }
        }

        /// <summary>
        /// AllReplyReceived once every access of the request has ended, AwaitingReply before.
        /// </summary>
        protected DamRequestStatus ActionSequence()
        {
            if (_listOfFieldBusAccesses.All(access => access.IsProcessingEnded()))
            {
                Status = DamRequestStatus.AllReplyReceived;
            }

            return Status;
        }

        protected virtual void CustomizedStartProcessing()
        {
        }

        protected abstract DamReply FinalizeAndGetReply();

        protected abstract void CustomizedKill();

        protected virtual string ExtraToString()
        {
            return string.Empty;
        }

        public override string ToString()
        {
            return GetType().Name + " " + ExtraToString();
        }
    }
}
