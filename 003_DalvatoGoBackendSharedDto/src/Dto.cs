namespace Dalvato.Go.Backend.Shared.Dto
{
    /// <summary>
    /// What every API reply carries besides its data: whether it is an error and its message.
    /// </summary>
    public class BaseDto
    {
        public bool IsError { get; set; }

        public string Message { get; set; }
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
