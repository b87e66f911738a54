using System;
using System.IO;
using System.Reflection;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;
using Xunit;

namespace Dalvato.Tests
{
    public class SqlPersistenceTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "dalvato-sqlpersistence-" + Guid.NewGuid().ToString("N"));

        public SqlPersistenceTests()
        {
            // The configuration file goes to the application folder: a temporary one here.
            Directory.CreateDirectory(_folder);
            // The tracer is loaded first from the program's folder, as the service starts it; it keeps
            // what it loaded, so it must not read its configuration from the temporary folder.
            _ = Tracer.Instance;
            typeof(FileSystemHelper).GetField("applicationFolder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, _folder);
        }

        public void Dispose()
        {
            typeof(FileSystemHelper).GetField("applicationFolder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheSqlProviderIsLoadedFromTheDefaultConfigurationAndGivesWayToTheDummyWhenNoServerAnswers()
        {
            var persistence = (IGlobalPersistence)Activator.CreateInstance(typeof(PersistenceManager), true);

            // The default configuration names Dalvato.Go, where the SQL provider is found.
            Assert.False(persistence.IsDummy);

            persistence.StartManager(() => null);
            Assert.True(persistence.IsDummy);
        }

        [Fact]
        public void RecordsAreStoredUnderTheTypeNumbersTheHistoricalQueriesSelect()
        {
            // The data section writes (short)record.Type and selects by these numbers.
            var plantData = typeof(PersistenceManager).Assembly.GetType("Dalvato.Go.Persistence.Sql.PlantData");
            int Query(string name) => (int)plantData.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal((short)HistoricalRecordType.AllResources, Query("RecordTypeAllResources"));
            Assert.Equal((short)HistoricalRecordType.SynchronousOnly, Query("RecordTypeSynchronousOnly"));
            Assert.Equal((short)HistoricalRecordType.DeviceVariation, Query("RecordTypeDeviceVariation"));
            Assert.Equal((short)HistoricalRecordType.ResourceVariation, Query("RecordTypeResourceVariation"));
        }
    }
}
