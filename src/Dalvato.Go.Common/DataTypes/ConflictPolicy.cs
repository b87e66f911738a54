namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// What <see cref="SortedListWrapper{T}"/> does when an item equal to one it holds is added.
    /// </summary>
    public enum ConflictPolicy
    {
        Throw,
        KeepLast,
        Ignore
    }
}
