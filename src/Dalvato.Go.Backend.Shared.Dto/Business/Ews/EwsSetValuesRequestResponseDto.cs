namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     DTO for serializing the body of an EWS setResourcesValues and setParametersValues request.
    /// </summary>
    public class EwsSetValueRequestPairDto
    {
        /// <summary>
        ///     Gets or sets the id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the value.
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    ///     The response DTO for an EWS setResourcesValues or setParametersValues call, containing the outcomes of
    ///     every value assignment so that, if not all of them ended up successful, a message for each specific failed
    ///     attempt will be also available.
    /// </summary>
    public class EwsSetValueResponsePairDto
    {
        /// <summary>
        ///     Gets or sets the id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this was successful.
        /// </summary>
        public bool Success { get; set; }
    }

    /// <summary>
    ///     The container for a setResourcesValues or setParametersValues call request.
    /// </summary>
    public class EwsSetValuesRequestDto
    {
        /// <summary>
        ///     Gets or sets the pairs.
        /// </summary>
        public EwsSetValueRequestPairDto[] Pairs { get; set; }
    }

    /// <summary>
    ///     The response DTO for a setResourcesValues or setParametersValues call, containing the outcomes of
    ///     every value assignment so that, if not all of them ended up successful, a message for each specific failed
    ///     attempt will be also available.
    /// </summary>
    public class EwsSetValuesResponseDto
    {
        /// <summary>
        ///     Gets or sets the pairs.
        /// </summary>
        public EwsSetValueResponsePairDto[] Pairs { get; set; }
    }
}
