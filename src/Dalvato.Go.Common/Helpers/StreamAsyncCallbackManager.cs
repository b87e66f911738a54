using System;
using System.Threading;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>Ends an asynchronous operation that returns nothing (Stream.EndWrite).</summary>
    public delegate void AsyncEnder(IAsyncResult asyncResult);

    /// <summary>Ends an asynchronous operation that returns a count (Socket.EndSend).</summary>
    public delegate int Int32AsyncEnder(IAsyncResult asyncResult);

    /// <summary>
    /// Turns a Begin/End pair into a synchronous call: GetAsyncCallback is given as the callback,
    /// ends the operation with whichever ender was given, and Wait returns once it has (throwing
    /// what the ender threw).
    /// </summary>
    public class StreamAsyncCallbackManager
    {
        public StreamAsyncCallbackManager(AsyncEnder ender, Int32AsyncEnder int32Ender)
        {
            _ender = ender;
            _int32Ender = int32Ender;
        }

        public void GetAsyncCallback(IAsyncResult asyncResult)
        {
            try
            {
                _ender?.Invoke(asyncResult);
                if (_int32Ender != null)
                    _int32Ender(asyncResult);
            }
            catch (Exception e)
            {
                _exception = e;
            }
            finally
            {
                _done.Set();
            }
        }

        public void Wait()
        {
            _done.WaitOne();
            if (_exception != null)
                throw _exception;
        }

        private readonly AsyncEnder _ender;
        private readonly Int32AsyncEnder _int32Ender;
        private Exception _exception;
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
    }
}
