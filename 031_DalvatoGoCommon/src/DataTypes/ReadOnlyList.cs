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
    }
}
