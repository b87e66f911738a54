using System;
using System.IO;

using Dalvato.Go.Common.Helpers;
using Dalvato.Utils.ZipManager.Checksums;
using Dalvato.Utils.ZipManager.Zip;

namespace Dalvato.Utils.ZipManager
{
    /// <summary>
    /// Provides tools for zipping and unzipping files
    /// </summary>
    public class ZipManager
    {
        #region -- EVENTS --

        /// <summary>
        /// Event for getting the progress of the compress or uncompress
        /// </summary>
        public event EventHandler ZipManagerEvtHandler;

        /// <summary>
        /// Raise the <see cref="ZipManagerEvtHandler">ZipManager</see>.
        /// </summary>
        /// <param name="e"><see cref="ZipManagerEventArgs">Event's arguments</see></param>
        protected virtual void OnZipManagerEventHandler(ZipManagerEventArgs e)
        {
            // Copy the delegate first so a handler removed on another thread between the null
            // check and the call cannot cause a null reference.
            EventHandler temp = ZipManagerEvtHandler;
            if (temp != null)
                temp(this, e);
        }

        #endregion

        #region -- METHODS --

        /// <summary>
        /// Check the validity of compressed files
        /// </summary>
        /// <param name="zipFilePath">File path</param>
        /// <returns></returns>
        public static bool CheckFile(string zipFilePath)
        {
            // Opening the archive is the only check here: any failure to parse it counts as
            // invalid.
            ZipFile zFile = null;

            try
            {
                // The constructor reads the central directory, so a truncated or corrupt file
                // throws here.
                zFile = new ZipFile(zipFilePath);
            }
            catch
            {
                return false;
            }
            
            //close ZipFile for others streamreader
            zFile.Close();
            
            return true;
        }

        /// <summary>
        /// True only when the stored checksum entry matches the one rebuilt from every other entry;
        /// a missing checksum entry or any exception yields false.
        /// </summary>
        public static bool CheckFileAggregateCrc(string zipFilePath)
        {
            ZipFile zFile = null;
            try
            {
                // Rebuilt in archive order and compared against the stored entry, mirroring how
                // ZipFiles produced it.
                var azc = new ZipAggregateCrc();
                ZipEntry entryAzc = null;

                zFile = new ZipFile(zipFilePath);
                foreach (ZipEntry entry in zFile)
                {
                    // The checksum entry must not be fed into its own aggregate, otherwise no
                    // archive could ever match.
                    if (ZipAggregateCrc.IsAggregateCrcZipEntry(entry))
                        entryAzc = entry;
                    else
                        azc.Update(entry);
                }

                // Salt is added last, after all entries, matching the order used when writing.
                azc.UpdateWithSalt();
                return azc.CheckAggregateCrc(entryAzc);
            }
            catch
            {
                return false;
            }
            finally
            {
                zFile?.Close();
            }
        }

