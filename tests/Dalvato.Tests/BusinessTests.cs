using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.Historical.Reports;
using Dalvato.Go.Business.Data.Serializers;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Services.DataTransfer;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Xunit;

namespace Dalvato.Tests
{
    public class BusinessTests
    {
        private sealed class Group : IPermissionSettingProvider
        {
            public int PermissionSettingPriority => 0;
            public List<PermissionSetting> PermissionSettings { get; } = new List<PermissionSetting>();
        }

        private sealed class Finder : ILeanDataFinder
        {
            public List<TimeInterval> Asked { get; } = new List<TimeInterval>();
            public IGeneralHierarchy GetHierarchy(TimeInterval interval) { Asked.Add(interval); return null; }
        }

        [Fact]
        public void AnActivityRecordIsLoggedAsItsLabelAndValuePairs()
        {
            // As the supervisor logs its automatic restart of the acquisitions.
            var logged = UserAction.Instance.Trace(null, UserActivityLoggingType.StartStop, "{{{0}}} {1} {{{2}}} {3}", new StartStopInfo("Running", "5"));
            Assert.Equal("{Minutes} 5 {Status} Running", logged.ActivityProperties);
        }

        [Fact]
        public void WithoutLicenceTheLicensedFeaturesAreDenied()
        {
            Assert.Equal(string.Empty, LicenseWrapper.Instance.Value);

            // As SimpleInitialization decides whether to start the data-transfer services.
            var services = LicensePermissions.Instance.GetPermission((int)ConfigurationPermission.enableDalvatoWebServices);
            Assert.Equal(0, services.EvaluateOn(LicenseWrapper.LicenseOnly));
            Assert.False(LicensePermissions.Instance.IsSoftLogicEnabled());
        }

        [Fact]
        public void AGroupCannotGrantWhatTheLicenceDenies()
        {
            var group = new Group();
            group.PermissionSettings.Add(new PermissionSetting(PermissionIds.SoftLogicEnables, group, 1));
            group.PermissionSettings.Add(new PermissionSetting(PermissionIds.UserManagement, group, 1));

            var softLogic = LicensePermissions.Instance.GetPermission(PermissionIds.SoftLogicEnables);
            var userManagement = UserPermissions.Instance.GetPermission(PermissionIds.UserManagement);

            Assert.Equal(0, softLogic.EvaluateOn(group));
            Assert.Equal(userManagement.BestLevel, userManagement.EvaluateOn(group));
            Assert.Equal(0, userManagement.EvaluateOn(new Group()));
        }

        [Fact]
        public void AUserLogsInWithItsPasswordOrItsEncryptedForm()
        {
            var user = new User("operator");
            Assert.False(user.SetPassword("one", "two"));
            Assert.True(user.SetPassword("secret", "secret"));

            Assert.True(user.IsPasswordCorrect("secret", false));
            Assert.False(user.IsPasswordCorrect("Secret", false));
            Assert.True(user.IsPasswordCorrect(user.PasswordEncryption, true));
            Assert.False(user.IsPasswordCorrect("secret", true));
        }

        [Fact]
        public void AUserIsAllowedWhatItsGroupGrants()
        {
            var group = new UserGroup("Operators");
            var user = new User("operator");
            group.AddUser(user);
            var alarms = UserPermissions.Instance.GetPermission(PermissionIds.AlarmConfiguration);

            Assert.False(alarms.IsPermissionBoundActorAllowed(user, 1));
            group.SetPermission(alarms);
            Assert.True(alarms.IsPermissionBoundActorAllowed(user, 1));
            Assert.Equal(1, group.GetPermissionLevel(alarms));
        }

        [Fact]
        public void ABusinessFunctionIsDeniedToAUserWhoseGroupLacksItsPermission()
        {
            var group = new UserGroup("Operators");
            var user = new User("operator");
            group.AddUser(user);

            Assert.Equal(BusinessFunctionAccessingResult.PermissionDenied, BusinessFunctions.AlarmConfiguration.CanBeAccessedBy(user));
            group.SetPermission(UserPermissions.Instance.GetPermission(PermissionIds.AlarmConfiguration));
            Assert.Equal(BusinessFunctionAccessingResult.Ok, BusinessFunctions.AlarmConfiguration.CanBeAccessedBy(user));
        }

