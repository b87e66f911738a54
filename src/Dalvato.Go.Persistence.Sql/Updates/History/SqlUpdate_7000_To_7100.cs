using App.Persistence;
using System;
using System.Collections.Generic;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_7000_To_7100 : SqlUpgradeStep
    {
        public SqlUpdate_7000_To_7100()
        {
            
        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            var output = true;

            // change table renaming column StartLayoutPage to LandingPageXml
            output &= DataHelper.ExecuteNonQueryWithTimeout("ALTER TABLE [Users] ADD LandingPageXml ntext");
            // Runs after the ADD, and its result is left out of output. StartLayoutPage values are
            // not copied, so LandingPageXml starts as NULL for every user.
            DataHelper.ExecuteNonQueryWithTimeout("ALTER TABLE [Users] DROP COLUMN [StartLayoutPage]");

            // If several groups carry IsDefaultAdministrator, TOP 1 without ORDER BY returns any
            // one of them.
            var defaultAdminGroupId = DataHelper.ExecuteScalar("SELECT TOP 1 [ID] FROM [UserGroups] WHERE [IsDefaultAdministrator]=1", -1);
            var groups = new List<int>();
            output &= DataHelper.ExecuteReader(
                "SELECT [ID] FROM [UserGroups]",
                (reader) => groups.Add(DataHelper.ToInt32(reader["ID"])));
            // app settings for all groups
            foreach (var id in groups)
            {
                // persmissions
                var val = (id == defaultAdminGroupId) ? "1" : "0";

                // Example: groups 1 and 3, with 1 as the default administrator group, give rows
                // (1,117,1) and (3,117,0).
                output &= DataHelper.ExecuteNonQueryWithTimeout(
                    string.Format("INSERT [dbo].[PermissionSettings] ([IDUserGroups], [IDPermissions], [Level]) " +
                                  "VALUES ({0}, 117, {1}) ",
                                  id, val));

            }

            return output;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 0, 0, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 1, 0, 0);
            }
        }
    }
}
