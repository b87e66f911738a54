using System;
using System.IO;
using System.Threading;
using Dalvato.Go.Backend.Shared.Dto.Enums;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.ResourceSetTemplate;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Supervisor.AutoDiscovery;
using Xunit;

namespace Dalvato.Tests
{
    public class SupervisorTests
    {
        /// <summary>A start step given with arguments reaches the step listeners with its placeholders filled.</summary>
        [Fact]
        public void AStartStepsArgumentsFillItsPlaceholders()
        {
            TranslationInfo step = I18N.Init.RegisterThisManyDevicesInDataAcquisitionModule;
            string message = null;
            Action<string, string> listener = (name, text) => { if (name == step.Debug) message = text; };
            InitializationMonitor.Instance.StepAppended += listener;
            try
            {
                InitializationMonitor.Instance.Append(step, 3);
            }
            finally
            {
                InitializationMonitor.Instance.StepAppended -= listener;
            }
            Assert.Equal("Register 3 devices in Data Acquisition Module", message);
            Assert.Contains(step, InitializationMonitor.Instance.Steps);
        }
    
        /// <summary>A resource set template written to its file reads back whole, its index taken from the file name.</summary>
        [Fact]
        public void AResourceSetTemplateFileReadsBackWithItsIndex()
        {
            var template = new ResourceSetTemplate { TemplateIndex = 7, TemplateName = "Rack" };
            template.ResourceList.Add(new ResourceSetTemplateResource { ResourceId = "ALM00001", ResourceDescription = "High", ResourceAlarmDelay = 30, ResourceColor = "#ff0000", ResourceOnLine = true, ResourceUserDefinedAlarmThresholdHigh = 4.5m });
            var serializer = new ResourceSetTemplateSerializer();
            string fileName = ResourceSetTemplateSerializer.CreateFileNameFromIndex(template.TemplateIndex, template.TemplateName);

            ResourceSetTemplate read = serializer.DeserializeSingleTemplate(fileName, serializer.SerializeSingleTemplate(template));

            Assert.Equal(7, read.TemplateIndex);
            Assert.Equal("Rack", read.TemplateName);
            ResourceSetTemplateResource resource = Assert.Single(read.ResourceList);
            Assert.Equal(("ALM00001", 30, true, (decimal?)4.5m, (decimal?)null), (resource.ResourceId, resource.ResourceAlarmDelay, resource.ResourceOnLine, resource.ResourceUserDefinedAlarmThresholdHigh, resource.ResourceUserDefinedAlarmThresholdLow));
        }

        /// <summary>A template file whose alarm delay is no number is refused, naming the tag.</summary>
        [Fact]
        public void AResourceSetTemplateWithAWrongValueIsRefused()
        {
            const string content = "<resourceSetTemplate name=\"Rack\"><resource id=\"ALM00001\"><description /><alarmDelay>soon</alarmDelay><color /><onLine>true</onLine></resource></resourceSetTemplate>";
            var error = Assert.Throws<ResourceSetTemplateFileContentFormatException>(() => new ResourceSetTemplateSerializer().DeserializeSingleTemplate("1_Rack.xml", content));
            Assert.Equal(("alarmDelay", "soon", ResourceSetTemplateFileContentFormatException.ErrorType.ElementValueIsNotAnInt), (error.TagOrAttributeName, error.TagOrAtttributeValue, error.Type));
        }

        /// <summary>A template file held open by another program is left out of the scan; a template saved meanwhile still loads.</summary>
        [Fact]
        public void ATemplateFileHeldOpenIsLeftOutOfTheScan()
        {
            string held = Path.Combine(Directory.CreateDirectory(Paths.ResourceSetTemplateFolder).FullName, "999_Held.xml");
            var template = new ResourceSetTemplate { TemplateName = "Scan" + Guid.NewGuid().ToString("N") };
            try
            {
                using (new FileStream(held, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    ResourceSetTemplateManager.Instance.SaveTemplate(template);
                    Assert.Contains(ResourceSetTemplateManager.Instance.TemplateList, t => t.TemplateName == template.TemplateName);
                }
            }
            finally
            {
                File.Delete(held);
                ResourceSetTemplateManager.Instance.RemoveAndDeleteTemplate(template.TemplateIndex);
            }
        }

        /// <summary>A tools package that is no signed file ends its verification as an invalid signature, and the poller reads that.</summary>
        [Fact]
        public void AToolsPackageVerificationKeepsItsOutcomeForThePoller()
        {
            string package = Path.GetTempFileName();
            File.WriteAllText(package, "no package");
            try
            {
                var manager = new UploadManager(null);
                Assert.True(manager.BeginToolsPackageVerification(package));
                for (int i = 0; i < 50 && manager.ToolsUploadStatus != PackageUploadStatus.InvalidPackageSignature; i++)
                    Thread.Sleep(100);
                Thread.Sleep(200);
                Assert.Equal(PackageUploadStatus.InvalidPackageSignature, manager.ToolsUploadStatus);
            }
            finally
            {
                File.Delete(package);
            }
        }

        /// <summary>A missed scan on a Modbus-only interface, at an address no Modbus device can have, keeps the setting it tried.</summary>
        [Fact]
        public void AMissWithNoOtherAllowedScanSettingKeepsTheCurrentOne()
        {
            DeviceCoordinates coordinates = DeviceCoordinates.TryParse("1.15:10"); // address 250, above the Modbus range
            var device = new LeanDevice { Coordinates = coordinates, Template = LeanDeviceTemplate.GetModbusDetectionTemplate(), OriginalTemplateId = LeanDeviceTemplate.ModbusDetectionGuid };
            var observer = new AutoDiscoveryObserver { SupportedProtocolsGetter = _ => NetworkProtocol.Modbus };
            observer.StartObserving(new[] { device }, -1, TimeSpan.Zero);

            var miss = new Thread(() => observer.MarkMiss(coordinates)) { IsBackground = true };
            miss.Start();
            Assert.True(miss.Join(5000), "the miss did not return");

            var retry = Assert.Single(observer.CheckAtInterfaceLoopEnd(coordinates.InterfaceCoordinates).ToRetry);
            Assert.Equal(device.Template.Communication, retry.Item2);
        }
    }
}
