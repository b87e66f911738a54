using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Common.Interfaces
{
    /// <summary>
    /// An object stored by the persistence layer, which keeps its id and dirtiness in its state.
    /// </summary>
    public interface IPersisted<T>
    {
        PersistenceState<T> PersistenceState { get; }
    }
}
