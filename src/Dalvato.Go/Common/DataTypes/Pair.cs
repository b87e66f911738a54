using System;
using System.Linq;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Pair class that stores two items together 
    /// </summary>
    /// <typeparam name="F">Type of the first item</typeparam>
    /// <typeparam name="S">Type of the second item</typeparam>
    public class Pair<F, S>
        : IEquatable<Pair<F, S>>
    {
        #region Public Fields

        /// <summary>
        /// The first item
        /// </summary>
        public F FirstItem;

        /// <summary>
        /// The second item
        /// </summary>
        public S SecondItem;

        #endregion

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="first">The first item</param>
        /// <param name="second">The second item</param>
        public Pair(F first, S second)
            : this()
        {
            this.FirstItem  = first;
            this.SecondItem = second;
        }

        #region Private Methods

        /// <summary>
        /// Array of all items
        /// </summary>
        protected virtual object[] Objects
        {
            get
            {
                // The order here sets the order in ToString, first then second.
                return new object[]
                {
                    this.FirstItem,
                    this.SecondItem
                };
            }
        }

        #endregion

        public override string ToString()
        {
            // Null items print as NULL, so a pair of a null and 3 prints as <NULL, 3> if Listing
            // joins with a comma and space.
            return "<" + StringHelper.Listing(this.Objects.Select(o => o != null ? o.ToString() : "NULL")) + ">";
        }

        /// <summary>
        /// Method that determines if two instances of Pair are the same
        /// </summary>
        /// <param name="other">The other Pair</param>
        /// <returns>True if they are the same, false otherwise</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public bool Equals(Pair<F, S> other)
        {
            // Compares field by field with object.Equals, so nulls on both sides count as equal;
            // other must not be null.
            return object.Equals(other.FirstItem, FirstItem)
                   && object.Equals(other.SecondItem, SecondItem);
        }

        #region Protected ctors

        /// <summary>
        /// Protected ctor
        /// </summary>
        protected Pair() { }

        #endregion
    }
}
