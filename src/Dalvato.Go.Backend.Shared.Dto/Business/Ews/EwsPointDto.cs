using System;

using Dalvato.Go.Backend.Shared.Dto.Business.Lean;

using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     DTO for serializing a Point DTO as received from Dalvato.HttpApi GetDeviceInformation call.
    /// </summary>
    public sealed class EwsPointDto
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the kind.
        /// </summary>
        [JsonProperty(PropertyName = "kind")]
        public EwsResourceKind Kind { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is logged historically.
        /// </summary>
        [JsonProperty(PropertyName = "logged")]
        public bool LoggedHistorical { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the point is logged quickly.
        /// </summary>
        [JsonProperty(PropertyName = "loggedQuick")]
        public bool LoggedQuick { get; set; }

        /// <summary>
        ///     Gets or sets the order.
        /// </summary>
        [JsonProperty(PropertyName = "order")]
        public decimal Order { get; set; }

        /// <summary>
        ///     Gets or sets the raw value.
        /// </summary>
        [JsonProperty(PropertyName = "rawValue")]
        public object RawValue { get; set; }

        /// <summary>
        ///     Gets or sets the value type.
        /// </summary>
        [JsonProperty(PropertyName = "valueType")]
        public EwsDataValueType ValueType { get; set; }

        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public LeanDescriptionDto Description { get; set; } = new LeanDescriptionDto();

        /// <summary>
        ///     Gets or sets the unit.
        /// </summary>
        [JsonProperty(PropertyName = "unit")]
        public LeanUnitDto Unit { get; set; } = new LeanUnitDto();
    }
}
