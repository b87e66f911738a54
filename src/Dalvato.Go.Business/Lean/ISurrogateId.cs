namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// Something stored under an id of its own type, read and written here as an object.
    /// </summary>
    public interface ISurrogateId
    {
        object IdSurrogate { get; set; }
    }
}
