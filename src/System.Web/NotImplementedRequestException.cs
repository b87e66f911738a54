using System;

namespace System.Web {
    /// <summary>
    /// Eccezione di not implemented request
    /// Utilizzata per indicare il codice 501
    /// </summary>
    internal sealed  class NotImplementedRequestException : Exception {
        /// <summary>
        /// The standard Exception constructors. The type is sealed and internal to this assembly.
        /// </summary>
        public NotImplementedRequestException() 
            : base() 
        {
        }

        public NotImplementedRequestException(String message) 
            : base(message) 
        {
        }

        public NotImplementedRequestException(String message, Exception inner)
            : base(message, inner) 
        {
        }
    }
}
