using System;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Conversion
{
    /// <summary>
    /// Driver slot that forwards values of the expected type to a callback.
    /// </summary>
    internal class CallbackSlot<T> : DriverSlot where T : class, new()
    {
        private readonly Action<T> callback;

        public CallbackSlot(DriverParts parts, int index, Action<T> callback)
            : base(parts, index)
        {
            this.callback = callback;
        }

        public override bool Accepts(object value)
        {
            return InvokeCallback(value);
        }

        /// <summary>
        /// Returns true only when the value is a non-null T and the callback ran with it.
        /// </summary>
        private bool InvokeCallback(object value)
        {
            // Without a callback nothing runs, so every value, matching or not, is refused.
            if (callback == null)
            {
                return false;
            }

            // A null value or one of another type yields null here and is refused without running
            // the callback.
            T typedValue = value as T;
            if (typedValue != null)
            {
                callback(typedValue);
                return true;
            }

            return false;
        }
    }
}
