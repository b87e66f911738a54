using System;

namespace Dalvato.Go.Persistence.Sql.Updates
{
    /// <summary>
    /// One step of the database upgrade chain that <see cref="SqlPersistenceManager"/> walks on
    /// start: it moves the schema from <see cref="FromVersion"/> to <see cref="ToVersion"/>.
    /// Steps are found by reflection and sorted by FromVersion ascending; where two start from the
    /// same version, the one reaching further sorts first.
    /// </summary>
    internal abstract class SqlUpgradeStep : IComparable<SqlUpgradeStep>
    {
        public abstract Version FromVersion { get; }

        public abstract Version ToVersion { get; }

        public abstract bool Apply(SqlPersistenceManager manager);

        public int CompareTo(SqlUpgradeStep other)
        {
            var result = FromVersion.CompareTo(other.FromVersion);
            if (result != 0)
                return result;
            return -1 * ToVersion.CompareTo(other.ToVersion);
        }
    }
}
