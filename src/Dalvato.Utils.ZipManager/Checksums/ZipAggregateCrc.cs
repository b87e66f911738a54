/*
 * Builds one Crc32 over the CRC values of a series of zip entries, then closes it with a fixed
 * salt and turns the result into a marker entry name such as "12345.checksum" or into UTF-8 text.
 * Callers feed entry CRCs through Update, call UpdateWithSalt once, and only then generate a name,
 * generate content or run a check. The salted flag enforces that order by throwing
 * ApplicationException when it is broken. Checking reads the expected value back from the marker
 * entry's name, not its content. A static round-trip routine exercises ZipManager end to end on
 * disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Dalvato.Utils.ZipManager.Zip;
using Dalvato.Utils.ZipManager.Checksums;
using Dalvato.Utils.ZipManager;

namespace Dalvato.Utils.ZipManager.Checksums
{
    public class ZipAggregateCrc
    {
        private Crc32 _crc;
        private const string AGGEGATE_CRC_FILE_EXTENSION = ".checksum";

        /// <summary>
        /// Set by UpdateWithSalt; after that the CRC is frozen and any further Update throws, while
        /// generation and checking are allowed only from then on.
        /// </summary>
        private bool _saltAdded = false;

        public ZipAggregateCrc()
        {
            _crc = new Crc32();
        }

        internal void Update(ZipEntry zipEntry)
        {
            this.Update(zipEntry.Crc);
        }

        internal void Update(Crc32 crc)
        {
            this.Update(crc.Value);
        }

        /// <summary>
        /// Each value is fed as the 8 bytes from BitConverter in the machine's byte order, so the
        /// result depends on both the values and the order of the calls.
        /// </summary>
        private void Update(long crcValue)
        {
            if(_saltAdded)
                throw new ApplicationException("This crc was already salted. no other update operation are allowed");

            _crc.Update(BitConverter.GetBytes(crcValue));
        }

        internal void UpdateWithSalt()
        {
            _crc.Update(AGGREGATE_CRC_FILE_SALT);
            _saltAdded = true;
        }
        
        internal string GenerateFileName()
        {
            if(!_saltAdded)
                throw new ApplicationException("Salt before generating filename");

            // For a final value of 12345 this yields "12345.checksum", which
            // getAggregateCrcFileValue later parses back to 12345.
            return _crc.Value.ToString() + AGGEGATE_CRC_FILE_EXTENSION;
        }

        internal byte[] GenerateFileContent()
        {
            if(!_saltAdded)
                throw new ApplicationException("Salt before generating filename");

            return Encoding.UTF8.GetBytes(_crc.Value.ToString());
        }

        /// <summary>
        /// Returns false for a null entry, but a name whose stem is not a whole number makes
        /// Int64.Parse throw instead of returning false.
        /// </summary>
        internal bool CheckAggregateCrc(ZipEntry aggregateCrcZipEntry)
        {
            if (!_saltAdded)
                throw new ApplicationException("Salt before checking");

            if (aggregateCrcZipEntry == null)
                return false;

            return getAggregateCrcFileValue(aggregateCrcZipEntry) == _crc.Value;
        }

        /// <summary>
        /// Exact, case-sensitive match on the last extension, so "a.CHECKSUM" or "a.checksum.bak"
        /// does not count.
        /// </summary>
        internal static bool IsAggregateCrcZipEntry(ZipEntry zipEntry) 
        {
            return Path.GetExtension(zipEntry.Name) == AGGEGATE_CRC_FILE_EXTENSION;
        }

        private static long getAggregateCrcFileValue(ZipEntry zipEntry) 
        {
            var nameWithoutExtension = Path.GetFileNameWithoutExtension(zipEntry.Name);

            return Int64.Parse(nameWithoutExtension);
        }

        /// <summary>
        /// Writes 10 root files and 10 subfolders of 10 files each, 110 files in all, under a
        /// folder named by the current tick count. It zips them, verifies the aggregate CRC and
        /// extracts them, throwing ApplicationException if the sorted relative path lists differ;
        /// file contents are not compared.
        /// </summary>
        public static void TestAggregateCrcGenerationAndCheck()
        {
            var zipFileSuffix = DateTime.Now.Ticks.ToString();
            var currentAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var zipRootSurceDirFullPath = Path.Combine(currentAssemblyPath, "zip_" + zipFileSuffix);

            if (!Directory.Exists(zipRootSurceDirFullPath))
                Directory.CreateDirectory(zipRootSurceDirFullPath);

            for (var i = 0; i < 10; i++)
            {
                var fileAtRootLevelFullPath = Path.Combine(zipRootSurceDirFullPath, string.Format("FileAtRootLevel{0}.txt", i));

                File.WriteAllText(fileAtRootLevelFullPath, string.Format("File At Root Level {0} content.", i));
            }
            
            for (var i = 0; i < 10; i++)
            {
                var subdirFullPath = Path.Combine(zipRootSurceDirFullPath, string.Format("Subdir{0}", i));

                Directory.CreateDirectory(subdirFullPath);
                
                for (var j = 0; j < 10; j++)
                {
                    var fileInSubdirFullPath = Path.Combine(subdirFullPath, string.Format("File{0}InSubdir{1}.txt", j, i));

                    File.WriteAllText(fileInSubdirFullPath, string.Format("File {0} in subdir {1} content.", j, i));
                }
            }

            var filesForZip = Directory.GetFiles(zipRootSurceDirFullPath, "*.*", SearchOption.AllDirectories);
            var zipManager = new ZipManager();
            var zipFileFullPath = Path.Combine(currentAssemblyPath, "zip_" + zipFileSuffix + "_produced.zip");

            zipManager.ZipFiles(zipFileFullPath, filesForZip, 9, zipRootSurceDirFullPath);
            
            var aggregateCrcChecked = ZipManager.CheckFileAggregateCrc(zipFileFullPath);
            
            if (!aggregateCrcChecked)
                throw new ApplicationException("Aggregate crc generation is faulted");

            var extractedZipRootNameFullPath = Path.Combine(currentAssemblyPath, "zip_" + zipFileSuffix + "_extracted");

            zipManager.UnZipFile(zipFileFullPath, extractedZipRootNameFullPath);

            var filesExtracted = Directory.GetFiles(extractedZipRootNameFullPath, "*.*", SearchOption.AllDirectories);

            // Stripping each root prefix makes both lists relative, so paths from different base
            // folders can be compared item by item.
            var filesForZipRelativePaths= filesForZip.Select(x => x.Replace(zipRootSurceDirFullPath, "")).OrderBy(x => x).ToList();
            var filesExtractedRelativePaths = filesExtracted.Select(x => x.Replace(extractedZipRootNameFullPath, "")).OrderBy(x => x).ToList();

            if (!filesForZipRelativePaths.SequenceEqual(filesExtractedRelativePaths))
                throw new ApplicationException("Extracted files from zip differs from original files");
        }

        private static byte[] AGGREGATE_CRC_FILE_SALT = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    }
}
