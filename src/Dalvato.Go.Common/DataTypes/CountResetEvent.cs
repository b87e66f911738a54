using System;
using System.Threading;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.DataTypes {
	/// <summary>Represents an event that gets set when the intended number of threads wait. At this point, the CountResetEvent resets.</summary>
	public sealed class CountResetEvent {
		readonly int _count;
		/// <summary>The current number of waiting threads yet to wait.</summary>
		int _current;
		readonly AutoResetEvent _event;
		/// <summary>Represents status of the timeout.</summary>
		bool _hasTimedOut;

		/// <summary>Initializes a new instance of the <see cref="Dalvato.Go.Common.DataTypes.CountResetEvent" /> class.</summary>
		/// <param name="count">The intended number of threads.</param>
		public CountResetEvent(int count) {
			_count = _current = Math.Max(1, count);
			_event = new AutoResetEvent(false);
		}

		/// <summary>Signals the <see cref="CountResetEvent" /> to decrease its counting.</summary>
		public void Signal() {
			Interlocked.Decrement(ref _current);
			_event.Set();
		}

		/// <summary>Signals all those waiting.</summary>
		public void SignalAll() {
			_current = 0;
			_event.Set();
		}

		/// <summary>Waits for the intended count to be reached.</summary>
		public void Wait() {
			while (_current > 0)
				_event.WaitOne(Utilities.WaitOneTimeout);
			_current = _count;
		}

		/// <summary>Waits the specified amount of time for the intended count to be reached.</summary>
		/// <param name="timeout">The time to wait before exiting.</param>
		/// <returns><c>true</c> if the specified timeout occurred while waiting, otherwise <c>false</c>.</returns>
		public bool Wait(TimeSpan timeout) {
			_hasTimedOut = false;
			var tout = new Timer(TimeoutElapsed, null, timeout, Awaker.InfiniteTimerPeriod);
			while (_current > 0)
				_event.WaitOne(Utilities.WaitOneTimeout);
			tout.Dispose();
			_current = _count;
			return _hasTimedOut;
		}

		/// <summary>Timeout callback.</summary>
		/// <param name="state">State.</param>
		void TimeoutElapsed(object state) {
			_hasTimedOut = true;
			SignalAll();
		}
	}
}
