namespace Dalvato.Go.Common.DataTypes {
	/// <summary>Map item.</summary>
	public sealed class MapItem<A, B> {
		/// <summary>Initializes a new instance of the <see cref="MapItem{A,B}" /> class.</summary>
		/// <param name="a">The A instance.</param>
		/// <param name="b">The B instance.</param>
		public MapItem(A a, B b) {
			// Both parts are stored as given, with no null check, and cannot be changed after
			// construction.
			APart = a;
			BPart = b;
		}

		/// <summary>Gets the part relative to A.</summary>
		public A APart { get; private set; }

		/// <summary>Gets the part relative to B.</summary>
		public B BPart { get; private set; }
	}
}
