/*
 * Second step of the puller's authentication: from the challenge and the puller's Password and
 * User it builds a response, schedules it under the AuthenticationResponse code, then waits for an
 * acknowledge. A positive acknowledge moves on to AuthenticatedClient. A negative one starts over
 * with a fresh AuthenticationRequest, so a failed login repeats the challenge exchange.
 */
using System;
using System.Security.Cryptography;

using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer.Common;
using PairSpecializedCommandProcessor = Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>;
using PairSpecializedCommandProcessorList = System.Collections.Generic.List<Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>>;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class AuthenticationResponse : PullerState
    {
        public AuthenticationResponse(byte[] challenge, AbstractDataPuller puller)
            : base(puller)

        {
            var response = ComputeResponse(challenge, puller.Password, puller.User);

            ScheduleSending(CommandCodes.AuthenticationResponse, response);
        }

        /// <summary>
        /// The response is SHA-1 of the challenge followed by SHA-1 of the UTF-8 password, then the
        /// UTF-8 user name, then one zero byte left at the array default. Example: a 16-byte
        /// challenge gives a 36-byte input to the second hash, and user "bob" gives 20 + 3 + 1 = 24
        /// bytes.
        /// </summary>
        private static byte[] ComputeResponse(byte[] challenge, string password, string user)
        {
            // Password is converted to byte[]
            var pswd = System.Text.Encoding.UTF8.GetBytes(password);

            // create crypto service provider object of type SHA1
            var cryptoServiceProvider = SHA1.Create();
            // Hash of password is generated
            var hashOfPwd = cryptoServiceProvider.ComputeHash(pswd);

            // Hash of password and challenge is generated
            var all = new byte[challenge.Length + hashOfPwd.Length];
            // Challenge bytes come first, then the 20-byte password hash.
            Array.Copy(challenge, all, challenge.Length);
            Array.Copy(hashOfPwd, 0, all, challenge.Length, hashOfPwd.Length);
            var md = cryptoServiceProvider.ComputeHash(all);

            var name = System.Text.Encoding.UTF8.GetBytes(user);

            var totalResponse = new byte[md.Length + name.Length + 1];
            Array.Copy(md, totalResponse, md.Length);
            Array.Copy(name, 0, totalResponse, md.Length, name.Length);

            return totalResponse;
        }

        protected override PairSpecializedCommandProcessorList GetCommandProcessors()
        {
            return new PairSpecializedCommandProcessorList
                   {
                       new PairSpecializedCommandProcessor(CommandCodes.PositiveAcknowledge, PositiveAcknowledge),
                       new PairSpecializedCommandProcessor(CommandCodes.NegativeAcknowledge, NegativeAcknowledge)
                   };
        }

        private ProtocolState NegativeAcknowledge(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            // Rejection restarts the handshake rather than ending the session.
            return new AuthenticationRequest(Puller);
        }

        private ProtocolState PositiveAcknowledge(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            return new AuthenticatedClient(Puller);
        }
    }
}
