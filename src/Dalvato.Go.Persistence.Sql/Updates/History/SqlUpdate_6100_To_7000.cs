using App.Persistence;
using System;
using System.Collections.Generic;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_6100_To_7000 : SqlUpgradeStep
    {
        public SqlUpdate_6100_To_7000()
        {
            
        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            var output = true;

            // add new user group for service
            output &= DataHelper.ExecuteNonQueryWithTimeout(
                "INSERT [UserGroups] ([Name], [Description], [IsEnabled], [IsDefaultAdministrator]) " +
                "VALUES (N'Services', N'Default services group', 1, 0)");

            // Stops here if the group insert failed, so no user or permission rows are written for
            // a group that is missing.
            if (!output)
                return false;

            // LIKE without wildcards matches the whole name; TOP 1 with no ORDER BY returns any
            // one row if several groups share it.
            var serviceGroupId = DataHelper.ExecuteScalar("SELECT TOP 1 [ID] FROM [UserGroups] WHERE [Name] LIKE N'Services'", -1);

            // Its result is not combined into output, so a failed user insert does not make Apply
            // return false.
            DataHelper.ExecuteNonQueryWithTimeout(
                "INSERT [Users] ([IDUserGroups], [Name], [Description], [PasswordEncryption], [StartPage], [IsEnabled], [IsDefaultAdministrator]) " +
                string.Format("VALUES ({0}, N'Algorithms', N'Soft logic service user', N'B6589FC6AB0DC82CF12099D1C2D40AB994E8410C', 1, 1, 0)", serviceGroupId));

            var groups = new List<int>();
            // The groups are read after the Services group was inserted, so the list includes it;
            // the loop below handles that case.
            output &= DataHelper.ExecuteReader(
                "SELECT [ID] FROM [UserGroups]",
                (reader) => groups.Add(DataHelper.ToInt32(reader["ID"])));

            // persmissions for Service group
            output &= DataHelper.ExecuteNonQueryWithTimeout(
                string.Format("INSERT [dbo].[PermissionSettings] ([IDUserGroups], [IDPermissions], [Level]) " +
                              "VALUES ({0}, 110, 1) ",
                              serviceGroupId));

            // all others get FWReadOnly
            foreach (var id in groups)
            {
                // Example: groups 1, 2 and 5, with Services as 5, give rows (1,116,1), (2,116,1)
                // and (5,116,0).
                var val = (id == serviceGroupId) ? "0" : "1";

                output &= DataHelper.ExecuteNonQueryWithTimeout(
                    string.Format("INSERT [dbo].[PermissionSettings] ([IDUserGroups], [IDPermissions], [Level]) " +
                                  "VALUES ({0}, 116, {1}) ",
                                  id, val));
            }

            return output;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(6, 1, 0, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 0, 0, 0);
            }
        }
    }
}
