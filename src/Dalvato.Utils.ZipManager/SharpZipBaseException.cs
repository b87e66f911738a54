using System;

namespace Dalvato.Utils.ZipManager
{
    /// <summary>
    /// Root of the exceptions raised by this zip library, so callers can catch every zip failure
    /// with one handler while other application errors pass through.
    /// </summary>
    public class SharpZipBaseException : ApplicationException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SharpZipBaseException"/> class.
        /// </summary>
        public SharpZipBaseException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharpZipBaseException"/> class with a specified error message.
        /// </summary>
        /// <param name="msg">The message that describes the error.</param>
        public SharpZipBaseException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharpZipBaseException"/> class with a specified error
        /// message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception.
        /// If the innerException parameter is not null, the current exception is raised in a catch
        /// block that handles the inner exception.
        /// </param>
        public SharpZipBaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
