namespace Dalvato.Go.Services.DataTransfer.Pull
{
	using System.Collections.Generic;
	using Common;
	using Dalvato.Go.Common.DataTypes;

	/// <summary>
	/// Initial server state: before authentication only an auth request, the real-time shortcut and
	/// an unauthenticated keep-alive are accepted.
	/// </summary>
	public class JustConnected : DataTransferState
	{
		/// <summary>
		/// A new state must return the commands it is interested in.
		/// </summary>
		/// <returns>The list of command codes handled in this state by this class.</returns>
		protected override List<Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors()
		{
			return new List<Pair<byte, SpecializedCommandProcessor>>
			{
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.AuthRequest, CommandProcessors.AuthRequest),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.RealTimeRequestShortcut, CommandProcessors.RealTimeDataShortcut),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.KeepAliveNotAuthenticated, CommandProcessors.KeepAliveNotAuthenticated)
			};
		}
	}
}
