/*
 * Abstract base for the items on the persistence queue; each subclass supplies its own Save.
 */
namespace Dalvato.Go.Alarms.Persistence
{
    public abstract class PersistenceItem
    {
        public abstract void Save();
    }
}
