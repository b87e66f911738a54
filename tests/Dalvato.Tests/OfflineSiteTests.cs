using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.ScheduledActions;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Common;
using Xunit;

namespace Dalvato.Tests
{
    public class OfflineSiteTests
    {
        [Fact]
        public void OfflineSitesAreSavedInTheirFolderAndReadBackByTheNextManager()
        {
            if (Directory.Exists(Paths.OfflineSiteFolder))
                Directory.Delete(Paths.OfflineSiteFolder, true);

            // With no site file the manager writes its default site, with one serial interface.
            var manager = new OfflineNetworksManager();
            int index = manager.AddOfflineSite("Plant B");
            manager.AddOrReplaceAlarmCategory(index, new OfflineAlarmCategory { Name = "Night", DeviceIdList = { "0.1.5" }, OfflineActionNameList = { "Mail" } });
            manager.AddOrReplaceScheduledAction(index, new ScheduledCommand { ActionName = "Defrost", IdAsString = "CMD1", Schedule = new ConfigurationSchedule() });

            var site = new OfflineNetworksManager().OfflineSiteList.Single(s => s.OfflineSiteIndex == index);

            Assert.Equal(index + "_Plant B.xml", site.FileName);
            Assert.True(File.Exists(Path.Combine(Paths.OfflineSiteFolder, site.FileName)));
            Assert.Equal("COM1", Assert.Single(site.Interfaces).ComName);
            Assert.Equal(new[] { "0.1.5" }, Assert.Single(site.AlarmCategories).DeviceIdList);
            var command = Assert.IsType<ScheduledCommand>(Assert.Single(site.ScheduledActions).ScheduledAction);
            Assert.Equal("CMD1", command.IdAsString);
        }

        [Fact]
        public void DeletingAnInterfaceRenumbersTheOthersAndTheDevicesOfAlarmCategories()
        {
            var manager = new OfflineNetworksManager();
            int index = manager.AddOfflineSite("Renumbered");
            manager.AddOrUpdateInterface(index, new OfflineInterface { OfflineInterfaceId = OfflineInterface.NEWLY_CREATED_INTERFACE_ID_NOT_PERSISTED, ComName = "COM2" });
            manager.AddOrReplaceAlarmCategory(index, new OfflineAlarmCategory { Name = "Day", DeviceIdList = { "1.1.5" } });

            manager.DeleteInterface(index, 0);

            var site = new OfflineNetworksManager().OfflineSiteList.Single(s => s.OfflineSiteIndex == index);
            var remaining = Assert.Single(site.Interfaces);
            Assert.Equal(("COM2", 0), (remaining.ComName, remaining.OfflineInterfaceId));
            Assert.Equal(new[] { "0.1.5" }, Assert.Single(site.AlarmCategories).DeviceIdList);
        }

        [Fact]
        public void SitesImportedTogetherGetTheirOwnIndices()
        {
            string suffix = Guid.NewGuid().ToString("N");
            var manager = new OfflineNetworksManager();
            var exported = new List<int> { manager.AddOfflineSite("North " + suffix), manager.AddOfflineSite("South " + suffix) };
            string group = Path.Combine(Directory.CreateDirectory(Paths.TempFolder).FullName, "group " + suffix + ".xml");
            File.WriteAllText(group, manager.SerializeForExport(exported, new List<OfflineAction>(), new List<OfflineTimeFrame>()));
            manager.DeleteOfflineSites(exported);

            manager.ImportFileAnGetItemsToSaveInCurrentSite(group, out _, out _);

            var imported = new OfflineNetworksManager().OfflineSiteList.Where(s => s.OfflineSiteName?.EndsWith(suffix) == true).ToList();
            Assert.Equal(2, imported.Count);
            Assert.NotEqual(imported[0].OfflineSiteIndex, imported[1].OfflineSiteIndex);
        }

        [Fact]
        public void RenamingATimeFrameInItsLetterCaseKeepsItInTheAlarmCategories()
        {
            var manager = new OfflineNetworksManager();
            int index = manager.AddOfflineSite("Shifts " + Guid.NewGuid().ToString("N"));
            manager.AddOrReplaceAlarmCategory(index, new OfflineAlarmCategory { Name = "Cold", OfflineTimeframeNameList = { "night" } });

            manager.ChangeTimeFrameNameInAllOfflineSites("night", "Night");

            var site = new OfflineNetworksManager().OfflineSiteList.Single(s => s.OfflineSiteIndex == index);
            Assert.Equal(new[] { "Night" }, Assert.Single(site.AlarmCategories).OfflineTimeframeNameList);
        }
    }
}
