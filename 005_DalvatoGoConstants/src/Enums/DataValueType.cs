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
        LeanUIBool = 5,

        // The names the descriptors' value type texts (XmlFormatting) give Numeric and Boolean.
        Float = Numeric,
        Binary = Boolean
    }
}
