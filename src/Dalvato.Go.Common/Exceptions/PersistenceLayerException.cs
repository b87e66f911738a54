using System;

namespace Dalvato.Go.Common.Exceptions {
    /// <summary>
    /// Defines a semantic exception associated to persistence layer.
    /// </summary>
    [Serializable]
    public sealed class PersistenceLayerException : ApplicationException {
        /// <summary>
        /// Instantiates an empty PersistenceLayerException.
        /// </summary>
        public PersistenceLayerException() { }

        /// <summary>
        /// Instantiates an PersistenceLayerException with a custom message text.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        public PersistenceLayerException(string message) : base(message) { }

        /// <summary>
        /// Instantiates an PersistenceLayerException with inner exception.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        /// <param name="innerException">The inner exception. Can be null.</param>
        public PersistenceLayerException(string message, Exception innerException) : base(message, innerException) { }
    }
}
