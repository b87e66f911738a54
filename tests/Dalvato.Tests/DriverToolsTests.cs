using System.Diagnostics;
using System.IO;
using Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector;
using Xunit;

namespace Dalvato.Tests
{
    public class DriverToolsTests
    {
        // Runs a tool of the test's folder under the mono that runs the tests, as the launcher starts it.
        static (int code, string output) RunTool(string exe, string args = "", string dir = null)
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
    }
}
