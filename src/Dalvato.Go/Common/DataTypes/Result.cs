/*
 * Represents an outcome that holds either a success value or an error, chosen by which private
 * constructor built it. The implicit conversions let code return a TValue or a TError directly
 * where a Result is expected. Callers read a result through Match, which runs the branch for the
 * case held, or through GetOrThrow, which turns an error into an exception. ResultException
 * carries an error that is not itself an exception out of GetOrThrow.
 */
using System;
using System.Linq;

namespace Dalvato.Go.Common.DataTypes
{
    public class ResultException<T> : Exception
    {

        #region ctor

        public ResultException(T resultError)
        {
            this.ResultError = resultError;
        }

        #endregion

        #region Properties

        public T ResultError { get; private set; }

        #endregion
    }

    /// <summary>
    /// A default-initialized Result has _isError false, so it reads as a success holding
    /// default(TValue).
    /// </summary>
    public readonly struct Result<TValue, TError>
    {
        #region private fields

        private readonly bool	_isError;
        private readonly TError	_error;
        private readonly TValue	_value;

        #endregion

        #region Properties

        public bool IsError         => _isError;
        public bool IsSuccess       => !this.IsError;

        #endregion

        #region casting operators

        public static implicit operator Result<TValue, TError>(TValue value)
        {
            return new Result<TValue, TError>(value);
        }

        // expose the implicit conversion from a TError to a Result<TValue, TError>, so that you can return errors just as you would a value.
        public static implicit operator Result<TValue, TError>(TError error)
        {
            return new Result<TValue, TError>(error);
        }

        #endregion

        #region public methods

        /// <summary>
        /// On success, returns the value. On error, throws the wrapper's exception if the wrapper
        /// returns one, otherwise the error itself if it is an Exception, otherwise a
        /// ResultException wrapping the error.
        /// </summary>
        public TValue GetOrThrow(Func<TError, Exception> wrapper = null)
        {
            if (IsSuccess)
                return _value;
            if(wrapper != null)
            {
                Exception wrappedException = wrapper(this._error);
                if (wrappedException != null) // if wrapper returns null exception then fall back on commodities
                    throw wrappedException;
            }

            if (this._error is Exception exc) // avoid double wrapping
                throw exc;

            throw new ResultException<TError>(this._error);
        }

        public TResult Match<TResult>(Func<TValue, TResult> success, Func<TError, TResult> failure)
        {
            return IsError ? failure(this._error) : success(this._value);
        }

        public void Match(Action<TValue> success, Action<TError> failure)
        {
            if (IsSuccess)
                success(this._value);
            else
                failure(this._error);
        }

        #endregion

        #region ctors

        private Result(TValue value)
        {
            this._isError = false;
            this._value = value;
            this._error = default;
        }

        private Result(TError error)
        {
            this._isError = true;
            this._value = default;
            this._error = error;
        }

        #endregion

    }
}
