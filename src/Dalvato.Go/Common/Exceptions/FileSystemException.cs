using System;
using System.Diagnostics.CodeAnalysis;

namespace Dalvato.Go.Common.Exceptions
{
    /// <summary>
    /// Every constructor requires a message, and none is parameterless; the CA1032 suppression
    /// accepts the missing standard constructors. Callers of the two-string overload must put any
    /// detail they need kept into the first string.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032: Implement custom exceptions", Justification = "It's ok to use the default constructor.")]
    public class FileSystemException : Exception
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="messaage">The message that describes the error.</param>
        public FileSystemException(string messaage) : base(messaage)
        {
        }

        /// <summary>
        /// Construct a FileSystemException where eventually one of the arguments can't be found.
        /// </summary>
        /// <param name="message1">The message that describes the error.</param>
        /// <param name="message2">An additional detail; it is not kept.</param>
        public FileSystemException(string message1, string message2) : base(message1)
        {
        }

        /// <summary>
        /// Construct a FileSystemException due to invalid operation.
        /// </summary>
        /// <param name="message">The object with unuxpected behavior.</param>
        /// <param name="innerException">The inner exception.</param>
        public FileSystemException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
