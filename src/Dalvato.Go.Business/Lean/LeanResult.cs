/*
 * Carries an operation's outcome as three message lists plus, in the generic form, a returned
 * item; success depends only on blocking problems.
 */
using System.Collections.Generic;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    public class LeanResult<T> : LeanResult
    {
        #region CTOR

        public LeanResult()
        {
        }

        public LeanResult(T returnedItem)
        {
            ReturnedItem = returnedItem;
        }

        #endregion CTOR

        public T ReturnedItem { get; set; }
    }

    public class LeanResult : IResult
    {
        #region CTOR

        public LeanResult()
        {
        }

        #endregion CTOR

        public List<string> BlockingProblems { get; } = new List<string>();
        public List<string> Info { get; } = new List<string>();
        public List<string> NonBlockingProblems { get; } = new List<string>();

        /// <summary>
        /// NonBlockingProblems and Info never affect this, so a fresh result counts as successful.
        /// </summary>
        public virtual bool Success => BlockingProblems.Count == 0;
    }
}
