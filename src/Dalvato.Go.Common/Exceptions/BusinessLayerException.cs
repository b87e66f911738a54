using System;

namespace Dalvato.Go.Common.Exceptions {
    /// <summary>
    /// Defines a semantic exception associated to the business logic layer.
    /// </summary>
    [Serializable]
    public sealed class BusinessLayerException : ApplicationException {
        /// <summary>
        /// Instantiates an empty BusinessLayerException.
        /// </summary>
        public BusinessLayerException() { }

        /// <summary>
        /// Instantiates an BusinessLayerException with a custom message text.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        public BusinessLayerException(string message) : base(message) { }

        /// <summary>
        /// Instantiates an BusinessLayerException with inner exception.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        /// <param name="innerException">The inner exception. Can be null.</param>
        public BusinessLayerException(string message, Exception innerException) : base(message, innerException) { }
    }
}
