using System;
using System.IO;
using Dalvato.Go.Common.Helpers;
using Dalvato.Utils.Persistence.Sql.ExecuteSql;
using Xunit;

namespace Dalvato.Tests
{
    public class ExecuteSqlTests
    {
        /// <summary>
        /// A script stamped as -g stamps it passes -xv's CRC check; one whose text changed after
        /// stamping is refused with InvalidCrc before anything runs.
        /// </summary>
        [Fact]
        public void ScriptRunsOnlyWithTheCrcTailItWasStampedWith()
        {
            string folder = Path.Combine(Path.GetTempPath(), "execsql-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string stamped = PolynomialCrc.AppendCrcTail("SELECT COUNT(*) FROM dbo.STATION\r\nGO\r\n");
                string good = Path.Combine(folder, "good.sql"), bad = Path.Combine(folder, "bad.sql");
                File.WriteAllText(good, stamped);
                File.WriteAllText(bad, stamped.Replace("STATION", "STATIONS"));
                ExecuteScriptFile.SetHardcoded("127.0.0.1");

                Assert.Equal(ExecuteScriptResult.InvalidCrc, ExecuteScriptFile.WithVariables(bad, "password"));

                // Past the check the run builds its sqlcmd command from the string table, whose
                // resource is absent here, so it stops there.
                ExecuteScriptResult? result = null;
                Exception error = Record.Exception(() => result = ExecuteScriptFile.WithVariables(good, "password"));
                Assert.NotEqual(ExecuteScriptResult.InvalidCrc, result);
                Assert.True(error == null || error is TypeInitializationException, error?.ToString());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
