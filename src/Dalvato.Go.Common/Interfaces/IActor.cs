namespace Dalvato.Go.Common.Interfaces
{
    /// <summary>
    /// Something that acts on the system, such as a user or the scheduler, and can hold business
    /// functions.
    /// </summary>
    public interface IActor
    {
    }
}