        [Fact]
        public void ARejectedDocumentUploadKeepsTheTemplatesDocument()
        {
            string templateId = Guid.NewGuid().ToString();
            string folder = Directory.CreateDirectory(Path.Combine(Paths.TempFolder, templateId)).FullName;
            string manual = Path.Combine(folder, "manual.pdf");
            File.WriteAllText(manual, "manual");
            string program = Path.Combine(folder, "setup.exe");
            File.WriteAllText(program, "program");
            var assets = new LeanFileSystemAssetManager();

            Assert.Equal(LeanFileSystemAssetManager.UploadFileResult.Ok, assets.PutDocument(templateId, manual));
            Assert.Equal(LeanFileSystemAssetManager.UploadFileResult.InvalidDocumentExtension, assets.PutDocument(templateId, program));
            Assert.EndsWith("/" + templateId + "/files/manual.pdf", assets.GetDeviceDocumentUrl(templateId));
        }

        [Fact]
        public void TwoTemplatePackagesUploadedTogetherEachGiveTheirOwnTemplate()
        {
            var assets = new LeanFileSystemAssetManager();
            var ids = new[] { Guid.NewGuid(), Guid.NewGuid() };
            string[] packages = ids.Select(id => Path.Combine(Directory.CreateDirectory(Paths.TempFolder).FullName, id + ".zip")).ToArray();
            for (int i = 0; i < 2; i++)
                File.Copy(assets.ZipTemplatePackage(new LeanDeviceTemplate { Id = ids[i] }), packages[i]);

            bool Upload(int i) => Enumerable.Range(0, 20).All(n => assets.PutTemplatePackage(packages[i], out var template, out _, out _) == LeanFileSystemAssetManager.UploadFileResult.Ok && template.Id == ids[i]);
            var other = System.Threading.Tasks.Task.Run(() => Upload(1));
            Assert.True(Upload(0) & other.Result);
        }

        [Fact]
        public void ATemplateResourceWithoutTagsIsNotAcquired()
        {
            var template = new LeanDeviceTemplate();
            template.AddResource(new LeanResourceDescriptor { Id = new ResourceId("INP00001") });

            Assert.Empty(template.GetAcquiredResources());
        }

        [Fact]
        public void HistoricalDataPulledInBatchesLosesNoRecord()
        {
            List<IHistoricalCoalescence> records = Enumerable.Range(0, 5)
                .Select(i => (IHistoricalCoalescence)LeanDataCoalescence.Create(null, new DateTime(2024, 1, 1).AddMinutes(15 * i), CoalescenceType.SynchronousBased))
                .ToList();
            var request = new LeanDataRequest(null, r => records, null, null);

            request.Start();
            try
            {
                List<IHistoricalCoalescence> pulled = request.Pull(2).ToList();
                pulled.AddRange(request.Pull(2));
                pulled.AddRange(request.Pull(2));
                Assert.Equal(records, pulled);
            }
            finally
            {
                request.Stop();
            }
        }

        [Fact]
        public void AFailingHistoricalExportIsReportedAsFailed()
        {
            var request = new LeanDataRequest(null, r => throw new IOException("The archive cannot be read."), null, null);
            HistoricalDataExportSettings settings = HistoricalDataExportSettings.Excel(new CultureInfo("en-GB"));
            settings.SkipHeaders = true;
            string file = Path.GetTempFileName();

            try
            {
                Assert.True(DataExportCsvFile.TrySaveCsvTo(file, request, settings).IsError);
            }
            finally
            {
                request.Stop();
                File.Delete(file);
            }
        }

        [Fact]
        public void AFailingHistoricalJsonExportThrows()
        {
            var request = new LeanDataRequest(null, r => throw new IOException("The archive cannot be read."), null, null);
            try
            {
                Assert.Throws<IOException>(() => DataExportCsvFile.GenerateHistoricalJson(text => { }, request, HistoricalDataExportSettings.Excel(new CultureInfo("en-GB"))));
            }
            finally
            {
                request.Stop();
            }
        }

