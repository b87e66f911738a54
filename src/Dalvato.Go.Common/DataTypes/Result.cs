using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    ///     Typesafe union of data or error
    /// </summary>
    /// <typeparam name="TValue">Success values type</typeparam>
    /// <typeparam name="TError">Error message</typeparam>
    public readonly struct Result<TValue, TError>
    {
        /// <summary>
        /// Both fields always exist; only the one matching _isError holds a real value, the other
        /// is left at default.
        /// </summary>
        private readonly TValue _value;
        private readonly TError _error;
        private readonly bool _isError;

        /// <summary>
        ///     Status flag
        /// </summary>
        public bool IsError => _isError;

        /// <summary>
        ///     Status flag
        /// </summary>
        public bool IsSuccess => !IsError;

        /// <summary>
        ///     Successfull result constructor
        /// </summary>
        /// <param name="value">Function output</param>
        public static implicit operator Result<TValue, TError>(TValue value)
        {
            // If TValue and TError are the same type the two implicit conversions are ambiguous,
            // so callers must construct results through another type pairing.
            return new Result<TValue, TError>(value);
        }

        /// <summary>
        ///     Faliure result constructor
        /// </summary>
        /// <param name="error">Encountered error</param>
        public static implicit operator Result<TValue, TError>(TError error)
        {
            return new Result<TValue, TError>(error);
        }

        /// <summary>
        ///     Unsafe method that returns correct result or throws error
        /// </summary>
        /// <returns>Functions output</returns>
        /// <param name="wrapper">Function that is used to convert the error message into exception for 'throw' (default is the instance if it's of type
        /// 'Exception', otherwise throws an instance of ResultException&lt;TError&gt;</param>
        /// <exception cref="ResultException{TError}">You can use GetOrThrow to turn a Result into an exception of the ResultException&lt;TError&gt;</exception>
        public TValue GetOrThrow(Func<TError, Exception> wrapper = null)
        {
            // A default(Result) has _isError false, so it counts as success and yields
            // default(TValue).
            if (IsSuccess)
            {
                return _value;
            }

            // A wrapper returning null falls through to the built-in handling rather than throwing
            // null.
            var exception = wrapper?.Invoke(_error);
            if (exception != null)
            {
                throw exception;
            }

            // An error that is already an Exception is rethrown as is, so its original stack trace
            // is replaced by this throw site.
            if (_error is Exception x)
            {
                throw x;
            }
            
            throw new ResultException<TError>(_error);
        }

        /// <summary>
        ///     Matching result case analysis
        /// </summary>
        /// <typeparam name="TResult">Mapping output type</typeparam>
        /// <param name="success">Function that is called when the result is success</param>
        /// <param name="failure">Function that is called when the result is a failure</param>
        /// <returns>Output based on result</returns>
        public TResult Match<TResult>(Func<TValue, TResult> success, Func<TError, TResult> failure)
        {
            // Exactly one of the two delegates runs; a null delegate for the taken branch throws
            // NullReferenceException.
            return IsError
                ? failure(_error)
                : success(_value);
        }

        /// <summary>
        ///     Matching case analysis
        /// </summary>
        /// <param name="success">Function that is called when the result is success</param>
        /// <param name="failure">Function that is called when the result is a failure</param>
        public void Match(Action<TValue> success, Action<TError> failure)
        {
            if (IsSuccess)
            {
                success(_value);
            }
            else
            {
                failure(_error);
            }
        }

        /// <summary>
        /// Private constructors keep the flag and payload consistent; the implicit conversions are
        /// the only way in.
        /// </summary>
        private Result(TValue value)
        {
            _isError = false;
            _value = value;
            _error = default;
        }

        private Result(TError error)
        {
            _isError = true;
            _value = default;
            _error = error;
        }
    }
}
