using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A list that callers can read but not change, holding its own copy of the items it was made from.
    /// </summary>
    public class ReadOnlyList<T> : ReadOnlyCollection<T>
    {
        public static readonly ReadOnlyList<T> Empty = new ReadOnlyList<T>();

        public ReadOnlyList() : base(new List<T>())
        {
        }

        public ReadOnlyList(IEnumerable<T> items) : base(new List<T>(items))
        {
        }

        public ReadOnlyList(params T[] items) : base(new List<T>(items))
        {
        }

        /// <summary>
        /// A copy of the items, which the caller may change.
        /// </summary>
        public List<T> AsList() => new List<T>(Items);

        public ReadOnlyList<T> FindAll(Predicate<T> match) => new ReadOnlyList<T>(((List<T>)Items).FindAll(match));

        public ReadOnlyList<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter) => new ReadOnlyList<TOutput>(((List<T>)Items).ConvertAll(converter));

        public void ForEach(Action<T> action) => ((List<T>)Items).ForEach(action);
    }
}
