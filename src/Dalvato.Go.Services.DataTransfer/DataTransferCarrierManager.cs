namespace Dalvato.Go.Services.DataTransfer
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Dalvato.Go.Common.Watchdog;
	using Constants;
	using Trace;

	/// <summary>
	/// Manages a data transfer carrier through successive chunks.
	/// The given carrier is then completely under the control of the manager.
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "SA1025 think that Own() and Duplicate() are different.", Scope = "type", Target = "Dalvato.Go.Services.DataTransfer.DataTransferCarrierManager`1")]
	public class DataTransferCarrierManager<T> : IDisposable where T : Chunk
	{
		/// <summary>
		/// Default number of milliseconds of sleep time in the main loop.
		/// </summary>
		private const int DefaultThreadSleepInMilliseconds = 100;

		/// <summary>
		/// End-of-life function.
		/// </summary>
		/// <returns>Nothing especial (but has to be int for watchdog compatibility).</returns>
		private int Closer()
		{
			// Tolerates a null carrier, since the constructor accepts one without checking.
			_carrier?.Abort();
			return 0;
		}

		/// <summary>
		/// Synchronization for the chunk accesses.
		/// </summary>
		private readonly object _chunkSync = new object();

		/// <summary>
		/// Road to the client on which chunks are to be sent.
		/// </summary>
		private readonly IChunkDispenser<T> _carrier;

		/// <summary>
		/// Current chunk.
		/// </summary>
		private T _currentChunk;

		/// <summary>
		/// Main loop of the protocol.
		/// </summary>
		private readonly Dalvato.Go.Common.Watchdog.WatchdoggedThread _main;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="carrier">The data transfer carrier the future consumer of the chunks.</param>
		public DataTransferCarrierManager(IChunkDispenser<T> carrier)
		{
			// The carrier must be assigned before the thread starts, because MainLoop reads it on
			// the watchdog thread.
			_carrier = carrier;
			_main = new Dalvato.Go.Common.Watchdog.WatchdoggedThread(MainLoop, null, Closer, "Data Transfer carrier manager");
			// Starting here means chunks begin to be fetched as soon as the manager exists.
			_main.Start();
		}

		/// <summary>
		/// Stops the data transfer manager, and indirectly the carrier (if it is still running).
		/// </summary>
		public void Abort()
		{
			_main?.Abort();
		}

		/// <summary>
		/// Implements dispose pattern.
		/// </summary>
		public void Dispose()
		{
			// The carrier is aborted directly first, then the thread; clearing the chunk makes
			// CurrentChunk return null afterwards.
			Closer();
			Abort();
			_currentChunk = null;
		}

		/// <summary>
		/// Skips to the next available chunk. Such a chunk may be not available at once, so this method forwards the problem to the CurrentChunk property.
		/// </summary>
		public void Next()
		{
			lock (_chunkSync)
			{
				// Emptying the slot is what makes MainLoop fetch the next chunk on its following
				// pass, up to 100 ms later.
				_currentChunk = null;
			}
		}

		/// <summary>
		/// Gets the current chunk under treatment.
		/// </summary>
		public T CurrentChunk
		{
			[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "<Pending>")]
			get
			{
				lock (_chunkSync)
					return _currentChunk;
			}
		}

		/// <summary>
		/// Loop that manages the chunks sending.
		/// </summary>
		/// <returns>The time in milliseconds to wait before the next call (passed to the watchdog).</returns>
		private int MainLoop()
		{
			bool empty;
			
			lock (_chunkSync)
				empty = (_currentChunk == null);

			if (empty)
			{
				// Fetched outside the lock so a slow carrier does not block readers of
				// CurrentChunk.
				var newChunk = _carrier.Next();
				// A non-null chunk with null or empty data marks the end: carrier and thread are
				// stopped, yet the chunk is still published so the consumer sees it. A null chunk
				// leaves the slot empty and is retried.
				if (newChunk != null && string.IsNullOrEmpty(newChunk.Data))
				{
					Closer();
					Abort();
				}

				lock (_chunkSync)
					_currentChunk = newChunk;
			}

			return DefaultThreadSleepInMilliseconds;
		}
	}
}
