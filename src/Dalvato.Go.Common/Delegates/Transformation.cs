namespace Dalvato.Go.Common.Delegates
{
    /// <summary>
    /// Maps a value to another of the same type, e.g. the successor of an item in a range.
    /// </summary>
    public delegate T Transformation<T>(T item);
}