        /// <summary>
        /// Scans entries sequentially without loading the central directory; returns true at the
        /// first entry the predicate accepts, false on no match or any error.
        /// </summary>
        public static bool Contains( string zipFilePath, Func<ZipEntry, bool> check )
        {
            try
            {                
                // Read sharing lets other readers keep the archive open while it is scanned.
                using ( FileStream fs = new FileStream( zipFilePath, FileMode.Open, FileAccess.Read, FileShare.Read ) )
                using ( ZipInputStream s = new ZipInputStream( fs ) )                
                {
                    var entry = s.GetNextEntry();
                    while (entry != null)
                    {
                        if ( check.Invoke( entry ) )
                        {
                            return true;
                        }

                        entry = s.GetNextEntry();
                    }
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Unzip file into output path number.Max of file to unzip: 4 294 967 295.Un/zip is possible with all windows versions compatible with the .net framework
        /// </summary>
        /// <param name="zipFilePath">Path of the compressed file</param>
        /// <param name="outputPath">Target output folder</param>
        /// <param name="removeFile"></param>
        /// <returns></returns>
        public bool UnZipFile(string zipFilePath, string outputPath, bool removeFile)
        {
            bool result = true;
            // Extracting to a fresh temporary folder first means the output folder is only touched
            // after the whole archive unpacked successfully.
            string temporaryTargetFolder = Path.Combine(Path.GetTempPath(), "T" + StringHelper.LexicographicTimestampFormat(DateTime.Now));
            if (!Directory.Exists(temporaryTargetFolder))
                Directory.CreateDirectory(temporaryTargetFolder);

            try
            {
                result = UnZipFile(zipFilePath, temporaryTargetFolder);
            }
            catch
            {
                result = false;
            }
            
            // On failure nothing is copied, so a partial extraction never reaches outputPath.
            if (result)
            {
                FileSystemHelper.CopyOrMoveAll(temporaryTargetFolder, outputPath, true, false);
                if (removeFile && File.Exists(zipFilePath))
                    File.Delete(zipFilePath);
            }

            // The temporary folder is removed whether extraction succeeded or not.
            if (Directory.Exists(temporaryTargetFolder))
                Directory.Delete(temporaryTargetFolder, true);

            return result;
        }

        /// <summary>
        /// Unzip file into output path number.Max of file to unzip: 4 294 967 295.Un/zip is possible with all windows versions compatible with the .net framework
        /// </summary>
        /// <param name="zipFileName">Path of the compressed file</param>
        /// <param name="outPath">Target output folder</param>
        public bool UnZipFile(string zipFileName, string outPath)
        {
            try
            {
                // Entries are copied in 4096-byte chunks, so memory use does not grow with entry
                // size.
                const int BUFFER_SIZE = 4096;
                int capacity;
                var buffer = new byte[BUFFER_SIZE];

                //open zip file connexion
                ZipFile zFile = new ZipFile(File.OpenRead(zipFileName));

                //send Event
                OnZipManagerEventHandler(new ZipManagerEventArgs(ZipManagerEventType.Start, (int)zFile.Size));

                //create target directory if needed
                if (!Directory.Exists(outPath))
                    Directory.CreateDirectory(outPath);

                foreach (ZipEntry entry in zFile)
                {
                    // The checksum entry is internal to the archive format and is never written to
                    // disk.
                    if (ZipAggregateCrc.IsAggregateCrcZipEntry(entry))
                        continue;

                    //Replace '?' by '_' to keep file and folder name in relation with original zipfile content
                    //Othewise they will be changed and generate  bad behavior
                    string entryName = entry.Name.Replace('?', '_');

                    //get directory name
                    string dirName = Path.GetDirectoryName(entryName) ?? "";

                    //get name of file
                    string name = Path.GetFileName(entryName);

                    string filePath;

                    //create new folder if needed
                    if (dirName != String.Empty)
                    {
                        // Guards against entries like "../x" resolving outside outPath; such an
                        // entry throws and the whole call returns false.
                        filePath = GetPathInsideFolder(outPath, dirName);
                        if (!Directory.Exists(filePath))
                             Directory.CreateDirectory(filePath);

                        //send Event
                        OnZipManagerEventHandler(new ZipManagerEventArgs(ZipManagerEventType.DirectoryEntry, (int)entry.ZipFileIndex));
                    }
                    
                    if (name != String.Empty)
                    {
                        //create new file and stream it
                        filePath = GetPathInsideFolder(outPath, entryName);

                        // An existing file is never overwritten; a numbered suffix is appended
                        // instead.
                        filePath = GetNewFilePath(filePath);

                        using (FileStream streamWriter = File.Create(filePath))
                        {
                            //send Event
                            OnZipManagerEventHandler(new ZipManagerEventArgs(ZipManagerEventType.FileEntry, (int)entry.ZipFileIndex, name, dirName));

                            // A Read returning 0 marks the end of the entry's data.
                            Stream zipStream = zFile.GetInputStream(entry);

                            // Copy the entry in chunks of BUFFER_SIZE bytes
                            while (true)
                            {
                                capacity = zipStream.Read( buffer, 0, buffer.Length );
                                if ( capacity > 0 )
                                    streamWriter.Write( buffer, 0, capacity );
                                else
                                    break;
                            }
                        }
                    }
                }

                //Close zip file connexion
                zFile.Close();

                //send Event
                OnZipManagerEventHandler(new ZipManagerEventArgs(ZipManagerEventType.End));
                
                return true;
            }
            catch (Exception)
            {
                    // Any failure, including a path outside the target folder, is reported only as
                    // false and the End event is not raised.
                    return false;
            }
        }

        /// <summary>
        /// Zip files
        /// </summary>
        /// <param name="zipFileName">File path name of the file to zip</param>
        /// <param name="files">Collection files to zip</param>
        /// <param name="compressionLevel">compression level from 0 to 5 where 0 means compression quick and 5 compression best </param>
        public void ZipFiles(string zipFileName, string[] files, int compressionLevel)
        {
            ZipFiles(zipFileName, files, compressionLevel, string.Empty);
        }

        /// <summary>
        /// Zip files
        /// </summary>
        /// <param name="zipFileName">File path name of the file to zip</param>
        /// <param name="files">Collection files to zip</param>
        /// <param name="compressionLevel">compression level from 0 to 5 where 0 means compression quick and 5 compression best </param>
        /// <param name="rootFolder">Name of the root folder</param>
        public void ZipFiles(string zipFileName, string[] files, int compressionLevel, string rootFolder)
        {
            // Checked before the try so the caller gets this argument error directly.
            if (files == null)
                throw (new ArgumentNullException("files", "Array files null"));

            try
            {
                // Creates the destination folder when the archive path has one; a bare file name
                // writes into the current folder.
                var zipFileFolder = Path.GetDirectoryName(zipFileName);

                if (!String.IsNullOrEmpty(zipFileFolder) && !Directory.Exists(zipFileFolder))
                    Directory.CreateDirectory(zipFileFolder);

                using (FileStream fStreamOut = new FileStream(zipFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    //send Event
                    OnZipManagerEventHandler(new ZipManagerEventArgs(ZipManagerEventType.Start, 0, zipFileName));

                    using (ZipOutputStream zipStreamOut = new ZipOutputStream(fStreamOut))
                    {
                        //define compression level
                        zipStreamOut.SetLevel(compressionLevel);
                        var azc = new ZipAggregateCrc();
                        var fileCrc = new Crc32();

                        foreach (var filePath in files)
                        {
                            // Each file is loaded whole into memory, so very large files need a
                            // matching amount of memory.
                            FileStream fStreamIn = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                            try
                            {
                                var buffer = new byte[fStreamIn.Length];
                                fStreamIn.Read(buffer, 0, buffer.Length);

                                ZipEntry entry;
                                //keep file name and folder only
                                if (String.IsNullOrEmpty(rootFolder))
                                    entry = new ZipEntry(Path.GetFileName(filePath));
                                else
                                {
                                    // Assumes every file path starts with rootFolder; the prefix
                                    // is cut off to give a relative entry name using forward
                                    // slashes, as zip expects.
                                    string entryName = filePath.Substring(rootFolder.Length);
                                    entryName = entryName.Replace("\\", "/");
                                    // A leading slash is dropped so entries stay relative; for
                                    // example root "C:\\cfg" and file "C:\\cfg\\a\\b.xml" give
                                    // "a/b.xml".
                                    entryName = entryName[0] == '/' ? entryName.Substring(1) : entryName;
                                    entry = new ZipEntry(entryName);
                                }
                                entry.DateTime = DateTime.Now;
                                entry.Size = fStreamIn.Length;
                                fStreamIn.Close();
                                
                                // The CRC and size are set before PutNextEntry so the header
                                // already carries them.
                                fileCrc.Reset();
                                fileCrc.Update(buffer);
                                entry.Crc = fileCrc.Value;
                                zipStreamOut.PutNextEntry(entry);

                                zipStreamOut.Write(buffer, 0, buffer.Length);
                                // Each file's CRC feeds the aggregate in the same order the
                                // entries are written, which the checker relies on.
                                azc.Update(fileCrc);
                                buffer = null;
                                                                
                                //send Event
                                OnZipManagerEventHandler(new ZipManagerEventArgs(ZipManagerEventType.FileEntry, (int) entry.ZipFileIndex, Path.GetFileName(entry.Name), Path.GetDirectoryName(entry.Name)));
                            }
                            finally
                            {
                                fStreamIn?.Dispose();
                            }
                        }

                        // Salt goes in only after all file CRCs, matching the order in
                        // CheckFileAggregateCrc.
                        azc.UpdateWithSalt();
                        
                        var azcFileContent = azc.GenerateFileContent();

                        // The checksum entry is written last, after every data entry it covers.
                        ZipEntry entryAzc = new ZipEntry(azc.GenerateFileName());
                        entryAzc.DateTime = DateTime.Now;
                        entryAzc.Size = azcFileContent.Length;
                        fileCrc.Reset();
                        fileCrc.Update(azcFileContent);
                        entryAzc.Crc = fileCrc.Value;
                        zipStreamOut.PutNextEntry(entryAzc);
                        zipStreamOut.Write(azcFileContent, 0, azcFileContent.Length);

                        //send Event
                        OnZipManagerEventHandler(new ZipManagerEventArgs(ZipManagerEventType.FileEntry, (int)entryAzc.ZipFileIndex, Path.GetFileName(entryAzc.Name), Path.GetDirectoryName(entryAzc.Name)));

                        //commit and close
                        zipStreamOut.Finish();
                        // Finish writes the central directory; without it the archive cannot be
                        // opened.
                        zipStreamOut.Flush();
                        zipStreamOut.Close();
                    }

                    //send Event
                    OnZipManagerEventHandler(new ZipManagerEventArgs(ZipManagerEventType.End, 0, zipFileName));
                }
            }
            catch (Exception exception)
            {
                // Rethrowing this way resets the stack trace to this line.
                throw exception;
            }
        }

        #endregion

        /// <summary>
        /// Combines a folder with a relative entry path and makes sure the result stays inside that folder.
        /// </summary>
        /// <param name="baseFolder">The folder the entry belongs to.</param>
        /// <param name="relativePath">The relative path of the entry.</param>
        /// <returns>The full path of the entry.</returns>
        private static string GetPathInsideFolder(string baseFolder, string relativePath)
        {
            // An empty base folder means the current directory; a trailing separator stops a
            // sibling like "out2" from passing a prefix test against "out".
            string basePath = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            // The comparison ignores case, matching how Windows treats paths.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ZipException("Entry path is outside the target folder: " + relativePath);

            return fullPath;
        }

        /// <summary>
        /// Returns a new path if the path is already used.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        /// The new file path.
        /// If the file path isn't used, filePath is returned. Otherwise, a new one is returned.
        /// </returns>
        internal static string GetNewFilePath(string filePath)
        {
            // For example "a.txt" already taken gives "a.txt_0", then "a.txt_1"; the suffix goes
            // after the extension.
            string newFilePath = filePath;
            int i = 0;

            while (File.Exists(newFilePath))
            {
                newFilePath = filePath + "_" + i;
                i++;
            }

            return newFilePath;
        }
    }
}
