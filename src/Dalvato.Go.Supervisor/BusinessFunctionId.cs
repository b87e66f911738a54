namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// Business function ids as the concurrency lock takes them; None (-1, the id of a page that
    /// belongs to no business function) needs no lock.
    /// </summary>
    public enum BusinessFunctionId
    {
        None = -1,
    }
}
