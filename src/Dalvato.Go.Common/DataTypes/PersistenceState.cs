using System;

namespace Dalvato.Go.Common.DataTypes {
	/// <summary>Keeps the persistence state of the object, avoiding useless updates.</summary>
	/// <typeparam name="T">Type of the Id.</typeparam>
	public class PersistenceState<T> {
		private bool _isDirty;
		private bool _isNew;

		/// <summary>Initializes a new instance of the <see cref="PersistenceState{T}" /> class, creating a new, dirty object.</summary>
		public PersistenceState() {
			// Under the default automatic policy the object reads as new, and therefore as dirty.
			Id = Unassigned;
			Uncleanable = false;
		}

		/// <summary>Initializes a new instance of the <see cref="PersistenceState{T}" /> class, with a value.</summary>
		/// <param name="id">Id.</param>
		public PersistenceState(T id) {
			Id = id;
			Uncleanable = false;
		}

		/// <summary>Initializes a new instance of the <see cref="PersistenceState{T}" /> class with a value and with marking it as new.</summary>
		/// <param name="id">Identifier.</param>
		/// <param name="createAsNew">If set to <c>true</c> create as new.</param>
		public PersistenceState(T id, bool createAsNew) {
			Id = id;
			// With this policy, createAsNew decides newness whatever the id is.
			UseManualIsNewPolicy = true;
			IsNew = createAsNew;
		}

		/// <summary>Consolidates the persistence state giving an Id.</summary>
		/// <param name="newId">New identifier.</param>
		public void Consolidate(T newId) {
			Id = newId;
			_isDirty = false;
			// Under the automatic policy this assignment has no effect, so the object stays new if
			// newId equals Unassigned.
			IsNew = false;
		}

		/// <summary>Consolidates the persistence state.</summary>
		public void Consolidate() {
			_isDirty = false;
			IsNew = false;
		}

		/// <summary>Sets an Id.</summary>
		/// <param name="id">Id.</param>
		public void SetId(T id) => Id = id;

		/// <summary>Marks the object as dirty.</summary>
		public void Stain() => _isDirty = true;

		/// <summary>Returns a string representation of this instance.</summary>
		/// <returns>The string.</returns>
		public override string ToString() {
			// A new object shows "(new)" in place of its Id. A dirty one gets "*", so Id 5 gives
			// "5*".
			var representation = IsNew ? "(new)" : Id.ToString();
			var dirtiness = IsDirty ? "*" : "";
			return representation + dirtiness;
		}

		#region Properties

		/// <summary>Gets the identifier.</summary>
		/// <value>The identifier.</value>
		public T Id { get; private set; }

		/// <summary>Gets a value indicating whether this instance is dirty.</summary>
		/// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
		public bool IsDirty => _isDirty || IsNew || Uncleanable;

		/// <summary>Gets a value indicating whether this instance is a new object.</summary>
		/// <value><c>true</c> if this instance is new; otherwise, <c>false</c>.</value>
		public bool IsNew {
			get {
				// With the manual policy, newness comes from the stored flag. Otherwise an Id
				// equal to Unassigned means new.
				if (UseManualIsNewPolicy)
					return _isNew;
				else
					return Equals(Id, Unassigned);
			}
			// The flag is always stored, but it is read only while UseManualIsNewPolicy is true.
			set => _isNew = value;
		}

		/// <summary>Gets a value indicating whether this instance is definitely dirty and cannot be cleaned.</summary>
		/// <value><c>true</c> if this instance is definitely dirty and cannot be cleaned up; otherwise, <c>false</c>.</value>
		public bool Uncleanable { get; set; }

		/// <summary>Gets or sets a value indicating whether to use a manual policy when evaluating whether the object is new.</summary>
		/// <value><c>true</c> if to use a manual policy when evaluating whether the object is new; otherwise, <c>false</c>.</value>
		public bool UseManualIsNewPolicy { get; set; }

		/// <summary>Gets a value representing the unassigned state.</summary>
		protected virtual T Unassigned => default(T);

		#endregion
	}
}
