using System;
using System.Collections.ObjectModel;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A keyed collection whose items give their key through the function it is made with
    /// (for example an action type's id, a layout widget's index).
    /// </summary>
    public class DelegatedKeyCollection<TKey, TItem> : KeyedCollection<TKey, TItem>
    {
        private readonly Func<TItem, TKey> _keyOf;

        public DelegatedKeyCollection(Func<TItem, TKey> keyOf)
        {
            _keyOf = keyOf;
        }

        protected override TKey GetKeyForItem(TItem item)
        {
            return _keyOf(item);
        }
    }
}
