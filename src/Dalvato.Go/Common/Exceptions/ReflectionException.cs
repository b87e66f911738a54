/*
 * Defines a sealed ApplicationException whose only constructor takes a message and an inner
 * exception, passing both to the base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dalvato.Go.Common.Exceptions
{
    [SuppressMessage("Microsoft.Design", "CA1032: Implement custom exceptions", Justification = "It's ok to use the default constructor.")]
    [Serializable]
    public sealed class ReflectionException : ApplicationException
    {
        public ReflectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
