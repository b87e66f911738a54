using System;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// An item with the number it sorts by (ascending).
    /// </summary>
    public class ComparableItem<T> : IComparable<ComparableItem<T>>
    {
        public ComparableItem(T item, int key)
        {
            this.Item = item;
            this.Key = key;
        }

        public T Item { get; private set; }

        public int Key { get; private set; }

        public int CompareTo(ComparableItem<T> other)
        {
            return this.Key.CompareTo(other.Key);
        }
    }
}
