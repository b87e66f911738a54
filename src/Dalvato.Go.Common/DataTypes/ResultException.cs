using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Exception class to wrap not exceptions instances 
    /// </summary>
    /// <typeparam name="T">Reason of exception</typeparam>
    public class ResultException<T> : Exception
    {
        /// <summary>
        /// Exception cotr
        /// </summary>
        /// <param name="resultError">Encountered error</param>
        public ResultException(T resultError)
        {
            // The base message stays the default one, so the payload is reachable only through
            // ResultError.
            ResultError = resultError;
        }

        /// <summary>
        /// Encountered error
        /// </summary>
        public T ResultError { get; private set; }
    }
}
