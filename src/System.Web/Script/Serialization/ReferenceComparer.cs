using System.Collections;

namespace System.Web.Script.Serialization {
    /// <summary>
    /// This is a reference comparer specially for the the ref counting dictionaries.
    /// 
    /// We don't have our own version of GetHashCode because object.GetHashCode is reference based.
    /// </summary>
    internal class ReferenceComparer : IEqualityComparer {

        /// <summary>
        /// Both operands are typed object, so == compares references, and two distinct instances
        /// with equal values never match.
        /// </summary>
        bool IEqualityComparer.Equals(object x, object y) {
            return x == y;
        }

        int IEqualityComparer.GetHashCode(object obj) {
            return (obj != null) ? (obj.GetHashCode()) : (0);
        }
    }
}
