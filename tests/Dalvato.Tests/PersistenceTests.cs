using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Persistence.Common;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;
using Dalvato.Go.Persistence.Manager.Lean;
using Dalvato.Go.Supervisor;
using Xunit;

namespace Dalvato.Tests
{
    public class PersistenceTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "dalvato-persistence-" + Guid.NewGuid().ToString("N"));

        public PersistenceTests()
        {
            // The manager keeps its configuration file and the Data folder in the application
            // folder; here that is a temporary folder.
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

        private static IGlobalPersistence Restart() => (IGlobalPersistence)Activator.CreateInstance(typeof(PersistenceManager), true);

        [Fact]
        public void WithoutSqlServerTheDummyServesAndTheLeanConfigurationSurvivesARestart()
        {
            var persistence = Restart();
            persistence.StartManager(() => null);

            // No SQL Server answers here: the start check fails and the dummy takes over.
            Assert.True(persistence.IsDummy);
            Assert.Empty(persistence.LoadAlarmCategories());
            Assert.Contains("<Assembly>Dalvato.Go</Assembly>", File.ReadAllText(Path.Combine(_folder, "Dalvato.Go.Persistence.config")));

            Assert.True(persistence.SaveEquipment(new LeanEquipment { Id = 7 }));
            Assert.True(File.Exists(Path.Combine(_folder, "Data", "currentConfiguration.json")));

            var restarted = Restart();
            restarted.StartManager(() => null);
            Assert.Equal(7, restarted.GetEquipment(EquipmentRetrievalOption.Current, null).Id);
        }

        [Fact]
        public void AProviderThatCannotBeLoadedLeavesTheDummyAndARequestedMoveIsWrittenBackAsDone()
        {
            var config = Path.Combine(_folder, "Dalvato.Go.Persistence.config");
            File.WriteAllText(config, "<Persistence><PersistenceSettings><Assembly>Nowhere.Persistence</Assembly>" +
                                      "<CurrentLocation>Internal</CurrentLocation><NewLocation>SdCard</NewLocation></PersistenceSettings></Persistence>");

            Assert.True(Restart().IsDummy);

            var written = File.ReadAllText(config);
            Assert.Contains("<Assembly>Nowhere.Persistence</Assembly>", written);
            Assert.Contains("<CurrentLocation>SdCard</CurrentLocation>", written);
            Assert.Contains("<NewLocation></NewLocation>", written);
        }

        [Fact]
        public void ACyclicFileClearsAFreedRangeThatWrapsPastItsEnd()
        {
            // Bytes 90 to 99 and then 0 to 9 of a 100-byte cyclic file are freed in one call.
            var path = Path.Combine(_folder, "cyclic.bin");
            File.WriteAllBytes(path, Enumerable.Repeat((byte)1, 100).ToArray());

            using (var stream = new FileStream(path, FileMode.Open))
                Assert.True(CyclicFileHandler.Format(100, 90, 9, stream, 1024));

            var bytes = File.ReadAllBytes(path);
            Assert.All(bytes.Skip(90).Concat(bytes.Take(10)), b => Assert.Equal(0, b));
            Assert.Equal(1, bytes[50]);
        }

        [Fact]
        public void ACyclicWriterWhoseHeadHasWrappedBehindItsStartWritesOn()
        {
            // A 100-byte file whose data starts at 50 and whose head has wrapped round to 10.
            var writer = new CyclicWriter(100, 50, 10);

            writer.HeadForward(5);

            Assert.Equal(15, writer.LastWritten.Pointer);
        }

        [Fact]
        public void ABoundedFileStartsAfreshOnTheWriteAfterARejectedOne()
        {
            var path = Path.Combine(_folder, "bounded.txt");
            var file = new BoundedFileHandler(path, 10);

            Assert.True(file.Write("abcdef"));
            Assert.False(file.Write("ghijkl"));
            Assert.True(file.Write("xyz"));

            Assert.Equal("xyz", File.ReadAllText(path));
        }
    }

    public partial class WebPagesTests
    {
        [Fact]
        public void WithoutSqlServerTwoNewGroupsGetDistinctIds()
        {
            // The host's supervisor saves through the fallback, as the service does here; the groups page introduces a group so.
            int[] ids = Host.Value.Run(() => new[] { IntroducedGroupId(), IntroducedGroupId() });
            Assert.DoesNotContain(Integer1BasedPersistenceState.UnassignedPersistenceId, ids);
            Assert.NotEqual(ids[0], ids[1]);
        }

        private static int IntroducedGroupId()
        {
            var group = new UserGroup("Group " + Guid.NewGuid().ToString("N")) { IsEnabled = true };
            TheSupervisor.Instance.Accounts.Introduce(group);
            return group.PersistenceState.Id;
        }
    }
}
