/*
 * Keeps a one-to-one association between values of A and values of B, held in a forward and a
 * reverse dictionary that every mutator updates together under a single lock. Lookups work in
 * either direction. They fall back to an optional default for the missing side only after that
 * default has been set. The map can be built from tuples, from MapItem pairs, or from a flat
 * object array of alternating A and B values. Enumeration yields MapItem wrappers built from the
 * forward dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Common.DataTypes
{
    public sealed class Map<A, B> : IEnumerable<MapItem<A, B>>
    {
        #region Private Fields

        /// <summary>
        /// Forward and reverse dictionaries holding the same pairs, so a key in one is the value in
        /// the other. Both start null and are created on first use through AToB and BToA.
        /// </summary>
        private Dictionary<A, B>    _aToB;
        private Dictionary<B, A>    _bToA;
        private A                   _defaultA;
        private B                   _defaultB;
        /// <summary>
        /// The lock object shared by every member that touches the dictionaries.
        /// </summary>
        readonly private object     _synch = new object();

        #endregion

        #region ctor

        public Map()
        {
        }

        public Map(IEnumerable<(A, B)> pairs)
        {
            lock (_synch)
                foreach (var (item1, item2) in pairs)
                    this.Add(item1, item2);
        }

        public Map(IEnumerable<MapItem<A, B>> pairs)
        {
            lock (_synch)
                foreach (var item in pairs)
                    this.Add(item.APart, item.BPart);
        }

        /// <summary>
        /// Reads the array two at a time as A, B, A, B. For example, {1, "x", 2, "y"} for
        /// Map&lt;int, string&gt; gives 1↔"x" and 2↔"y", while an array of length 3 is rejected
        /// before any cast.
        /// </summary>
        public Map(object[] items)
        {
            lock (_synch)
            {
                if (items.Length % 2 != 0)
                    throw new System.ArgumentException(
                        $"An attempt of creating a Map with an odd number of arguments ({items.Length}) was performed.", nameof(items));

                for (int i = 0; i < items.Length; i += 2)
                {
                    try
                    {
                        // A failed cast is rethrown as ArgumentException that names both elements,
                        // their runtime types and the expected types, keeping the cast exception
                        // as the inner exception.
                        this.Add((A) items[i], (B) items[i + 1]);
                    }
                    catch (System.InvalidCastException exc)
                    {
                        var typeName = typeof(Map<A, B>).FullName;
                        var aTypeName = items[i].GetType().FullName;
                        var bTypeName = items[i + 1].GetType().FullName;
                        var sb = new System.Text.StringBuilder();

                        sb.AppendFormat("A {0} is trying to be initialized with an Object[] array, but one of its element is not of the right type.\r\n", typeName);
                        sb.AppendFormat("'{0}' is of type {1} ({2} was expected).\r\n", items[i], aTypeName, typeof(A).FullName);
                        sb.AppendFormat("'{0}' is of type {1} ({2} was expected).", items[i + 1], bTypeName, typeof(B).FullName);

                        throw new System.ArgumentException(sb.ToString(), exc);
                    }
                }
            }
        }

        /// <summary>
        /// These constructors fill the map through the array constructor first and only then set
        /// the defaults.
        /// </summary>
        public Map(A defaultA, object[] items) : this(items)
        {
            DefaultA = defaultA;
        }

        public Map(B defaultB, object[] items) : this(items)
        {
            DefaultB = defaultB;
        }

        public Map(A defaultA, B defaultB, object[] items)
            : this(items)
        {
            DefaultA = defaultA;
            DefaultB = defaultB;
        }

        public Map(A defaultA, B defaultB)
            : this()
        {
            DefaultA = defaultA;
            DefaultB = defaultB;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a key that is already present, so a repeated
        /// A or a repeated B raises an exception instead of overwriting.
        /// </summary>
        public void Add(A a, B b)
        {
            lock (this._synch)
            {
                this.AToB.Add(a, b);
                this.BToA.Add(b, a);
            }
        }

        public void Clear()
        {
            lock (this._synch)
            {
                this.BToA.Clear();
                this.AToB.Clear();
            }
        }

        public bool ContainsA(A item)
        {
            lock (this._synch)
                return this.AToB.ContainsKey(item);
        }

        public bool ContainsB(B item)
        {
            lock (this._synch)
                return this.BToA.ContainsKey(item);
        }

        public A GetA(B item)
        {
            // Returns DefaultA only when a default has been set and the item is absent. With no
            // default, a missing item makes the dictionary indexer throw KeyNotFoundException.
            lock (this._synch)
                return this.HasDefaultA && !this.BToA.ContainsKey(item) ? this.DefaultA : this.BToA[item];
        }

        public B GetB(A item)
        {
            lock (this._synch)
                return this.HasDefaultB && !this.AToB.ContainsKey(item) ? this.DefaultB : this.AToB[item];
        }

        public IEnumerator<MapItem<A, B>> GetEnumerator()
        {
            // Each forward pair is wrapped in a new MapItem as it is enumerated.
            lock (this._synch)
                return this.AToB.Select(pair => new MapItem<A, B>(pair.Key, pair.Value)).GetEnumerator();
        }

        /// <summary>
        /// Fetches the partner B first so both entries can be removed. Returns false and changes
        /// nothing when a is absent.
        /// </summary>
        public bool Remove(A a)
        {
            lock (this._synch)
            {
                if (!this.AToB.ContainsKey(a)) return false;

                var b = this.AToB[a];
                this.AToB.Remove(a);
                this.BToA.Remove(b);
                return true;
            }
        }

        public bool Remove(B b)
        {
            lock (this._synch)
            {
                if (!this.BToA.ContainsKey(b)) return false;

                var a = this.BToA[b];
                this.AToB.Remove(a);
                this.BToA.Remove(b);
                return true;
            }
        }

        /// <summary>
        /// True only on a real match. On a miss it returns false but still fills result: for
        /// example, with DefaultA = -1, result is -1; with no default, result is default(A).
        /// </summary>
        public bool TryGetValueA(B item, out A result)
        {
            lock (this._synch)
            {
                if (this.BToA.TryGetValue(item, out result))
                    return true;

                result = this.HasDefaultA ? this.DefaultA : default;
                return false;
            }
        }

        public bool TryGetValueB(A item, out B result)
        {
            lock (this._synch)
            {
                if (this.AToB.TryGetValue(item, out result))
                    return true;

                result = this.HasDefaultB ? this.DefaultB : default;
                return false;
            }
        }

        #endregion

        #region IEnumerable<MapItem<A,B>> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Indexers

        public B this[A item]
        {
            get { return this.GetB(item); }
            // Drops the old partner of this A from BToA before overwriting each side, so replacing
            // an existing A->B leaves no old B pointing at this A.
            set
            {
                lock (this._synch)
                {
                    if (this.AToB.TryGetValue(item, out var oldB)) this.BToA.Remove(oldB);
                    this.AToB[item]  = value;
                    this.BToA[value] = item;
                }
            }
        }

        public A this[B item]
        {
            get { return this.GetA(item); }
            set
            {
                lock (this._synch)
                {
                    // Mirrors the A indexer: drops this B's old A partner from the forward
                    // dictionary, then writes both directions.
                    if (this.BToA.TryGetValue(item, out var oldA)) this.AToB.Remove(oldA);
                    this.BToA[item]  = value;
                    this.AToB[value] = item;
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Copies the keys into a new list inside the lock, so later changes to the map do not
        /// alter a returned list.
        /// </summary>
        public List<A> AValues
        {
            get
            {
                lock (this._synch)
                    return new List<A>(this.AToB.Keys);
            }
        }

        public List<B> BValues
        {
            get
            {
                lock (this._synch)
                    return new List<B>(this.BToA.Keys);
            }
        }

        /// <summary>
        /// Each pair is counted once, from the forward dictionary.
        /// </summary>
        public int Count
        {
            get
            {
                lock (this._synch)
                    return this.AToB.Count;
            }
        }

        /// <summary>
        /// Setting a default, even to default(A), sets HasDefaultA. No shown member clears that
        /// flag, and Clear leaves both defaults in place.
        /// </summary>
        public A DefaultA
        {
            get
            {
                return this._defaultA;
            }

            set
            {
                this._defaultA    = value;
                this.HasDefaultA = true;
            }
        }

        public B DefaultB
        {
            get
            {
                return this._defaultB;
            }

            set
            {
                this._defaultB    = value;
                this.HasDefaultB = true;
            }
        }

        public bool HasDefaultA { get; private set; }

        public bool HasDefaultB { get; private set; }

        #endregion

        #region Private Properties

        private Dictionary<A, B> AToB
        {
            get { return this._aToB ?? (this._aToB = new Dictionary<A, B>()); }
        }

        private Dictionary<B, A> BToA
        {
            get { return this._bToA ?? (this._bToA = new Dictionary<B, A>()); }
        }

        #endregion
    }

    /// <summary>
    /// Holds one A and one B, assigned only by the constructor. Map yields these items when
    /// enumerated and accepts them as constructor input.
    /// </summary>
    public sealed class MapItem<A, B>
    {
        public MapItem(A a, B b)
        {
            this.APart = a;
            this.BPart = b;
        }

        public A APart { get; private set; }

        public B BPart { get; private set; }
    }
}
