/*
 * Disposable wrappers around Monitor for use in using blocks. PadLock waits until it holds the
 * lock, while TryPadLock tries once or up to a timeout and reports the outcome through
 * HasBeenLocked. Both keep the object only when the lock was taken, so Dispose releases only what
 * was acquired.
 */
using System;
using System.Threading;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.Helpers
{
    public class PadLock : IDisposable
    {
        private readonly bool _hasBeenLocked;
        private object _lockObject;

        public PadLock(object obj)
        {
            Monitor.Enter(obj, ref _hasBeenLocked);
            _lockObject = _hasBeenLocked ? obj : null;
        }

        public void Dispose()
        {
            if (_hasBeenLocked)
                Monitor.Exit(_lockObject);
            _lockObject = null;
        }
    }

    public class TryPadLock : IDisposable
    {
        private readonly bool _hasBeenLocked;
        private object _lockObject;

        public TryPadLock(object obj, TimeSpan timeout)
        {
            // With a timeout it waits at most that long, whereas the single-argument overload
            // below returns at once if the lock is busy.
            Monitor.TryEnter(obj, timeout, ref _hasBeenLocked);
            _lockObject = _hasBeenLocked ? obj : null;
        }

        public TryPadLock(object obj)
        {
            Monitor.TryEnter(obj, ref _hasBeenLocked);
            _lockObject = _hasBeenLocked ? obj : null;
        }

        public bool HasBeenLocked
        {
            get { return _hasBeenLocked; }
        }

        public void Dispose()
        {
            if (_hasBeenLocked)
                Monitor.Exit(_lockObject);
            _lockObject = null;
        }
    }
}
