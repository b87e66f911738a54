using System.Diagnostics;
using System.IO;
using Dalvato.Tools.DataAcquisition.DriverGenerator;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector;
using Xunit;

namespace Dalvato.Tests
{
    public class DriverToolsTests
    {
        // Runs a tool of the test's folder under the mono that runs the tests, as the launcher starts it.
        internal static (int code, string output) RunTool(string exe, string args = "", string dir = null)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(DriverToolsTests).Assembly.Location), exe);
            var info = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + path + "\" " + args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir ?? Path.GetTempPath()
            };
            using (var p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, output);
            }
        }

        [Fact]
        public void VersionSelectorReportsNoProviderByItsExitCode()
        {
            var (code, _) = RunTool("Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector.exe");
            // The exit code reaches the parent as its low byte.
            Assert.Equal(VersionSelectorExitCodes.FAILURE & 0xFF, code);
        }
    
        // The launcher runs the selector from X64App/ and X86App/ beside it; with no provider it starts no generator.
        [Fact]
        public void LauncherStartsNoGeneratorWhenTheSelectorFindsNoProvider()
        {
            string here = Path.GetDirectoryName(typeof(DriverToolsTests).Assembly.Location);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            const string launcher = "Dalvato.Tools.DataAcquisition.DriverGenerator.Launcher.exe";
            const string selector = "Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector.exe";
            foreach (string sub in new[] { "X64App", "X86App" })
            {
                Directory.CreateDirectory(Path.Combine(dir, sub));
                File.Copy(Path.Combine(here, selector), Path.Combine(dir, sub, selector));
            }
            File.Copy(Path.Combine(here, launcher), Path.Combine(dir, launcher));

            var (_, output) = RunTool(Path.Combine(dir, launcher), "/compile spec.xlsx /outFile options.txt");
            Assert.Equal("Jet NOT found\nProcess is null\n", output.Replace("\r", ""));
        }

        // The generator reads a specification as its loader does: open, take a sheet, index it by a column, look items up.
        [Fact]
        public void GeneratorReadsASpecificationWorkbookWithoutOleDb()
        {
            string spec = Path.Combine(Path.GetDirectoryName(typeof(DriverToolsTests).Assembly.Location), "DriverToolsSpec.xlsx");
            var workbook = new ExcelRW(spec);
            workbook.Open();

            Assert.False(workbook.HasSheet("Write"));
            Assert.Equal(new[] { "Params", "Client" }, workbook.GetAllSheets().ConvertAll(s => s.SheetName));
            ExcelSheet parameters = workbook.GetSheet(P04354Sheets.P04354_PARAMS);
            // The first row is the title row; the second names the columns.
            Assert.Null(parameters.BuildFastRowSearch("Progressivo"));
            Assert.Equal("Differential", parameters.GetElement("Descrizione", "2"));
            Assert.Equal("C", parameters.GetElement("UmPred", "1"));

            Notification duplicate = workbook.GetSheet(P04354Sheets.P04354_CLIENT).BuildFastRowSearch("Progressivo");
            Assert.True(duplicate.IsError);
            workbook.Close();
        }

        // A layout folder holds the XML layout .ser beside the per-variant .ser files that name its elements.
        [Fact]
        public void RvdConverterReadsTheLayoutBesideTheVariantFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "layout.ser"),
                "<Rvd><policarbonate>12345678</policarbonate><BackgroundImage>bg.png</BackgroundImage><Element><Code>11</Code><X>1</X><Y>2</Y>" +
                "<BitmapOn>on.png</BitmapOn><BitmapOff>off.png</BitmapOff></Element></Rvd>");
            File.WriteAllText(Path.Combine(dir, "123400005678.ser"), "[MENUS]\r\n11=Fan|ID=0\r\n");

            string configuration = new RVDConverter().Convert(dir);
            Assert.Contains("OBJ_STATUS(1)_Fan\t0\t----on.png\t----off.png\t1\t2", configuration);
        }
    }
}
