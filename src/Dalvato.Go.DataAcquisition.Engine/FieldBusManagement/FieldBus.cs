namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    using System.Collections.Generic;

    /// <summary>
    /// The physical field bus of a network interface: it sends the frame of a field bus access
    /// and sets what came back on the access.
    /// </summary>
    public abstract class FieldBus
    {
        /// <summary>
        /// Sends the access's frame and, for buses that answer at once, sets its reply and status.
        /// </summary>
        public abstract void Send(FieldBusAccess streamToBeSent);

        /// <summary>
        /// Collects the replies of accesses sent earlier, for buses that answer later.
        /// </summary>
        public abstract void AsynchronousReceive(List<FieldBusAccess> listOfAwaitingStreams);

        public abstract bool PatchedSetup();

        public abstract void Destroy();

        /// <summary>
        /// The longest one access may take, from the reply timeout and the polling time.
        /// </summary>
        public abstract uint WorstCaseTimeExtimation(uint timeout, uint pollingTime);

        internal abstract void ResetInternalState();

        internal abstract TimingPolicy SynchronizationPolicy { get; }

        internal abstract uint ProcessingOverhead { get; }
    }
}
