namespace Dalvato.Go.Services.DataTransfer.Common
{
	using System.Collections.Generic;
	using BusinessObjects.Settings.GenericSettings;
	using Dalvato.Go.Common.DataTypes;
	using Dalvato.Go.Services.Common;
	using Constants;
	using Pull;

	/// <summary>
	/// Processors of the commands of the protocol.
	/// 
	/// Processor must:
	/// -  Check the preconditions.
	/// -  Do the job.
	/// -  Manage the post-conditions for the time being.
	/// -  If a transmission is necessary, set up a registration for sending.
	/// -  Return the new state of the protocol.
	/// </summary>
	public static class CommandProcessors
	{
		/// <summary>
		/// Processor of the AUTH_REQUEST command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		public static ProtocolState AuthRequest(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return sizeOfData != 0 ? (ProtocolState)new Disconnect() : new AuthenticationChallenge();
		}

		/// <summary>
		/// Generic handler for data configured with an XML.
		/// </summary>
		/// <param name="dispensingDelegate">Function to execute to actually respond to the query.</param>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <typeparam name="T">For type checking.</typeparam>
		/// <returns>AuthenticatedIdle(ACK or NACK) or an appropriate next state.</returns>
		public static ProtocolState GenericDispenserHandler<T>(DispensingDelegate<T> dispensingDelegate, byte[] dataPacket, int startOfData, int sizeOfData)
			where T : Chunk
		{
			string xml;
			byte flags;

			if (!ExtractXml(dataPacket, startOfData, sizeOfData, out xml, out flags))
				return new AuthenticatedIdle(CommandCodes.Error);

			IChunkDispenser<T> result = null;
			if (dispensingDelegate != null)
				result = dispensingDelegate(xml);

			return result != null ? ManageDispenser(result, flags) : new AuthenticatedIdle(CommandCodes.Error);
		}

