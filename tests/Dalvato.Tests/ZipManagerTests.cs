using System.IO;
using Xunit;

namespace Dalvato.Tests
{
    public class ZipManagerTests
    {
        [Fact]
        public void ZipThenUnzipGivesTheFilesBackAndTheAggregateCrcHolds()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.bin");
            File.WriteAllText(a, "alpha");
            File.WriteAllBytes(b, new byte[] { 1, 2, 3, 250 });
            string zip = Path.Combine(dir, "out.zip");

            var manager = new Dalvato.Utils.ZipManager.ZipManager();
            manager.ZipFiles(zip, new[] { a, b }, 6);

            Assert.True(Dalvato.Utils.ZipManager.ZipManager.CheckFileAggregateCrc(zip));
            string target = Path.Combine(dir, "x");
            Assert.True(manager.UnZipFile(zip, target));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, File.ReadAllBytes(Path.Combine(target, "b.bin")));
        }
    }
}
