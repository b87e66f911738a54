namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

    /// <summary>
    /// One exchange on the field bus: the frame a codec builds for a device, sent by the
    /// interface's bus, and the bytes received back. It ends when the bus has received a reply,
    /// has given up, or the access is killed.
    /// </summary>
    public class FieldBusAccess
    {
        public enum NetworkStatus
        {
            NotSent,
            SentWasSuccessfull,
            ReceiveWasSuccessful,
            ReceiveWasUnsuccessful,
            Killed
        }

        /// <summary>
        /// The state of the access, as the bus sets it.
        /// </summary>
        public class AccessStatus
        {
            public NetworkStatus CoreStatus { get; set; } = NetworkStatus.NotSent;

            /// <summary>
            /// True once a reply was received.
            /// </summary>
            public bool DidReceiveSomething()
            {
                return CoreStatus == NetworkStatus.ReceiveWasSuccessful;
            }
        }

        public FieldBusAccess(CommandCodec codec, byte[] outgoingData, PriorityQueueLevel priorityLevel, Device device, string description, TimeOut timeOut)
        {
            Codec = codec;
            OutgoingData = outgoingData;
            PriorityLevel = priorityLevel;
            Device = device;
            Description = description;
            TimeOut = timeOut;
        }

        public CommandCodec Codec { get; }

        public byte[] OutgoingData { get; }

        public PriorityQueueLevel PriorityLevel { get; }

        public Device Device { get; }

        public string Description { get; }

        public TimeOut TimeOut { get; }

        public AccessStatus Status { get; } = new AccessStatus();

        public RoutingProtocol RoutingProtocol { get; set; }

        public SerialPortSettings SerialSettings { get; set; }

        /// <summary>
        /// How many times the access is sent again when no valid reply comes back.
        /// </summary>
        public uint RetryCount { get; set; }

        /// <summary>
        /// The frame to send: the codec's request for the outgoing data.
        /// </summary>
        public byte[] SentBytes => Codec.EncodeRequest(OutgoingData);

        /// <summary>
        /// The reply frame, null when nothing (valid) came back.
        /// </summary>
        public byte[] ReceivedBytes { get; set; }

        public bool IsProcessingEnded()
        {
            return Status.CoreStatus == NetworkStatus.Killed
                || Status.CoreStatus == NetworkStatus.ReceiveWasUnsuccessful
                || Status.CoreStatus == NetworkStatus.ReceiveWasSuccessful
                || (Status.CoreStatus == NetworkStatus.SentWasSuccessfull && ReceivedBytes == null && TimeOut != null && TimeOut.IsElapsed());
        }

        public void Kill()
        {
            if (!IsProcessingEnded())
            {
                Status.CoreStatus = NetworkStatus.Killed;
            }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
