using System;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.Filters.Adaptive
{
    /// <summary>
    /// Enumerator of possible selector filters.
    /// </summary>
    [Serializable()]
    public enum SelectorType
    {
        /// <summary>
        /// The selector should include the result.
        /// </summary>
        [XmlEnum("add")]
        Add,
        /// <summary>
        /// The selector should exclude the result.
        /// </summary>
        [XmlEnum("remove")]
        Remove
    }
}
