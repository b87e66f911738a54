/*
 * Raised by request parsing when the status line names a verb other than GET, POST or OPTIONS.
 */
using System;

#pragma warning disable 1591

namespace System.Web
{
    internal sealed class NotImplementedRequestException : Exception
    {
        public NotImplementedRequestException()
        {
        }

        public NotImplementedRequestException(string message)
            : base(message)
        {
        }

        public NotImplementedRequestException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
