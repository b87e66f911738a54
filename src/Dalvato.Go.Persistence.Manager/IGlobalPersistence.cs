using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.Persistence.Manager.Lean;

namespace Dalvato.Go.Persistence.Manager
{
    /// <summary>
    /// The whole persistence as the program sees it (<see cref="PersistenceManager.Instance"/>):
    /// the main provider, the alarm persister and the lean manager, which
    /// <see cref="PersistenceManager"/> redirects to the loaded provider or to
    /// <see cref="PersistenceDummyManager"/>.
    /// </summary>
    public interface IGlobalPersistence : IPersistenceManager, IAlarmPersister, ILeanPersistenceManager
    {
    }
}
