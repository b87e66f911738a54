using System;

namespace Dalvato.Go.Common.DataTypes {
	/// <summary>A strongly typed version of <see cref="System.EventArgs" /> and which also contains an argument.</summary>
	public sealed class EventArgs<T> : EventArgs {
		/// <summary>Initializes a new instance of the <see cref="EventArgs{T}" /> class.</summary>
		/// <param name="argument">Argument.</param>
		public EventArgs(T argument) {
			// Value is fixed here; handlers can read the argument but cannot replace it.
			Value = argument;
		}
		/// <summary>Gets the value of the event argument.</summary>
		public T Value { get; private set; }
	}
}
