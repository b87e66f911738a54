using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A read-only list that holds its items in their natural order.
    /// </summary>
    public class ReadOnlySortedList<T> : ReadOnlyList<T>
    {
        public ReadOnlySortedList(IEnumerable<T> items) : base(items.OrderBy(i => i, Comparer<T>.Default))
        {
        }
    }
}
