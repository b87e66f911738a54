using System;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Operations
{
    /// <summary>
    /// Passes a Modbus frame received by the supervisor's Modbus TCP slave through to the field
    /// bus of an interface, as it is, and gives back the frame the device answered (TunnelUsed;
    /// the tunnel is dead when nothing came back).
    /// </summary>
    public class TunnelModbusTcpHandler : ITunnelOperationHandler
    {
        private readonly IDaNetworkInterface _networkInterface;
        private readonly byte[] _request;

        public TunnelModbusTcpHandler(IDaNetworkInterface networkInterface, byte[] request)
        {
            _networkInterface = networkInterface;
            _request = request;
        }

        public event EventHandler<TunnelingExecutionEventArgs> TunnelUsed;

        public void UseTunnel()
        {
            if (!(_networkInterface is NetworkInterface networkInterface) || _request == null || _request.Length == 0)
            {
                TunnelUsed?.Invoke(this, new TunnelingExecutionEventArgs(false, null));
                return;
            }

            var request = new TunnelRequest(networkInterface, _request);
            request.Completed += (sender, e) => TunnelUsed?.Invoke(this, new TunnelingExecutionEventArgs(request.Response != null, request.Response));
            networkInterface.AddInstantRequest(request);
        }

        /// <summary>
        /// One tunnelled frame on the field bus.
        /// </summary>
        private class TunnelRequest : DamRequest
        {
            private readonly byte[] _frame;
            private FieldBusAccess _access;

            public TunnelRequest(NetworkInterface parentNetworkInterface, byte[] frame)
                : base(parentNetworkInterface)
            {
                _frame = frame;
            }

            public byte[] Response { get; private set; }

            protected override void CustomizedStartProcessing()
            {
                _access = ParentNetworkInterface.EnqueueFieldBusAccess(new TunnelCodec(_frame), null, PriorityQueueLevel.InstantAction, null, "Modbus TCP tunnel");
                _listOfFieldBusAccesses.Add(_access);
            }

            protected override DamReply FinalizeAndGetReply()
            {
                if (ActionSequence() != DamRequestStatus.AllReplyReceived)
                {
                    return null;
                }

                Response = _access.ReceivedBytes;
                return new EmptyDamReply(ParentNetworkInterface);
            }

            protected override void CustomizedKill()
            {
            }
        }

        /// <summary>
        /// A codec that sends the frame it is given and takes any reply as it comes.
        /// </summary>
        private class TunnelCodec : CommandCodec
        {
            private readonly byte[] _frame;

            public TunnelCodec(byte[] frame)
                : base(new ModbusNetworkCoordinates(frame[0]))
            {
                _frame = frame;
            }

            public override NetworkProtocol RoutingClass => NetworkProtocol.Modbus;

            protected override bool SpecializedIsTheSameCommandType(CommandCodec test) => false;

            protected override byte[] BuildFrame(byte[] outgoingDatas) => _frame;

            protected override byte[] ParseFrame(byte[] incomingBytes) => incomingBytes;
        }
    }
}
