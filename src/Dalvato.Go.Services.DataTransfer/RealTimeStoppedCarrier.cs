namespace Dalvato.Go.Services.DataTransfer
{
	/// <summary>
	/// Used when real time is stopped: every chunk it returns has empty data, which makes
	/// DataTransferCarrierManager stop on the first one.
	/// </summary>
	internal sealed class RealTimeStoppedCarrier : IRealTimeCarrier, IChunkDispenser<FeedbackChunk>
	{
		/// <summary>
		/// Stops the carrier's resources.
		/// </summary>
		public void Abort()
		{}

		/// <summary>
		/// Provides the data.
		/// </summary>
		/// <returns>Next data chunk.</returns>
		public FeedbackChunk Next()
		{
			return new FeedbackChunk
			{
				Data = string.Empty,
				Id = 1,
				IsLastChunk = true
			};
		}

		/// <summary>
		/// Whether the automatic data acquisitions are running.
		/// This prevents any real time end user operation in some functional context.
		/// </summary>
		public bool AreAcquisitionsRunning
		{
			get { return false; }
		}
	}
}
