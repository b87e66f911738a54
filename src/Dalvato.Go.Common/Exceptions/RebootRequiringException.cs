using System;

namespace Dalvato.Go.Common.Exceptions {
    /// <summary>
    /// Defines a semantic exception associated to reboot requiring.
    /// </summary>
    [Serializable]
    public sealed class RebootRequiringException : ApplicationException {
        /// <summary>
        /// Instantiates an empty RebootRequiringException.
        /// </summary>
        public RebootRequiringException() { }

        /// <summary>
        /// Instantiates an RebootRequiringException with a custom message text.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        public RebootRequiringException(string message) : base(message) { }

        /// <summary>
        /// Instantiates an RebootRequiringException with inner exception.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        /// <param name="innerException">The inner exception. Can be null.</param>
        public RebootRequiringException(string message, Exception innerException) : base(message, innerException) { }
    }
}
