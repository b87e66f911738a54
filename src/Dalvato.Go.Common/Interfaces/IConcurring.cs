namespace Dalvato.Go.Common.Interfaces
{
    /// <summary>
    /// An object that can tell whether another one represents the same values.
    /// </summary>
    public interface IConcurring<in T>
    {
        bool ConcordsWith(T other);
    }
}
