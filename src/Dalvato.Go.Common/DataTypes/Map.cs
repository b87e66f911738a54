using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Common.DataTypes {
	/// <summary>Map of two Types.</summary>
	public sealed class Map<A, B> : IEnumerable<MapItem<A, B>> {
		Dictionary<A, B> _aToB;
		Dictionary<B, A> _bToA;
		A _defaultA;
		B _defaultB;
		readonly object _synch = new object();

		/// <summary>Initializes a new instance of the <see cref="Map{A,B}" /> class.</summary>
		public Map() { }

		/// <summary>Initializes a new instance of the <see cref="Map{A,B}" /> class.</summary>
		/// <param name="pairs">Pairs.</param>
		/// <exception cref="InvalidCastException">Thrown if the pairs passed do not have appropriate types.</exception>
		public Map(IEnumerable<(A Item1, B Item2)> pairs) {
			lock (_synch) {
				foreach (var pair in pairs)
					Add(pair.Item1, pair.Item2);
			}
		}

		/// <summary>Initializes a new instance of the <see cref="Map{A,B}" /> class.</summary>
		/// <param name="pairs">Pairs.</param>
		/// <exception cref="InvalidCastException">Thrown if the pairs passed do not have appropriate types.</exception>
		public Map(IEnumerable<MapItem<A, B>> pairs) {
			lock (_synch) {
				foreach (var pair in pairs)
					Add(pair.APart, pair.BPart);
			}
		}

		/// <summary>Initializes a new instance of the <see cref="Map{A,B}" /> class.</summary>
		/// <param name="items">Items.</param>
		/// <exception cref="ArgumentException">Thrown when items is not in the form of A-B pairs.</exception>
		/// <exception cref="InvalidCastException">Thrown if the items passed do not have appropriate types.</exception>
		public Map(object[] items) {
			lock (_synch) {
				if (items.Length % 2 != 0)
					throw new ArgumentException(string.Format("An attempt of creating a Map with an odd number of arguments ({0}) was performed.", items.Length), "items");
				for (var i = 0; i < items.Length; i += 2) {
					try {
						Add((A)items[i], (B)items[i + 1]);
					}
					catch (InvalidCastException ice) {
						throw new ArgumentException(
							string.Format(
								"A {0} is trying to be initialized with an Object[] array, but one of its element is not of the right type.\r\n'{1}' is of type {2} ({3} was expected).\r\n'{4}' is of type {5} ({6} was expected).",
								typeof(Map<A, B>).FullName,
								items[i], items[i].GetType().FullName, typeof(A).FullName,
								items[i + 1], items[i + 1].GetType().FullName, typeof(B).FullName
							),
							ice
						);
					}
				}
			}
		}

		/// <summary>Initializes a new instance of the <see cref="Map{A,B}" /> class.</summary>
		/// <param name="items">Items.</param>
		/// <param name="defaultA">Default A.</param>
		/// <exception cref="ArgumentException">Thrown when items is not in the form of A-B pairs.</exception>
		public Map(A defaultA, params object[] items) : this(items) {
			DefaultA = defaultA;
		}

		/// <summary>Initializes a new instance of the <see cref="Map{A,B}" /> class.</summary>
		/// <param name="items">Items.</param>
		/// <param name="defaultB">Default B.</param>
		/// <exception cref="ArgumentException">Thrown when items is not in the form of A-B pairs.</exception>
		public Map(B defaultB, params object[] items) : this(items) {
			DefaultB = defaultB;
		}

		/// <summary>Initializes a new instance of the <see cref="Map{A,B}" /> class.</summary>
		/// <param name="items">Items.</param>
		/// <param name="defaultA">Default A.</param>
		/// <param name="defaultB">Default B.</param>
		/// <exception cref="ArgumentException">Thrown when items is not in the form of A-B pairs.</exception>
		public Map(A defaultA, B defaultB, params object[] items) : this(items) {
			DefaultA = defaultA;
			DefaultB = defaultB;
		}

		/// <summary>Initializes a new instance of the <see cref="Map{A,B}" /> class.</summary>
		/// <param name="defaultA">Default A.</param>
		/// <param name="defaultB">Default B.</param>
		public Map(A defaultA, B defaultB) : this() {
			DefaultA = defaultA;
			DefaultB = defaultB;
		}

		/// <summary>Gets the A values.</summary>
		/// <value>The A values.</value>
		public List<A> AValues {
			get {
				lock (_synch) {
					return new List<A>(AToB.Keys);
				}
			}
		}

		/// <summary>Gets the B values.</summary>
		/// <value>The B values.</value>
		public List<B> BValues {
			get {
				lock (_synch) {
					return new List<B>(BToA.Keys);
				}
			}
		}

		/// <summary>Gets a dictionary.</summary>
		/// <value>A dictionary.</value>
		Dictionary<A, B> AToB => _aToB ?? (_aToB = new Dictionary<A, B>());

		/// <summary>Gets a dictionary.</summary>
		/// <value>A dictionary.</value>
		Dictionary<B, A> BToA => _bToA ?? (_bToA = new Dictionary<B, A>());

		/// <summary>Gets the number of items in this Map.</summary>
		public int Count {
			get {
				lock (_synch) {
					return AToB.Count;
				}
			}
		}

		/// <summary>Gets the default value of A.</summary>
		public A DefaultA {
			get {
				return _defaultA;
			}
			set {
				_defaultA = value;
				HasDefaultA = true;
			}
		}

		/// <summary>Gets the default value of B.</summary>
		public B DefaultB {
			get {
				return _defaultB;
			}
			set {
				_defaultB = value;
				HasDefaultB = true;
			}
		}

		/// <summary>Gets whether this has a default value for A.</summary>
		public bool HasDefaultA { get; private set; }

		/// <summary>Gets whether this has a default value for B.</summary>
		public bool HasDefaultB { get; private set; }

		/// <summary>Gets or sets the value associated with the specified item.</summary>
		/// <value>The item.</value>
		/// <param name="item">The item.</param>
		public B this[A item] {
			get {
				return GetB(item);
			}
			set {
				lock (_synch) {
					if (AToB.TryGetValue(item, out var oldB)) BToA.Remove(oldB);
					AToB[item] = value;
					BToA[value] = item;
				}
			}
		}

		/// <summary>Gets or sets the value associated with the specified item.</summary>
		/// <value>The item.</value>
		/// <param name="item">The item.</param>
		public A this[B item] {
			get {
				return GetA(item);
			}
			set {
				lock (_synch) {
					if (BToA.TryGetValue(item, out var oldA)) AToB.Remove(oldA);
					BToA[item] = value;
					AToB[value] = item;
				}
			}
		}

		/// <summary>Adds the a.</summary>
		/// <param name="a">The a.</param>
		/// <param name="b">The b.</param>
		public void Add(A a, B b) {
			lock (_synch) {
				AToB.Add(a, b);
				BToA.Add(b, a);
			}
		}

		/// <summary>Clears this Map.</summary>
		public void Clear() {
			lock (_synch) {
				BToA.Clear();
				AToB.Clear();
			}
		}

		/// <summary>Determines whether [contains] the specified item.</summary>
		/// <param name="item">The item.</param>
		/// <returns>true if contains the specified item; false otherwise.</returns>
		public bool ContainsA(A item) {
			lock (_synch) {
				return AToB.ContainsKey(item);
			}
		}

		/// <summary>Determines whether [contains] the specified item.</summary>
		public bool ContainsB(B item) {
			lock (_synch) {
				return BToA.ContainsKey(item);
			}
		}

		/// <summary>Gets the value of A associated with B.</summary>
		/// <param name="item">The item.</param>
		/// <returns>A requested value if present, DefaultA otherwise.</returns>
		public A GetA(B item) {
			lock (_synch) {
				return HasDefaultA && !BToA.ContainsKey(item) ? DefaultA : BToA[item];
			}
		}

		/// <summary>Gets the value of B associated with A.</summary>
		/// <param name="item">The item.</param>
		/// <returns>A requested value if present, DefaultB otherwise.</returns>
		public B GetB(A item) {
			lock (_synch) {
				return HasDefaultB && !AToB.ContainsKey(item) ? DefaultB : AToB[item];
			}
		}

		/// <summary>Gets an enumerator.</summary>
		/// <returns>A IEnumerator&lt;MapItem&lt; A,B&gt;&gt;</returns>
		public IEnumerator<MapItem<A, B>> GetEnumerator() {
			lock (_synch) {
				return AToB.Select(pair => new MapItem<A, B>(pair.Key, pair.Value)).GetEnumerator();
			}
		}

		/// <summary>Removes the A a.</summary>
		/// <param name="a">The a.</param>
		/// <returns>true if it succeeds, false if it fails.</returns>
		public bool Remove(A a) {
			lock (_synch) {
				// ReSharper disable once InvertIf - hush, this is clearer.
				if (AToB.ContainsKey(a)) {
					var b = AToB[a];
					AToB.Remove(a);
					BToA.Remove(b);
					return true;
				}
			}
			return false;
		}

		/// <summary>Removes the B a.</summary>
		/// <param name="b">The b.</param>
		/// <returns>true if it succeeds, false if it fails.</returns>
		public bool Remove(B b) {
			lock (_synch) {
				// ReSharper disable once InvertIf - hush, this is clearer.
				if (BToA.ContainsKey(b)) {
					var a = BToA[b];
					AToB.Remove(a);
					BToA.Remove(b);
					return true;
				}
			}
			return false;
		}

		/// <summary>Attempts to 'get item' from the given data.</summary>
		/// <param name="item">The item.</param>
		/// <param name="result">[out] The result.</param>
		/// <returns>true if it succeeds, false if it fails.</returns>
		public bool TryGetValueA(B item, out A result) {
			lock (_synch) {
				if (BToA.TryGetValue(item, out result))
					return true;
				result = HasDefaultA ? DefaultA : default(A);
				return false;
			}
		}

		/// <summary>Attempts to 'get item' from the given data.</summary>
		/// <param name="item">The item.</param>
		/// <param name="result">[out] The result.</param>
		/// <returns>true if it succeeds, false if it fails.</returns>
		public bool TryGetValueB(A item, out B result) {
			lock (_synch) {
				if (AToB.TryGetValue(item, out result))
					return true;
				result = HasDefaultB ? DefaultB : default(B);
				return false;
			}
		}

		/// <summary>Gets an enumerator.</summary>
		/// <returns>An IEnumerator.</returns>
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
