namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Persistence state of objects whose ids are database identities, which start from 1: the id 0
    /// means the object has no id yet.
    /// </summary>
    public class Integer1BasedPersistenceState : PersistenceState<int>
    {
        public const int UnassignedPersistenceId = 0;

        public Integer1BasedPersistenceState()
        {
        }

        public Integer1BasedPersistenceState(int id) : base(id)
        {
        }

        protected override int Unassigned => UnassignedPersistenceId;
    }
}
