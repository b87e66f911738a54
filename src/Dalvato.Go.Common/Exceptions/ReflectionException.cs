using System;

namespace Dalvato.Go.Common.Exceptions {
    /// <summary>
    /// Defines a semantic exception associated to reflection.
    /// </summary>
    [Serializable]
    public sealed class ReflectionException : ApplicationException {
        /// <summary>
        /// Instantiates an empty ReflectionException.
        /// </summary>
        public ReflectionException() { }

        /// <summary>
        /// Instantiates an ReflectionException with a custom message text.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        public ReflectionException(string message) : base(message) { }

        /// <summary>
        /// Instantiates an ReflectionException with inner exception.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        /// <param name="innerException">The inner exception. Can be null.</param>
        public ReflectionException(string message, Exception innerException) : base(message, innerException) { }
    }
}
