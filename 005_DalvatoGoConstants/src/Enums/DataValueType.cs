using System;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Data types enumeration
    /// </summary>
    public enum DataValueType
    {
        /// <summary>
        /// Explicit values keep stored numbers stable if the members are reordered.
        /// </summary>
        String = 0,
        Numeric = 1,
        Boolean = 2,
        Time = 3,
        Unknown = 4,
        // A boolean as the lean UI shows it.
        LeanUIBool = 5
    }
}