        [Fact]
        public void AHistoricalTransferChunkStopsPastTheSizeLimitOnContextRows()
        {
            var site = new CompactSite(true);
            site.Add(new PhysicalInterface(InterfaceCoordinates.TryParse("1"), null, default));
            site.Add(new PhysicalDevice(DeviceCoordinates.TryParse("1.00:01")));
            site.EndEdit();
            IHistoricalSerializer serializer = HistoricalSerializerLibrary.GetSerializer(site);
            var powerOn = HistoricalCoalescence.CreateSingleRecord(ResourceLabel.None, new HistoricalSiteData(ResourceLabel.None, serializer), serializer.GetRecordSiteValue(ResourceExternalState.PowerOn));
            var request = new LeanDataRequest(null, r => Enumerable.Repeat<IHistoricalCoalescence>(powerOn, 3000).ToList(), null, null);
            request.SetCoordinates(new[] { ResourceCoordinates.TryParse("1.00:01.INP40000") });
            int size = GenericSettings.DataTransferMaximumChunkSize.Value;
            GenericSettings.DataTransferMaximumChunkSize.Value = 100;
            try
            {
                var chunk = new HistoricalDataCarrier(new HistoricalDataQuery { RowsPerChunk = 3000 }, request, site).Next();
                Assert.InRange(chunk.Data.Length, 100 * 1024, 101 * 1024);
            }
            finally
            {
                GenericSettings.DataTransferMaximumChunkSize.Value = size;
                request.Stop();
            }
        }

        [Fact]
        public void AnAbortedHistoricalTransferPullsNoMoreChunks()
        {
            var carrier = new HistoricalDataCarrier(new HistoricalDataQuery(), new LeanDataRequest(null, r => new List<IHistoricalCoalescence>(), null, null), new CompactSite(true));
            carrier.Abort();
            Assert.Null(carrier.Next());
        }

        [Fact]
        public void AClonedHistoricalRequestFollowsItsOwnProfile()
        {
            var finder = new Finder();
            var request = new CompositeDataRequest(DateTime.MinValue, finder, null, null, null, null);
            var day = new DateTime(2024, 1, 1);
            request.BaseProfile = HistoricalDataProfile.CreateAbsolute(new ResourceCoordinates[0], day, day.AddDays(1));
            var clone = request.DeepClone();
            clone.BaseProfile.Absolute = new TimeInterval(day.AddDays(1), day.AddDays(2));

            _ = clone.AggregatedHierarchy;
            Assert.Equal(day.AddDays(1), finder.Asked.Single().Since);
        }

        [Fact]
        public void AnAlarmCategorysFiltersOnNamesWithAnAmpersandAreReadBack()
        {
            var alarm = new AdaptiveResourceSelector { FilterOnName = "Door \"A\" & B" };
            var device = new AdaptiveDeviceSelector { FilterOnName = "Cold room <1> & 2" };
            var line = new AdaptiveInterfaceSelector { FilterOnName = "Line A&B" };
            line.Devices.Add(device);

            Assert.Equal("Door \"A\" & B", AdaptiveFilter.GetResourceSelectors(alarm.ToXml()).Single().FilterOnName);
            AdaptiveInterfaceSelector readLine = AdaptiveFilter.GetInterfaceSelectors(line.ToXml()).Single();
            Assert.Equal("Line A&B", readLine.FilterOnName);
            Assert.Equal("Cold room <1> & 2", readLine.Devices.Single().FilterOnName);
        }

        [Fact]
        public void AUserReopeningAFunctionWithARollbackIsLetIn()
        {
            var group = new UserGroup("Operators");
            var user = new User("operator");
            group.AddUser(user);
            group.SetPermission(UserPermissions.Instance.GetPermission(PermissionIds.CommandAccess));

            try
            {
                Assert.Equal(BusinessFunctionAccessingResult.Ok, BusinessFunctions.Commands.AccessBy(user, () => { }, TimeSpan.FromMinutes(5)));
                Assert.Equal(BusinessFunctionAccessingResult.Ok, BusinessFunctions.Commands.AccessBy(user, () => { }, TimeSpan.FromMinutes(5)));
            }
            finally
            {
                BusinessFunctions.Commands.ReleaseBy(user);
            }
        }

        [Fact]
        public void OpeningTheDriversUpgradeLocksTheOtherAdministrativeFunctions()
        {
            var group = new UserGroup("Maintainers");
            var maintainer = new User("maintainer");
            var colleague = new User("colleague");
            group.AddUser(maintainer);
            group.AddUser(colleague);
            group.SetPermission(UserPermissions.Instance.GetPermission(PermissionIds.DeviceDriverUpdate));
            group.SetPermission(UserPermissions.Instance.GetPermission(PermissionIds.ControllerAndEquipmentConfiguration));

            Assert.Equal(BusinessFunctionAccessingResult.Ok, BusinessFunctions.UpgradeDrivers.AccessBy(maintainer));
            try
            {
                Assert.Equal(BusinessFunctionAccessingResult.Locked, BusinessFunctions.StartStopAcquisitions.CanBeAccessedBy(colleague));
            }
            finally
            {
                BusinessFunctions.UpgradeDrivers.ReleaseBy(maintainer);
            }
        }
    }
}
