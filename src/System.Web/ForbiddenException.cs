/*
 * A sealed, internal exception type with the usual three constructors: no arguments, a message, or
 * a message with an inner exception.
 */
using System;

namespace System.Web {
    sealed class ForbiddenException : Exception {

        public ForbiddenException() {
        }

        public ForbiddenException(string message)
            : base(message) {
        }

        public ForbiddenException(string message, Exception inner)
            : base(message, inner) {
        }
    }
}
