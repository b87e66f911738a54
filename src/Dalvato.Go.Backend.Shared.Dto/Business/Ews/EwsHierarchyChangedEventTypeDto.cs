using System;
using System.Xml.Serialization;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     The hierarchy changed event.
    /// </summary>
    public class EwsHierarchyChangedEventTypeDto
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        [XmlElement(Order = 0)]
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the time stamps.
        /// </summary>
        [XmlElement(Order = 1)]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        ///     Gets or sets the type.
        /// </summary>
        [XmlElement(DataType = "integer", Order = 2)]
        public string Type { get; set; }
    }
}
