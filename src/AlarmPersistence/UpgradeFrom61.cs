/*
 * An upgrade step for schema versions 6.1 to 7.0. It runs one opening statement, and only if that
 * succeeds does it read a current id and collect a list of ids. It then writes a flag for each id,
 * using a different flag for the one equal to the current id.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace AlarmPersistence
{
    internal class UpgradeFrom61 : SchemaUpgradeStep
    {
        public override Version MinVersion { get { return new Version(6, 1, 0, 0); } }
        public override Version MaxVersion { get { return new Version(7, 0, 0, 0); } }
        public override bool Apply(UpgradeContext context)
        {
            bool success = true;
            // Results are combined with &=, so any failure makes the step return false, but the
            // statements after it still run.
            success &= SqlHelper.ExecuteNonQuery(StringTable.Get(114));
            if (success)
            {
                int currentId = SqlHelper.ExecuteScalar<int>(StringTable.Get(388), -1);
                // This result is not folded into success, so a failure here does not change the
                // return value.
                SqlHelper.ExecuteNonQuery(StringTable.Get(520) + currentId + StringTable.Get(796));

                List<int> ids = new List<int>();
                // The ids are collected before the statement below runs, so the loop works on the
                // rows as they were before that change.
                success &= SqlHelper.ExecuteReader(StringTable.Get(994), delegate(SqlDataReader reader)
					{
						ids.Add(SqlHelper.GetInt32(reader[StringTable.Get(6888)]));
					});
                success &= SqlHelper.ExecuteNonQuery(string.Format(StringTable.Get(1053), currentId));

                foreach (int id in ids)
                {
                    string flag = id == currentId ? StringTable.Get(1254) : StringTable.Get(1251);
                    success &= SqlHelper.ExecuteNonQuery(string.Format(StringTable.Get(1257), id, flag));
                }
            }
            return success;
        }
    }
}
