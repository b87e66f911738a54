/*
 * Registers the virtual-LAN protocol under ID 0x45, version 0x01, and gives each server session a
 * new RemoteDamState.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.VirtualLan
{
    public class VirtualLANProtocol : Protocol
    {
        public const byte PROTOCOL_ID = 0x45;

        public const byte VERSION = 0x01;

        public VirtualLANProtocol() : base(PROTOCOL_ID, VERSION)
        {

        }

        static VirtualLANProtocol()
        {
            // Runs once before the type is first used, pointing the shared DamRemoteHelpers codec
            // at RemoteDamState's framing.
            DamRemoteHelpers.Decoder = RemoteDamState.PublicDecode;
            DamRemoteHelpers.Encoder = RemoteDamState.PublicEncode;
        }

        protected override ProtocolState SpecializedGetServerInitialState()
        {
            return new RemoteDamState();
        }
    }
}
