using System;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Runs an action whose failure must not stop its caller: an exception goes to the given handler, or is dropped.
    /// </summary>
    public static class SafeHelper
    {
        public static void SafeAction(Action action, Action<Exception> onException = null)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                onException?.Invoke(e);
            }
        }
    }
}