		/// <summary>
		/// List container of the callbacks for each commands in the normal DataTransfer mode.
		/// Quoted in the <see cref="Pull.AuthenticatedIdle"/> state.
		/// </summary>
		/// <returns>List of command codes and respective processors.</returns>
		public static List<Pair<byte, SpecializedCommandProcessor>> GetIdleList()
		{
			return new List<Pair<byte, SpecializedCommandProcessor>>
			{
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.DataRequest, DataRequest),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.UpdateClock, UpdateClock),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.RealTimeRequest, RealTimeRequest),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.ConfigureRealTime, ConfigureRealTime),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.GetConfiguration, GetConfiguration),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.ReadParameters, ReadParameters),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.WriteParameters, WriteParameters),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.ExecuteCommands, ExecuteCommands),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.ReadValues, ReadValues),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.WriteValues, WriteValues),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.GetSystemInfo, GetSystemInfo),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.KeepAlive, KeepAlive),
				new Pair<byte, SpecializedCommandProcessor>((byte) Command.ConfigurationChangeRequest, ConfigurationChangeRequest)
			};
		}
		
		/// <summary>
		/// Processor for the CC_REQUEST command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState ConfigurationChangeRequest(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			DispensingDelegate<FeedbackChunk> chunkDispenser = DataExchangerManager.Exchanger.ConfigurationChange;
			return GenericDispenserHandler(chunkDispenser, dataPacket, startOfData, sizeOfData);
		}

		/// <summary>
		/// Processor of the KEEPALIVE command when not authenticated(means that the communication is not open for now).
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method implements a framework's design.")]
		public static ProtocolState KeepAliveNotAuthenticated(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return new JustConnected();
		}

		/// <summary>
		/// Processor of the RT_SHORTCUT command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <returns>The next state of the protocol.</returns>
		public static ProtocolState RealTimeDataShortcut(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			if (!GenericSettings.AllowUnAuthenticatedRealTime || sizeOfData != 1)
				return new Disconnect();

			// Other parameters than flags doesn't matter for real-time requests.
			return RealTimeRequestCore(dataPacket, startOfData, sizeOfData, false);
		}

		/// <summary>
		/// Processor for the CONFIG_REALTIME command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState ConfigureRealTime(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			string xml;
			byte flags;

			// We won't reply with this flag.
			if (!ExtractXml(dataPacket, startOfData, sizeOfData, out xml, out flags))
				return new AuthenticatedIdle(CommandCodes.Error);

			var result = DataExchangerManager.Exchanger.ConfigureRealTimeData(xml);
			if (!result.IsWellFormed)
				return new AuthenticatedIdle(CommandCodes.Error);

			return result.IsEmpty
				? new AuthenticatedIdle(CommandCodes.Error, new byte[] { 2 /* No data available */ }) 
				: new AuthenticatedIdle(CommandCodes.Acknowledge);
		}

		/// <summary>
		/// Processor for the DATA_REQUEST command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <returns>The next state of the protocol.</returns>
		private static ProtocolState DataRequest(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			if (!ProximitySentinel.GrantDataTransferAuthorization())
			{
				Dalvato.Go.Trace.Tracer.Trace(
					Dalvato.Go.Trace.TraceScopeExtender.Scope(Dalvato.Go.Trace.TraceLevel.Info, TraceScopes.Services),
					string.Format(
						System.Globalization.CultureInfo.InvariantCulture,
						"Historical data request has been ignored: minimum interval of {0} is not yet elapsed.",
						GenericSettings.DataTransferHistoricalRequestsMinimumInterval.Value));
				return new Disconnect();
			}

			return GenericDispenserHandler(DataExchangerManager.Exchanger.GetHistoricalData, dataPacket, startOfData, sizeOfData);
		}

		/// <summary>
		/// Processor for the EXECUTE_COMMANDS command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState ExecuteCommands(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return GenericDispenserHandler(DataExchangerManager.Exchanger.ExecuteCommands, dataPacket, startOfData, sizeOfData);
		}

		/// <summary>
		/// Extracts an XML string from a data block sent by the user.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <param name="xml">XML string extracted (if satisfactory) out of the parameter's preamble.</param>
		/// <param name="flags">The flags read in the data packet.</param>
		/// <returns>
		///   <code>true</code> if the extraction succeeded.
		///   </returns>
		private static bool ExtractXml(byte[] dataPacket, int startOfData, int sizeOfData, out string xml, out byte flags)
		{
			flags = 0;
			xml = null;

			// At least the flags byte must be present inside the packet.
			if (dataPacket == null || sizeOfData < 1 || startOfData < 0 || startOfData > dataPacket.Length - sizeOfData)
				return false;

			flags = dataPacket[startOfData];

			// -1 : Flags must be excluded.
			var toBeDecoded = new byte[sizeOfData - 1];
			System.Array.Copy(dataPacket, startOfData + 1, toBeDecoded, 0, sizeOfData - 1);
			
			if ((flags & 4) != 0)
			{
				toBeDecoded = DataTransferState.Decompress(toBeDecoded);
				if (toBeDecoded == null)
					return false;
			}

			int consumedBytes = 0;
			xml = Go.Common.Helpers.StringHelper.Utf8ToString(toBeDecoded, ref consumedBytes);
			return xml != null;
		}

		/// <summary>
		/// Processor for the GET_CONFIGURATION command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState GetConfiguration(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return GenericDispenserHandler(DataExchangerManager.Exchanger.GetConfiguration, dataPacket, startOfData, sizeOfData);
		}

		/// <summary>
		/// Processor for the GET_SYSTEM_INFO command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState GetSystemInfo(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return GenericDispenserHandler(DataExchangerManager.Exchanger.GetSystemInfo, dataPacket, startOfData, sizeOfData);
		}

		/// <summary>
		/// Processor for the KEEPALIVE command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <returns>The next state of the protocol.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method implements a framework's design.")]
		private static ProtocolState KeepAlive(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return new AuthenticatedIdle(CommandCodes.NoAcknowledge);
		}

		/// <summary>
		/// Manages a query for a protocol chunk.
		/// </summary>
		/// <param name="dispenser">The chunk producer.</param>
		/// <param name="flags">The type of the data transfer.</param>
		/// <typeparam name="T">The type of the chunk (constrainted in <see cref="Chunk"/>).</typeparam>
		/// <returns>The next state of the protocol.</returns>
		private static ProtocolState ManageDispenser<T>(IChunkDispenser<T> dispenser, byte flags)
			where T : Chunk
		{
			if (dispenser == null)
				return new AuthenticatedIdle(CommandCodes.Error);

			ChunkState state = ChunkState.None;
			if ((flags & 2) != 0)
				state = ChunkState.IsReplyCompressed;

			return new ChunkTransmission<T>(dispenser, state, true);
		}

		/// <summary>
		/// Processor for the READ_PARAMETERS command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState ReadParameters(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return GenericDispenserHandler(DataExchangerManager.Exchanger.ReadParameters, dataPacket, startOfData, sizeOfData);
		}

		/// <summary>
		/// Processor for the READ_VALUES command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState ReadValues(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return GenericDispenserHandler(DataExchangerManager.Exchanger.ReadValues, dataPacket, startOfData, sizeOfData);
		}

		/// <summary>
		/// Processor for the RT_REQUEST command, when the client is anyway authenticated.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <returns>The next state of the protocol.</returns>
		private static ProtocolState RealTimeRequest(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return RealTimeRequestCore(dataPacket, startOfData, sizeOfData, true);
		}

		/// <summary>
		/// Processing using shared logic among the plain authenticated request as well as the shortcut.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <param name="authenticated">Whether this processing is being dealt to an authenticated user.</param>
		private static ProtocolState RealTimeRequestCore(IList<byte> dataPacket, int startOfData, int sizeOfData, bool authenticated)
		{
			// Real time data can be refused eventually.
			if (!ProximitySentinel.GrantRealTimeAuthorization() || (sizeOfData != 1))
			{
				if (authenticated)
					return new AuthenticatedIdle(CommandCodes.Error, new byte[] {1});

				return new Disconnect();
			}

			var flags = dataPacket[startOfData];

			var carrier = DataExchangerManager.Exchanger.GetRealTimeData();
			if (carrier == null)
			{
				if (authenticated)
					return new AuthenticatedIdle(CommandCodes.Error, new byte[] { 17 });

				return new Disconnect();
			}

			var state = ChunkState.None;
			if ((flags & 2) != 0)
				state = ChunkState.IsReplyCompressed;

			if (!carrier.AreAcquisitionsRunning)
			{
				state |= ChunkState.AutoAcquisitionsStopped;
				carrier.Abort();
				carrier = new RealTimeStoppedCarrier();
			}

			return new ChunkTransmission<FeedbackChunk>((IChunkDispenser<FeedbackChunk>) carrier, state, authenticated);
		}

		/// <summary>
		/// Processor for the UPDATE_CLOCK command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		/// <returns>The next state of the protocol.</returns>
		private static ProtocolState UpdateClock(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			var dateTime = DataTransferState.BytesToDateTime(dataPacket, startOfData);
			if (!dateTime.HasValue || !DataExchangerManager.Exchanger.SetTime(dateTime.Value))
				return new AuthenticatedIdle(CommandCodes.Error, new byte[] {17});

			return new AuthenticatedIdle(CommandCodes.Acknowledge);
		}

		/// <summary>
		/// Processor for the WRITE_PARAMETERS command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState WriteParameters(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			return GenericDispenserHandler(DataExchangerManager.Exchanger.WriteParameters, dataPacket, startOfData, sizeOfData);
		}

		/// <summary>
		/// Processor for the WRITE_VALUES command.
		/// </summary>
		/// <param name="dataPacket">The full data buffer to parse.</param>
		/// <param name="startOfData">The information relating to start of the data in the data packet.</param>
		/// <param name="sizeOfData">The information relating to size of the data in the data packet.</param>
		private static ProtocolState WriteValues(byte[] dataPacket, int startOfData, int sizeOfData)
		{
			string xml;
			byte flags;

			// We won't reply with this flag.
			if (!ExtractXml(dataPacket, startOfData, sizeOfData, out xml, out flags))
				return new AuthenticatedIdle(CommandCodes.Error, new byte[] {3});

			var result = DataExchangerManager.Exchanger.WriteValues(xml);
			Dalvato.Go.Trace.Tracer.Trace(Dalvato.Go.Trace.TraceScopeExtender.Scope(Dalvato.Go.Trace.TraceLevel.Detailed, TraceScopes.Services), result ? "Values have been written." : "Values have not been written.");

			return !result
				? new AuthenticatedIdle(CommandCodes.Error, new byte[] {3})
				: new AuthenticatedIdle(CommandCodes.Acknowledge);
		}
	}
}
