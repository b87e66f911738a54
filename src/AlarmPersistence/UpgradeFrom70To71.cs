/*
 * Upgrades the schema from 7.0 to 7.1 by running statements taken from the string table, then
 * updating each row that a query returns with one of two flag strings. The result of the second
 * statement does not count toward success.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Ixvoto.Common;
using Ixvoto.Constants;

namespace AlarmPersistence
{
    // Migration Delegate to migrate PRISM 7.0 schema to PRISM 7.1 Schema.
    internal class UpgradeFrom70To71 : SchemaUpgradeStep
    {
        public UpgradeFrom70To71()
            : base() { }

        public override Version MinVersion
        {
            get { return new Version(7, 0, 0, 0); }
        }

        public override Version MaxVersion
        {
            get { return new Version(7, 1, 0, 0); }
        }

        public override bool Apply(UpgradeContext context)
        {
            bool success = true;

            success &= SqlHelper.ExecuteNonQuery(StringTable.Get(26390));
            SqlHelper.ExecuteNonQuery(StringTable.Get(26479));

            // ExecuteScalar is given -1 as the fallback for the reference id.
            int referenceId = SqlHelper.ExecuteScalar<int>(StringTable.Get(26578), -1);

            List<int> ids = new List<int>();
            success &= SqlHelper.ExecuteReader(StringTable.Get(994), reader => ids.Add(SqlHelper.GetInt32(reader["ID"])));

            // All ids are read before any update runs. Only the id equal to referenceId gets the
            // second flag.
            foreach (int id in ids)
            {
                string flag = (id != referenceId) ? StringTable.Get(1254) : StringTable.Get(1251);
                success &= SqlHelper.ExecuteNonQuery(string.Format(StringTable.Get(26716), id, flag));
            }

            return success;
        }
    }
}
