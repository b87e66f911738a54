using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Common.DataTypes
{
    public sealed partial class RangeSet<T>
    {
        /// <summary>
        /// Packs the items, in any order and with repeats, into the sorted ranges of consecutive values
        /// (by the successor function): 1,2,3,5 gives [1..3],[5..5].
        /// </summary>
        private List<Range<T>> Pack(T[] items)
        {
            var ranges = new List<Range<T>>();
            T from = default(T), to = default(T);
            bool open = false;
            foreach (T item in items.Distinct().OrderBy(i => i))
            {
                if (open && _successor(to).CompareTo(item) == 0)
                {
                    to = item;
                    continue;
                }
                if (open)
                    ranges.Add(new Range<T>(from, to, _successor));
                from = to = item;
                open = true;
            }
            if (open)
                ranges.Add(new Range<T>(from, to, _successor));
            return ranges;
        }
    }
}
