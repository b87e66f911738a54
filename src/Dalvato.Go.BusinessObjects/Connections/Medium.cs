namespace Dalvato.Go.BusinessObjects.Connections {
    using System;

    /// <summary>
    /// Two media are equal only when they have the same runtime type and name and the subclass
    /// check agrees.
    /// </summary>
    public abstract class Medium : IEquatable<Medium> {
        public Medium(string name) {
            Name = name;
        }

        public string Name { get; private set; }

        public bool IsDetected { get; set; }

        public MediumCompatibility Compatibility { get; set; }

        /// <summary>
        ///     Proper implementation of the IEquatable interface.
        /// </summary>
        /// <param name="other">The instance to compare with</param>
        /// <returns>True if the instances are equals</returns>
        public bool Equals(Medium other) {
            if (ReferenceEquals(other, null))
                return false;

            // If they are not of the same type, they are unequal
            if (GetType() != other.GetType())
                return false;

            // This is an ordinal, case-sensitive string comparison.
            if (Name != other.Name)
                return false;

            return SpecializedEquals(other);
        }

        /// <summary>
        /// Hashing by Name keeps equal media at equal hashes, because equality requires equal
        /// names. A null Name throws here.
        /// </summary>
        public override int GetHashCode() {
            return Name.GetHashCode();
        }

        /// <summary>
        /// Called only with a non-null other of the same runtime type and name.
        /// </summary>
        protected abstract bool SpecializedEquals(Medium other);
    }
}
