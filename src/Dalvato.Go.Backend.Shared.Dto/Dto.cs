namespace Dalvato.Go.Backend.Shared.Dto
{
    /// <summary>
    /// What every API reply carries besides its data: whether it is an error and its message.
    /// </summary>
    public class BaseDto
    {
        public bool IsError { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The supervisor's live state, added by the supervisor status filter.
        /// </summary>
        public SupervisorStatusDto SupervisorStatus { get; set; }

        /// <summary>
        /// The current generic settings, added by the generic settings filter.
        /// </summary>
        public BusinessObjects.Settings.GenericSettingsDto GenericSettings { get; set; }

        /// <summary>
        /// Set, with the boot steps so far, while the supervisor is still starting.
        /// </summary>
        public bool SupervisorNotReady { get; set; }

        public SupervisorBootInfoDto SupervisorBootInfo { get; set; }

        /// <summary>
        /// Whether the licence allows the algorithms, added by the algorithm status filter.
        /// </summary>
        public AlgorithmStatusDto AlgorithmStatus { get; set; }
    }

    /// <summary>
    /// The algorithms' state for the upgrade and network pages.
    /// </summary>
    public class AlgorithmStatusDto
    {
        public bool IsAlgorithmEnabledByLicence { get; set; }
    }

    /// <summary>
    /// An API reply with its data.
    /// </summary>
    public class Dto<T> : BaseDto
    {
        public Dto()
        {
        }

        public Dto(T data)
        {
            Data = data;
        }

        public T Data { get; set; }

        /// <summary>
        /// Data under the name the controllers and pages also use; it is written only as Data, and a reply
        /// the API writes as "result" (LeanResponseSuccess) is read into Data.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("result")]
        public T Result { get => Data; set => Data = value; }

        public bool ShouldSerializeResult() => false;
    }

    /// <summary>
    /// An API request with its data and the caller's culture.
    /// </summary>
    public class DtoReq<T>
    {
        public DtoReq()
        {
        }

        public DtoReq(T data)
        {
            Data = data;
        }

        public T Data { get; set; }

        public string Culture { get; set; }
    }

    /// <summary>
    /// A pair of an id and a display name.
    /// </summary>
    public class IdNameDto<TId, TName>
    {
        public IdNameDto()
        {
        }

        public IdNameDto(TId id, TName name)
        {
            Id = id;
            Name = name;
        }

        public TId Id { get; set; }

        public TName Name { get; set; }
    }
}
