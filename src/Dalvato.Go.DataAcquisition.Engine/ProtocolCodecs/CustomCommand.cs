namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Dalvato.Go.Constants.Enums;

    /// <summary>
    /// A command described by custom patterns: the request pattern builds the frame (the data to
    /// write go in through the environment), the validation pattern checks the reply and the data
    /// pattern takes the data out of it.
    /// </summary>
    public class CustomCommand : CommandCodec
    {
        private readonly NetworkProtocol _protocol;
        private readonly bool _isWrite;

        public CustomCommand(NetworkCoordinates networkCoordinates, NetworkProtocol protocol, bool isWrite,
            CustomPattern requestPattern, CustomPattern replyValidationPattern, CustomPattern dataPattern)
            : base(networkCoordinates)
        {
            _protocol = protocol;
            _isWrite = isWrite;
            RequestPattern = requestPattern;
            ReplyValidationPattern = replyValidationPattern;
            DataPattern = dataPattern;
        }

        public CustomPattern RequestPattern { get; }

        public CustomPattern ReplyValidationPattern { get; }

        public CustomPattern DataPattern { get; }

        public override NetworkProtocol RoutingClass => _protocol;

        protected override bool SpecializedIsTheSameCommandType(CommandCodec test)
        {
            CustomCommand other = (CustomCommand)test;
            return other._protocol == _protocol && other._isWrite == _isWrite && other.RequestPattern.Equals(RequestPattern);
        }

        protected override byte[] BuildFrame(byte[] outgoingDatas)
        {
            return RequestPattern.ProcessSend(new CustomCommandEnvironmentArgs(NetworkCoordinates, _isWrite) { Data = outgoingDatas });
        }

        protected override byte[] ParseFrame(byte[] incomingBytes)
        {
            if (ReplyValidationPattern != null && ReplyValidationPattern.ProcessReceive(new CustomCommandEnvironmentArgs(NetworkCoordinates, _isWrite), incomingBytes) == null)
            {
                return null;
            }

            return DataPattern.ProcessReceive(new CustomCommandEnvironmentArgs(NetworkCoordinates, _isWrite), incomingBytes);
        }
    }
}
