namespace Dalvato.Go.Services.DataTransfer.Pull
{
	using System.Collections.Generic;
	using System.Text;
	using BusinessObjects.Connections;
	using Common;
	using Dalvato.Go.Common.DataTypes;

	/// <summary>
	/// After replying to the open request, this state accepts only an authentication request.
	/// </summary>
	public class OpenConnection : DataTransferState
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public OpenConnection(IConnection connection)
		{
		    HasSending = true;
		    var accepted = DataExchangerManager.Exchanger.OpenConnection(connection);
		    // The exchanger's reply string goes out UTF-8 encoded as the payload.
		    ScheduleSending((byte) Command.OpenConnectionToRemote, Encoding.UTF8.GetBytes(accepted));
		}

		/// <summary>
		/// A new state must return the commands it is interested in.
		/// </summary>
		/// <returns>The list of command codes handled in this state by this class.</returns>
		protected override List<Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors()
		{
			return new List<Pair<byte, SpecializedCommandProcessor>>
			{
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.AuthRequest, CommandProcessors.AuthRequest)
			};
		}
	}
}
