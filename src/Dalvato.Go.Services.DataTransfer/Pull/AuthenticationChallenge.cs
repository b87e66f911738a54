namespace Dalvato.Go.Services.DataTransfer.Pull
{
	using System;
	using System.Collections.Generic;
	using System.Security.Cryptography;
	using Common;
	using Dalvato.Go.Common.DataTypes;
	using Dalvato.Go.Common.Helpers;
	using Dalvato.Go.Constants;
	using Dalvato.Go.Services.Common;
	using Dalvato.Go.Trace;

	public class AuthenticationChallenge : DataTransferState
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public AuthenticationChallenge()
		{
			// A fresh challenge per state instance, sent at once and kept to check the reply
			// against.
			_challenge = Challenge.Generate();
			ScheduleSending((byte) Command.AuthChallenge, _challenge);
		}

		/// <summary>
		/// A new state must return the commands it is interested in.
		/// </summary>
		/// <returns>The list of command codes handled in this state by this class and their processors.</returns>
		protected override List<Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors()
		{
			return new List<Pair<byte, SpecializedCommandProcessor>>
			{
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.AuthResponse, AuthResponse)
			};
		}

		/// <summary>
		/// Minimum size of a data packet for this command.
		/// </summary>
		private const int MinimumDataSize = 21;

		/// <summary>
		/// Expected size of a correct cryptographic response.
		/// </summary>
		private const int SizeOfResponse = 20;

		/// <summary>
		/// A challenge random sequence of bytes.
		/// </summary>
		private readonly byte[] _challenge;

		/// <summary>
		/// Analyzes the response of the client when the authentication is requested.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <returns>The next state if no error happens, this state otherwise.</returns>
		private ProtocolState AuthResponse(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			// Expected layout: a 20-byte response, then a zero-terminated user name, so at least
			// 21 bytes with the last one zero.
			if (sizeOfData < MinimumDataSize || dataPacket[startOfData + sizeOfData - 1] != 0)
				return new Disconnect();

			var offset = startOfData + SizeOfResponse;
			// Any bytes after the decoded name make the size check below fail, which disconnects.
			var username = BytesToString(dataPacket, offset, out int decodedCharacters);
			// Normally the passed string is 0-terminated.
			if ((MinimumDataSize + decodedCharacters - 1) != sizeOfData)
				return new Disconnect();

			bool userExists;
			byte[] password;
			// An unknown user and a wrong response both end in Disconnect; only the trace text
			// differs.
			DataExchangerManager.Exchanger.GetPassword(username, out password, out userExists);
			if (!userExists)
			{
				Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.Services), "User has no permission to access the Data Transfer functionality.");
				return new Disconnect();
			}

			// SHA-1 always yields 20 bytes, which is why SizeOfResponse is 20.
			var ciphered = ByteConversions.Merge(_challenge, password);
			var hash = SHA1.Create().ComputeHash(ciphered);

			var responseFromClient = new byte[SizeOfResponse];
			// The client's digest is the first 20 bytes of the data, ahead of the user name.
			Array.Copy(dataPacket, startOfData, responseFromClient, 0, SizeOfResponse);

			// On a match the acknowledge is sent by the idle state's constructor.
			if (ByteConversions.Compare(hash, responseFromClient))
				return new AuthenticatedIdle(CommandCodes.Acknowledge);
			
			Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.Services), "Wrong password.");
			return new Disconnect();
		}
	}
}
