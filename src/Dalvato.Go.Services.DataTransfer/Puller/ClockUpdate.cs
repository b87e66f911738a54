using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Services.DataTransfer.Common;
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
	/// <summary>
	/// Sends the clock update as command 0x30 with the 7-byte date, then returns to the
	/// authenticated client state on either acknowledge.
	/// </summary>
	public class ClockUpdate : PullerRequestState<ClockUpdateRequest>
	{
		#region Constructors

		public ClockUpdate(AbstractDataPuller puller, ClockUpdateRequest request)
			: base(puller, request)
		{
			// Scheduled in the constructor so the update goes out as soon as this state is
			// entered.
			ScheduleSending(0x30, DataTransferState.DateToBytes(Request.Time));
		}

        #endregion
		#region Protected methods

		protected override List<Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors()
		{
			return new List<Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>>
			{
				new Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>(0x11, PositiveAcknoledge),
				new Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>(0x12, NegativeAcknoledge)
			};
		}

		#endregion
		#region Private methods

		/// <summary>
		/// Manage the negative acknowledge for the puller state.
		/// </summary>
		/// <param name="dataPacket">Data.</param>
		/// <param name="startOfData">Data position.</param>
		/// <param name="sizeOfData">Data size.</param>
		/// <returns>Next protocol state.</returns>
		private ProtocolState NegativeAcknoledge(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			// A refusal is not retried; the client just goes back to waiting for requests.
			return new AuthenticatedClient(Puller);
		}

		/// <summary>
		/// Manage the positive acknowledge for the puller state.
		/// </summary>
		/// <param name="dataPacket">Data.</param>
		/// <param name="startOfData">Data position.</param>
		/// <param name="sizeOfData">Data size.</param>
		/// <returns>Next protocol state.</returns>
		private ProtocolState PositiveAcknoledge(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return new AuthenticatedClient(Puller);
		}
		#endregion
	}
}
