namespace Dalvato.Go.Common.Interfaces
{
    /// <summary>
    /// An object that can make a copy of itself sharing no mutable state with the original.
    /// </summary>
    public interface IDeepCloneable<out T>
    {
        T DeepClone();
    }
}
