using System;

namespace Dalvato.Go.Common.Exceptions {
    /// <summary>
    /// Defines a semantic exception associated to the presentation layer.
    /// </summary>
    [Serializable]
    public sealed class PresentationLayerException : ApplicationException {
        /// <summary>
        /// Instantiates an empty PresentationLayerException.
        /// </summary>
        public PresentationLayerException() { }

        /// <summary>
        /// Instantiates an PresentationLayerException with a custom message text.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        public PresentationLayerException(string message) : base(message) { }

        /// <summary>
        /// Instantiates an PresentationLayerException with inner exception.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        /// <param name="innerException">The inner exception. Can be null.</param>
        public PresentationLayerException(string message, Exception innerException) : base(message, innerException) { }
    }
}
