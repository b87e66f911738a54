using System;

namespace Dalvato.Go.Common.Exceptions {
    /// <summary>
    /// Defines a semantic exception associated to the file system.
    /// </summary>
    [Serializable]
    public sealed class FileSystemException : ApplicationException {
        /// <summary>
        /// Instantiates an empty FileSystemException.
        /// </summary>
        public FileSystemException() { }

        /// <summary>
        /// Instantiates an FileSystemException with a custom message text.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        public FileSystemException(string message) : base(message) { }

        /// <summary>
        /// Instantiates an FileSystemException with inner exception.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        /// <param name="innerException">The inner exception. Can be null.</param>
        public FileSystemException(string message, Exception innerException) : base(message, innerException) { }
    }
}
