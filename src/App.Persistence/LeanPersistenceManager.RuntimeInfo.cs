/*
 * Lazily streams lean device runtime info from the shared SQL connection, one object per result
 * row. Enumeration reopens the connection under the LoadRuntimeInfo activity, runs a text query
 * whose SQL and column names come from StringTable, and releases that activity state when
 * enumeration ends.
 */
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Persistence.Manager.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace App.Persistence
{
    /// <summary>
    /// Implementation of the persistence driver for Sql.
    /// </summary>
    internal sealed partial class LeanPersistenceManager : PersistenceBase, ILeanPersistenceManager
    {
        #region Inner Class
        private enum LeanActivityStatus { KeepOpen, SaveEquipment, DeleteDevices, DeleteNetworks, SaveRuntimeInfo, LoadRuntimeInfo, RetrievingHistoricalDataCount, LoadHistoricalHierarchy, LogValues, LoadValues }
        #endregion

        #region Get

        /// <summary>
        /// As an iterator, nothing here runs until the caller starts enumerating, and the
        /// connection stays held until enumeration finishes or is disposed; enumerating again
        /// reruns the query.
        /// </summary>
        public IEnumerable<LeanDeviceRuntimeInfo> GetLeanDevicesRuntimeInfo()
        {
            // Called outside the try, so if reopening throws, ReleaseState is not run.
            ReopenConnection(LeanActivityStatus.LoadRuntimeInfo);
            try
            {
                using (var command = new SqlCommand())
                {
                    command.Connection = Connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = StringTable.GetString(110031);
                    using (var reader = command.ExecuteReader())
                    {
                        // Each row yields one object: coordinates parsed from a text column,
                        // status cast from an integer column, and an expiration that may be null.
                        while (reader.Read())
                            yield return new LeanDeviceRuntimeInfo(
                                DeviceCoordinates.Parse(ValueConverter.ToText(reader[StringTable.GetString(53437)]))) { IdentificationStatus = (DeviceIdentificationStatus)ValueConverter.ToInt32(reader[StringTable.GetString(108444)]), MaintenanceModeExpiration = ValueConverter.ToNullableDateTime(reader[StringTable.GetString(108485)]) };
                    }
                }
            }
            finally
            {
                // Runs after all rows are read, when the caller stops early, or when a read throws.
                ReleaseState(LeanActivityStatus.LoadRuntimeInfo);
            }
        }

        #endregion
    }
}
