using System;
using System.IO;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.Supervisor.LeanTemplates;
using Xunit;

namespace Dalvato.Tests
{
    // The template generator (025) run as its users start it, on a driver file built through the driver model.
    public class TemplateGeneratorTests : IDisposable
    {
        const string Exe = "Dalvato.Tools.DataAcquisition.TemplateGenerator.exe";
        readonly string _folder = Path.Combine(Path.GetTempPath(), "dalvato-tg-" + Guid.NewGuid().ToString("N"));

        public TemplateGeneratorTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void WritesJsonAndXmlTemplatesOfADriverFile()
        {
            string driverFile = Path.Combine(_folder, "1234.bin");
            Driver driver = DataAcquisitionTests.BuildDriver();
            // The model's name, which the templates take, stands in the anagraphic lookup.
            driver.Anagraphics.AnagraphicLookup = new SerializableDictionary<IdentityCode, AnagraphicRecord>
            {
                { driver.Anagraphics.Models[0], new AnagraphicRecord { InstrumentName = "EV1234" } }
            };
            // The parameter's default value for the model, from which the template's initial memory is made.
            var setPoint = new NumericDataValue(true, 0, NumericDataValueBinarySize.Default);
            setPoint.SetValue(21);
            driver.ParametersBody.Parameters[1].DefaultValues = new DataValue[] { setPoint };
            driver.SaveBinary(driverFile);
            string templates = Path.Combine(_folder, "templates");

            DriverToolsTests.RunTool(Exe, "-doTemplates -dfi \"" + driverFile + "\" -tfo \"" + templates + "\"", _folder);

            string json = Assert.Single(Directory.GetFiles(templates, "1234_56 EV1234*.json"));
            Assert.Single(Directory.GetFiles(templates, "1234_56 EV1234*.xml"));
            // The template loads as the service's file-system template store reads it.
            LeanDeviceTemplate template = LeanDeviceTemplate.FromJsonFile(json);
            Assert.Equal((ushort)56, template.Model.PolyId);
            Assert.True(LeanTemplateFactory.IsDalvatoSystemTemplate(template));
            Assert.Contains("All templates for driver", File.ReadAllText(Path.Combine(_folder, "CompilerOutput.xml")));
        }

        [Fact]
        public void AWrongArgumentListGivesTheUsageMessage()
        {
            var (_, output) = DriverToolsTests.RunTool(Exe, "-doTemplates -dfi", _folder);
            Assert.Equal("Wrong input parameters", output.Trim());
            Assert.False(File.Exists(Path.Combine(_folder, "CompilerOutput.xml")));
        }
    }
}
