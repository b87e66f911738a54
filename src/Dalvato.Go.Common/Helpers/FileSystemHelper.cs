using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;

namespace Dalvato.Go.Common.Helpers {
    /// <summary>
    /// Provides helper methods to read/write/copy/delete/move files and folders.
    /// </summary>
    [SuppressMessage("Microsoft.Style", "IDE0027:Use block body for accessors.", Justification = "It's better to make readability from the starting curly brace on first row.")]
    public static class FileSystemHelper {
        /// <summary>
        /// Cached on the first read of ApplicationFolder; an empty value is treated as not yet
        /// resolved.
        /// </summary>
        private static string applicationFolder;
        private const string DumpFileName = "DUMP.txt";

        /// <summary>
        /// Gets the application folder.
        /// </summary>
        /// <returns></returns>
        public static string ApplicationFolder {
            get {
                if (!string.IsNullOrEmpty(applicationFolder))
                    return applicationFolder;

                // GetEntryAssembly returns null when the process was started from unmanaged code,
                // so the executing assembly (this library) is the fallback.
                var asm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                applicationFolder = Path.GetDirectoryName(asm.Location);
                return applicationFolder;
            }
        }

        /// <summary>
        /// Sums a base path with a given path, so to have a full path, by using Path.Combine
        /// Example of use: @"D:\PRGServer".AddPath(@"Bin\HEX\GF4X.hex")
        /// </summary>
        /// <param name="basePath">A base folder (or file) path, from which the path components have been removed until there are left only valid components.</param>
        /// <param name="extraPath">A path to be appended to <paramref name="basePath"/>.</param>
        /// <returns></returns>
        public static string AddPath(this string basePath, string extraPath) {
            return Path.Combine(basePath, extraPath);
        }

        /// <summary>
        /// Creates at the given path a new empty folder disk. If a folder already exists at the given path, it is cleared of its
        /// files first, and then returned.
        /// </summary>
        /// <param name="folderPath">Folder path.</param>
        /// <param name="alsoRemoveDirectories">Whether directories have to be deleted.</param>
        /// <returns>The brand new empty folder name.</returns>
        public static string BrandNewFolder(this string folderPath, bool alsoRemoveDirectories = true) {
            // An existing folder keeps its own attributes and is emptied in place rather than
            // deleted and recreated.
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            else
                CleanFolder(folderPath, alsoRemoveDirectories);
            return folderPath;
        }

        /// <summary>
        /// Clean the given folder, including recursively its subfolders.
        /// </summary>
        /// <param name="folderPath">The given folder path. Please note: this folder must exist.</param>
        /// <param name="alsoRemoveDirectories">Whether directories have to be deleted to.</param>
        public static void CleanFolder(string folderPath, bool alsoRemoveDirectories = false) {
            // A missing folder is a no-op, so callers may clean unconditionally.
            if (!Directory.Exists(folderPath))
                return;

            DirectoryInfo directoryInfo;
            try {
                directoryInfo = new DirectoryInfo(folderPath);
            } catch {
                return; // a permission error or unexisting directory
            }

            // Subfolders are handled before the files of this level. Exceptions from
            // GetDirectories or GetFiles are not caught here and reach the caller.
            foreach (var subDirectoryInfo in directoryInfo.GetDirectories()) {
                try {
                    // A failure to reset the folder's attributes is only dumped, so cleaning goes
                    // on.
                    subDirectoryInfo.Attributes = FileAttributes.Normal;
                } catch (Exception e) {
                    DumpException(e);
                }

                // The nested call runs with the default false, so it only empties files in the
                // deeper levels. When removal is requested, SafeDeleteFolder then deletes the
                // remaining tree recursively.
                CleanFolder(subDirectoryInfo.FullName);
                if (alsoRemoveDirectories)
                    SafeDeleteFolder(subDirectoryInfo.FullName);
            }

            foreach (var fileInfo in directoryInfo.GetFiles())
                SafeDelete(fileInfo.FullName);
        }

        /// <summary>
        /// Collects the files matching the given patterns into the given collection.
        /// </summary>
        /// <example>
        /// CollectFiles(folderPath, collection, "*.txt", "*.csv");
        /// </example>
        /// <param name="baseFolderPath">The base folder path.</param>
        /// <param name="collection">The collection of strings to be filled with the collected files.</param>
        /// <param name="patterns">The file patterns.</param>
        public static void CollectFiles(string baseFolderPath, Set<string> collection, params string[] patterns) {
            // A file matching more than one pattern is added once per pattern, and subfolders are
            // walked depth first after this level's files. A missing base folder throws from
            // Directory.GetFiles.
            foreach (var pattern in patterns)
                collection.AddRange(Directory.GetFiles(baseFolderPath, pattern));

            var folders = Directory.GetDirectories(baseFolderPath);
            foreach (var folder in folders)
                CollectFiles(folder, collection, patterns);
        }

        /// <summary>
        /// Returns the files matching the given patterns.
        /// </summary>
        /// <example>
        /// var files = CollectFiles(folderPath, "*.txt", "*.csv");
        /// </example>
        /// <param name="baseFolderPath">The base folder path.</param>
        /// <param name="patterns">The file patterns.</param>
        public static IEnumerable<string> CollectFiles(string baseFolderPath, params string[] patterns) {
            // This is a lazy iterator: the existence check and every directory listing happen only
            // while the caller enumerates. A missing folder yields nothing instead of throwing.
            if (!Directory.Exists(baseFolderPath))
                yield break;

            // Files of one folder come pattern by pattern, and a file matching several patterns is
            // yielded once for each.
            foreach (var pattern in patterns) {
                foreach (var filePath in Directory.GetFiles(baseFolderPath, pattern))
                    yield return filePath;
            }

            var folders = Directory.GetDirectories(baseFolderPath);
            foreach (var folder in folders) {
                var files = CollectFiles(folder, patterns);
                foreach (var filePath in files)
                    yield return filePath;
            }
        }

        /// <summary>
        /// Concatenate several paths by using <see cref="Path.Combine(string[])"/>.
        /// </summary>
        /// <param name="paths">The paths to be concatenated.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SuppressMessage("ReSharper", "IntroduceOptionalParameters.Global", Justification = "No, since it'd break Path.Combine.")]
        public static string Combine(params string[] paths) {
            return Path.Combine(paths);
        }

        /// <summary>
        /// Copies or moves the source folder and its content and subcontent into the target folder.
        /// </summary>
        /// <param name="source">The source folder to be copied or moved.</param>
        /// <param name="target">The target folder into which files are copied/moved.</param>
        /// <param name="move">If <c>true</c>, files and folders are moved and the source folder will be emptied. If <c>false</c>, files
        /// and folders will be only copied, the source folder will remain untouched.</param>
        /// <param name="additive">If <c>true</c>, all pre-existing files and folders in the target folder will be left there. If
        /// <c>false</c>, the target folder content will be recreated.</param>
        public static void CopyOrMoveAll(string source, string target, bool move, bool additive = false) {
            // A missing source is a no-op. Files are always overwritten; additive only decides
            // whether existing target subfolders are wiped first.
            if (!Directory.Exists(source))
                return;

            var sourceDirectory = new DirectoryInfo(source);
            foreach (var file in sourceDirectory.GetFiles()) {
                var targetFilePath = Path.Combine(target, file.Name);
                // first delete the file explicitly since otherwise in the next operation
                // (that may be move or copy), if the file is opened e.g. by Excel, will throw an exception
                if (File.Exists(targetFilePath))
                    File.Delete(targetFilePath);
                // A move is done as copy then delete, so a failure leaves the source file in
                // place.
                File.Copy(file.FullName, targetFilePath, true);
                if (move)
                    File.Delete(file.FullName);
            }

            foreach (var subfolder in sourceDirectory.GetDirectories()) {
                var targetSubfolder = Path.Combine(target, subfolder.Name);
                // Without additive, a target subfolder is removed whole, dropping files that have
                // no counterpart in the source.
                if (!additive && Directory.Exists(targetSubfolder))
                    Directory.Delete(targetSubfolder, true); // remove the folder to clear the content
                Directory.CreateDirectory(targetSubfolder);
                CopyOrMoveAll(subfolder.FullName, targetSubfolder, move, additive);
                // By now the recursive call has emptied this subfolder, so the non-recursive
                // Directory.Delete succeeds.
                if (move)
                    Directory.Delete(subfolder.FullName);
            }
        }

        /// <summary>
        /// Creates a temporary folder at a temporary file path.
        /// </summary>
        /// <returns>The path of the created temporary folder.</returns>
        /// <exception cref="IOException">An I/O error occurred.</exception>
        public static string CreateTemporaryFolder() {
            // Only File.Exists guards the random path. If a folder already sits there,
            // BrandNewFolder empties and reuses it.
            var folderPath = GetTemporaryFilePath();
            BrandNewFolder(folderPath);
            return folderPath;
        }

        /// <summary>
        /// Dumps an exception onto the application folder DUMP.txt
        /// </summary>
        public static void DumpException(Exception exception) {
            DumpException(Path.Combine(ApplicationFolder, DumpFileName), exception);
        }

        /// <summary>
        /// Dumps an exception.
        /// </summary>
        /// <param name="text">An informative text to print.</param>
        /// <param name="exception">The exception.</param>
        public static void DumpException(string text, Exception exception) {
            // Each exception in the InnerException chain gets its own block, outermost first.
            var dump = new StringBuilder();
            // Any failure while building is swallowed, so whatever text was gathered still reaches
            // the trace file.
            try {
                dump.AppendLine(text);
                dump.AppendLine("======================================================");
                dump.AppendFormat(CultureInfo.InvariantCulture, "Timestamp: {0}\n", DateTime.Now.ToLexicographic());
                while (exception != null) {
                    dump.AppendLine("------------------------------------------------------");
                    dump.AppendLine(exception.Message);
                    dump.AppendLine(exception.StackTrace);
                    exception = exception.InnerException;
                }
                dump.AppendLine("======================================================");
            } catch {
                // struggling
            }

            // PrimalTrace adds its own timestamp, so the written entry carries two.
            PrimalTrace(dump.ToString());
        }

        /// <summary>
        /// Verifies that a given path exists, or creates it as brand new folder if not.
        /// </summary>
        /// <param name="folderPath">The given path.</param>
        /// <returns>The same path.</returns>
        public static string EnsureExists(this string folderPath) {
            if (!Directory.Exists(folderPath))
                BrandNewFolder(folderPath);
            return folderPath;
        }

        /// <summary>
        /// Replaces any character that would be unsafe to be used as a file name with an underscore, using as unsafe characters the difference
        /// between the characters set defined by <see cref="Path.GetInvalidFileNameChars"/> and <see cref="char.IsLetterOrDigit(char)"/>.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="removeSpaces">If <c>true</c>, spaces are replaced too.</param>
        /// <returns>A file name with no special character.</returns>
        public static string EpurateCharacters(this string fileName, bool removeSpaces = false) {
            return EpurateCharacters(fileName, "", removeSpaces);
        }

        /// <summary>
        /// Replaces any character that would be unsafe to be used as a file name with the given substitute text, using as unsafe characters
        /// the difference between the characters set defined by <see cref="Path.GetInvalidFileNameChars"/> and
        /// <see cref="char.IsLetterOrDigit(char)"/>.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="substitute">The string replacing unsafe characters.</param>
        /// <param name="removeSpaces">If <c>true</c>, spaces are replaced too.</param>
        /// <returns>A file name with no special character.</returns>
        public static string EpurateCharacters(this string fileName, string substitute, bool removeSpaces = false) {
            // The list is the platform's invalid file name characters plus every non-ASCII
            // character of the name that is not a letter or digit. ASCII punctuation that is valid
            // in file names is kept. With "_" as substitute, "a:b é€.txt" becomes "a_b é_.txt".
            var forbiddenCharacters = Path.GetInvalidFileNameChars().ToList();
            forbiddenCharacters.AddRange(fileName.Where(IsUnsafe));
            if (removeSpaces)
                forbiddenCharacters.Add(' ');
            return forbiddenCharacters.Aggregate(fileName, (current, c) => current.Replace(c.ToString(CultureInfo.InvariantCulture), substitute));

            // Characters below 128 are left to GetInvalidFileNameChars; only non-ASCII ones are
            // judged by IsLetterOrDigit.
            bool IsUnsafe(char c) => c >= 128 && !char.IsLetterOrDigit(c);
        }

        /// <summary>
        /// Check the presence of a port mutex by checking a specific file presence.
        /// </summary>
        /// <param name="fileNameOrPath">The semaphore file name of path (if only the file name, the application folder gets added to it).</param>
        /// <returns><c>true</c> if the semaphore file is disk is set, <c>false</c> otherwise.</returns>
        public static bool FileSemaphoreCheck(this string fileNameOrPath) {
            var filePath = PathIsFullyQualified(fileNameOrPath) ? fileNameOrPath : Path.Combine(ApplicationFolder, fileNameOrPath);
            return File.Exists(filePath);
        }

        /// <summary>
        /// Set to off a mutex semaphore by erasing a semaphore file if present. An error during deletion is not considered critical,
        /// so the exception is safely dumped without propagation.
        /// </summary>
        /// <param name="fileNameOrPath">The semaphore file name of path (if only the file name, the application folder gets added to it).</param>
        public static void FileSemaphoreOff(this string fileNameOrPath) {
            var filePath = PathIsFullyQualified(fileNameOrPath) ? fileNameOrPath : Path.Combine(ApplicationFolder, fileNameOrPath);
            // SafeDelete dumps failures instead of throwing, so switching off a missing or locked
            // semaphore does not raise.
            SafeDelete(filePath);
        }

        /// <summary>
        /// Set to on a mutex sempaphore by creating a semaphore file (empty). If the semaphore is yet present nothing is done.
        /// </summary>
        /// <param name="fileNameOrPath">The semaphore file name of path (if only the file name, the application folder gets added to it).</param>
        public static void FileSemaphoreOn(this string fileNameOrPath) {
            // Only the file's existence carries the state. It is created empty, and an existing
            // file is left untouched.
            var filePath = PathIsFullyQualified(fileNameOrPath) ? fileNameOrPath : Path.Combine(ApplicationFolder, fileNameOrPath);
            if (File.Exists(filePath))
                return;
            using (var fileStream = File.Create(filePath))
                fileStream.Flush();
        }

        /// <summary>
        /// Waits on a semaphore until timeout expires, trying to test every 100 milliseconds.
        /// </summary>
        /// <param name="fileNameOrPath">The semaphore file name of path (if only the file name, the application folder gets added to it).</param>
        /// <param name="timeout">The timeout value.</param>
        /// <returns>If the semaphore turned on within the timeout, <c>true</c>, otherwise <c>false</c>.</returns>
        public static bool FileSemaphoreWait(this string fileNameOrPath, TimeSpan timeout) {
            var path = PathIsFullyQualified(fileNameOrPath) ? fileNameOrPath : Path.Combine(ApplicationFolder, fileNameOrPath);
            var end = DateTime.Now + timeout.Abs();
            // The file is tested at least once even with a zero timeout, then every 100 ms against
            // the wall clock. A 1 s timeout gives about 10 checks.
            do {
                if (File.Exists(path))
                    return true;
                Thread.Sleep(100);
            } while (DateTime.Now < end);

            return false;
        }

        /// <summary>
        /// Returns the literal path of the searched file, recursing into subfolders, or <c>null</c> if the file was not found. The search starts from the
        /// application folder.
        /// </summary>
        /// <param name="fileName">The searched file name.</param>
        /// <returns>The path of the first match, or <c>null</c>.</returns>
        public static string GetApplicationFilePath(string fileName) => SearchFileRecursive(ApplicationFolder, fileName);

        /// <summary>
        /// Returns the total size in bytes of the files contained in a folder.
        /// </summary>
        /// <param name="directoryInfo">The folder.</param>
        /// <param name="recursive">If <c>true</c>, the subfolders are measured too.</param>
        /// <returns>The size in bytes, or 0 if the folder doesn't exist.</returns>
        public static long GetDirectorySize(this DirectoryInfo directoryInfo, bool recursive = true) {
            // Interlocked is needed because the recursive sizes below are added from parallel
            // workers sharing this local.
            var startDirectorySize = 0L;
            if (directoryInfo == null || !directoryInfo.Exists)
                return startDirectorySize;

            foreach (var fileInfo in directoryInfo.GetFiles())
                Interlocked.Add(ref startDirectorySize, fileInfo.Length);

            // Each subfolder is measured on its own task, and each nested call starts its own
            // Parallel.ForEach.
            if (recursive)
                Parallel.ForEach(directoryInfo.GetDirectories(), subDirectory => {
                    Interlocked.Add(ref startDirectorySize, GetDirectorySize(subDirectory, recursive));
                });

            return startDirectorySize;
        }

        /// <summary>
        /// Returns the size in bytes of a file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The file size, or 0 if the file doesn't exist.</returns>
        public static int GetFileSize(string filePath) {
            if (!File.Exists(filePath))
                return 0;
            // Convert.ToInt32 throws OverflowException for files of 2 GiB or more.
            return Convert.ToInt32(new FileInfo(filePath).Length);
        }

        /// <summary>
        /// Splits a path into its components.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="folder">The folder part.</param>
        /// <param name="fileName">The file name without extension.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="fullFileName">The file name with extension.</param>
        public static void GetPathComponents(this string path, out string folder, out string fileName, out string extension, out string fullFileName) {
            // These are pure string operations, so the path need not exist. "C:\a\b.txt" gives
            // "C:\a", "b", ".txt" and "b.txt".
            folder = Path.GetDirectoryName(path);
            fileName = Path.GetFileNameWithoutExtension(path);
            extension = Path.GetExtension(path);
            fullFileName = Path.GetFileName(path);
        }

        /// <summary>
        /// Returns a path in the temporary folder that is not used by any file.
        /// </summary>
        /// <returns>The temporary file path.</returns>
        public static string GetTemporaryFilePath() {
            string filePath;
            do {
                // Only files are checked for a clash, not folders.
                filePath = Path.Combine(Paths.GetTempPath(), Path.GetRandomFileName());
            } while (File.Exists(filePath));
            return filePath;
        }

        /// <summary>
        /// Returns a path in the temporary folder, with the given extension, that is not used by any file.
        /// </summary>
        /// <param name="extension">The extension replacing the random one.</param>
        /// <returns>The temporary file path.</returns>
        public static string GetTemporaryFilePath(string extension) {
            string filePath;
            do {
                // GetRandomFileName yields an 8.3 style name such as "abcdefgh.xyz".
                var fileName = Path.GetRandomFileName();
                fileName = StringHelper.ChopRight(fileName, 3) + extension;
                filePath = Path.Combine(Paths.GetTempPath(), fileName);
            } while (File.Exists(filePath));
            return filePath;
        }

        /// <summary>
        /// Returns whether a given path is an absolute path, rooted on a drive or share.
        /// </summary>
        /// <param name="path">The given path.</param>
        /// <returns><c>true</c> if the path is absolute, <c>false</c> otherwise.</returns>
        public static bool IsAbsolutePath(this string path) {
            // Null, blank or invalid-character paths are not absolute.
            if (!string.IsNullOrWhiteSpace(path) && path.IndexOfAny(Path.GetInvalidPathChars().ToArray()) == -1 && Path.IsPathRooted(path)) {
                var root = Path.GetPathRoot(path);
                // A root of just "\" is relative to the current drive. So "\temp" is not absolute,
                // while "C:\temp" and "\\server\share" are.
                return !root.Equals(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal);
            }
            return false;
        }

        /// <summary>
        /// Read a path string into an array of native bytes.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="logger">An optional action to hook for managing/logging errors.</param>
        /// <returns>The native bytes of the file, or <c>null</c> if an exception occurred.</returns>
        public static byte[] ManagedRead(string path, Action<Exception> logger = null) {
            // A failed open or read gives null, since the lambda result stays at its default.
            return ManagedFile<byte[]>(
                path,
                FileMode.Open,
                FileAccess.Read,
                stream => {
                    var bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    return bytes;
                },
                logger
            ).SecondItem;
        }

        /// <summary>
        /// Write an array of native bytes to a path string.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="content">The native bytes to be written to the file.</param>
        /// <param name="logger">An optional action to hook for managing/logging errors.</param>
        /// <returns><c>true</c> if the write operation succeedede, <c>false</c> otherwise.</returns>
        public static bool ManagedWrite(string path, byte[] content, Action<Exception> logger = null) {
            try {
                // A folder that cannot be created is reported through the logger, and the write is
                // not attempted.
                var folder = Path.GetDirectoryName(path);
                EnsureExists(folder);
            } catch (Exception e) {
                logger?.Invoke(e);
                return false;
            }

            return ManagedFile<object>(
                path,
                FileMode.OpenOrCreate,
                FileAccess.Write,
                fs => {
                    fs.Write(content, 0, content.Length);
                    fs.SetLength(content.Length);
                    return null;
                },
                logger
            ).FirstItem;
        }

        /// <summary>
        /// Writes a string to a path string.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="content">The string to be written to the file.</param>
        /// <param name="logger">An optional action to hook for managing/logging errors.</param>
        /// <returns><c>true</c> if the write operation succeedede, <c>false</c> otherwise.</returns>
        public static bool ManagedWrite(string path, string content, Action<Exception> logger = null) {
            // Encoded as UTF-8 without a byte order mark.
            var bytes = System.Text.Encoding.UTF8.GetBytes(content);
            return ManagedWrite(path, bytes, logger);
        }

        /// <summary>
        /// Returns whether a given path is relative or explicit (fully qualified).
        /// </summary>
        /// <param name="path">The given path.</param>
        /// <returns><c>true</c> if the given path is a fully qualified path, <c>false</c> otherwise.</returns>
        public static bool PathIsFullyQualified(string path) {
            // Only the presence of a separator is tested. "logs\x.sem" counts as qualified and is
            // not joined to the application folder, while "x.sem" is. A null path throws.
            return path.Contains(Path.DirectorySeparatorChar) || path.Contains(Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// Prints a time-stamped log message.
        /// </summary>
        /// <param name="filePath">The path of the trace log.</param>
        /// <param name="text">The text to log out.</param>
        public static void PrimalTrace(string filePath, string text) {
            // Every failure is swallowed, so tracing never throws into the caller.
            try {
                EnsureExists(Path.GetDirectoryName(filePath));
                // Once the file reaches 1 MiB (1,048,576 bytes) it is deleted, and the next line
                // starts a new file. The log therefore never grows much past 1 MiB.
                if (GetFileSize(filePath) >= 1024 * 1024)
                    File.Delete(filePath);
                using (var sw = new StreamWriter(filePath, true))
                    sw.WriteLine("{0} {1}", DateTime.Now.ToLexicographic(), text);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Prints a time-stamped log message, into the application folder.
        /// </summary>
        /// <param name="text">The text to log out.</param>
        public static void PrimalTrace(string text) {
            PrimalTrace(Path.Combine(ApplicationFolder, DumpFileName), text);
        }

        /// <summary>
        /// Prints a T-shaped head text.
        /// </summary>
        public static void PrimalTraceLogStart() {
            var timestamp = DateTime.Now.ToLexicographic();
            // The top bar has 16 underscores for " LOGGER STARTED ", one per timestamp character
            // and one for the trailing space. It therefore sits exactly over the text between "/"
            // and "\" on the next line. PrimalTrace prefixes both lines with the same timestamp,
            // which shifts them equally.
            PrimalTrace($"     ________________{new string('_', timestamp.Length)}_");
            PrimalTrace($"____/ LOGGER STARTED {timestamp} \\____________________________________________________________________");
        }

        /// <summary>
        /// Copies all files (including folders and subfolders) of a given folder into a target folder, if any.
        /// </summary>
        /// <param name="sourceFolder">The source folder.</param>
        /// <param name="targetFolder">The target folder.</param>
        /// <param name="onFileCopiedAction">An optional action to be performed on file copied. If not specified, upon exception a <c>null</c>
        /// string will be sent back.</param>
        /// <returns>The number of copied files.</returns>
        public static int RecursiveCopyFiles(string sourceFolder, string targetFolder, Action<string, Exception> onFileCopiedAction = null) {
            if (!Directory.Exists(sourceFolder))
                return 0;

            var copiedFilesCount = 0;

            foreach (var sourcePath in Directory.GetFiles(sourceFolder)) {
                // The extracted name keeps its leading backslash, which is why it is appended to
                // targetFolder by plain concatenation. The callback receives the name in that form
                // too.
                var fileName = sourcePath.Substring(sourcePath.LastIndexOf(@"\", StringComparison.Ordinal));
                try {
                    // Target folders are only created when a file is copied into them, so empty
                    // source folders are not reproduced.
                    EnsureExists(targetFolder);
                    var targetPath = targetFolder + fileName;
                    // Clears a read-only flag on an existing target, which would otherwise make
                    // the overwriting File.Copy fail.
                    SetFileReadWrite(targetPath);
                    File.Copy(sourcePath, targetPath, true);
                    onFileCopiedAction?.Invoke(fileName, null);
                    // Only successful copies are counted. A failing file is reported to the
                    // callback, and the loop goes on.
                    copiedFilesCount ++;
                } catch (Exception e) {
                    onFileCopiedAction?.Invoke(fileName, e);
                }
            }

            foreach (var sourceFolderPath in Directory.GetDirectories(sourceFolder)) {
                var folderName = new DirectoryInfo(sourceFolderPath).Name;
                var targetSubFolder = Path.Combine(targetFolder, folderName);
                copiedFilesCount += RecursiveCopyFiles(sourceFolderPath, targetSubFolder, onFileCopiedAction);
            }

            return copiedFilesCount;
        }

        /// <summary>
        /// Removes all empty folders in a given path.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        public static void RemoveEmptyFolders(string folderPath) {
            if (!Directory.Exists(folderPath))
                return;

            // Children are handled first, so a folder that becomes empty once its subfolders are
            // removed is removed too, including folderPath itself.
            foreach (var subfolderPath in Directory.GetDirectories(folderPath))
                RemoveEmptyFolders(subfolderPath);

            if (!Directory.GetFileSystemEntries(folderPath).Any())
                SafeDeleteFolder(folderPath);
        }

        /// <summary>
        /// Remove all hidden files in a given folder path.
        /// </summary>
        /// <param name="folder">The source folder.</param>
        public static void RemoveHiddenFiles(string folder) {
            // Searches all subfolders, and the existence check skips files removed since the
            // listing. Hidden folders themselves are kept, and a missing folder throws
            // DirectoryNotFoundException.
            var filesPaths = from file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories)
                             where File.Exists(file)
                             let attributes = File.GetAttributes(file)
                             where (attributes & FileAttributes.Hidden) == FileAttributes.Hidden
                             select file;
            foreach (var filePath in filesPaths)
                SafeDelete(filePath);
        }

        /// <summary>
        /// If the given path is relative, resolve it as absolute from the current folder.
        /// </summary>
        /// <param name="path">The path to be resolved, if relative.</param>
        /// <returns>The absolute resolved path.</returns>
        public static string ResolveRelativePath(this string path) {
            if (!path.IsAbsolutePath()) {
                // The path is joined to the current working directory, not the application folder.
                // GetFullPath then resolves "..", so "..\x" from "C:\a\b" gives "C:\a\x".
                var workingDirectoryUri = new Uri(Path.Combine(Directory.GetCurrentDirectory(), path));
                return Path.GetFullPath(workingDirectoryUri.LocalPath);
            }
            return path;
        }

        /// <summary>
        /// Deletes a file and converts all eventual exceptions into tracer dumps.
        /// </summary>
        /// <param name="filePath">The path of the file to delete.</param>
        /// <param name="deleteFromRestrictedLocations">If set, an attempt of deleting the file will be done by using cmd.exe.</param>
        /// <returns>Whether the file has been correctly deleted.</returns>
        public static bool SafeDelete(string filePath, bool deleteFromRestrictedLocations = false) {
            if (string.IsNullOrEmpty(filePath))
                return false;

            if (deleteFromRestrictedLocations) {
                // A path that could break out of the quotes is not passed to cmd, and the plain
                // delete below is then the only attempt.
                if (IsSafeCommandArgument(filePath))
                    ProcessAsUser.ExecuteSynchronousCommand($"del \"{filePath}\" /F /Q", true);
                // Returns true when the file is gone; otherwise it retries once through the
                // managed path.
                return !File.Exists(filePath) || SafeDelete(filePath);
            }

            // Here a missing file returns false, unlike the restricted branch above.
            if (!File.Exists(filePath))
                return false;

            // File.Delete fails on read-only files, so the attribute is cleared first.
            SetFileReadWrite(filePath);

            try {
                File.Delete(filePath);

                // Windows can keep a deleted file visible while another handle to it is still
                // open. Collecting and running finalizers may close handles this process still
                // holds through unreferenced streams, and the final check below decides the
                // result.
                if (!File.Exists(filePath))
                    return true;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            } catch (Exception e) {
                DumpException($"Failed to delete file: {filePath}", e);
            }
            return !File.Exists(filePath);
        }

        /// <summary>
        /// Deletes a set of files within a path and converts all eventual exceptions into tracer dumps.
        /// </summary>
        /// <param name="folderPath">The path where files to delete are located.</param>
        /// <param name="pattern">Pattern of the files to delete.</param>
        /// <param name="deleteFromRestrictedLocations">If set, an attempt of deleting the file will be done by using cmd.exe.</param>
        /// <returns>Whether the files have been correctly deleted.</returns>
        public static bool SafeDeleteFiles(string folderPath, string pattern, bool deleteFromRestrictedLocations = false) {
            if (string.IsNullOrEmpty(folderPath))
                return false;

            if (string.IsNullOrEmpty(pattern))
                return false;

            if (deleteFromRestrictedLocations) {
                // Both parts are checked, since both end up inside the quoted cmd argument.
                if (!IsSafeCommandArgument(folderPath) || !IsSafeCommandArgument(pattern))
                    return false;
                return ProcessAsUser.ExecuteSynchronousCommand($"del \"{folderPath}\\{pattern}\" /F /Q /A:-", true);
            }

            try {
                var result = true;
                var di = new DirectoryInfo(folderPath);
                foreach (var file in di.GetFiles(pattern))
                    result &= SafeDelete(file.FullName);
                return result;
            } catch (Exception e) {
                DumpException($"Failed to delete files {pattern} from folder {folderPath}.", e);
                return false;
            }
        }

        /// <summary>
        /// Deletes a folder and its content, and converts all eventual exceptions into tracer dumps.
        /// </summary>
        /// <param name="folderPath">The path of the folder to delete.</param>
        public static void SafeDeleteFolder(string folderPath) {
            if (!Directory.Exists(folderPath))
                return;

            // Recursive Directory.Delete fails on read-only files, so attributes are cleared
            // throughout the tree first.
            SetFolderReadWrite(folderPath);
            try {
                Directory.Delete(folderPath, true);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            } catch (Exception e) {
                DumpException($"Failed to delete folder: {folderPath}", e);
            }
        }

        /// <summary>
        /// Saves a <see cref="MemoryStream"/> into a file.
        /// </summary>
        /// <param name="memoryStream">The stream to be saved.</param>
        /// <param name="filePath">The path of the file in which to save the stream.</param>
        /// <returns><c>true</c> if the stream has been correctly saved to the given path, <c>false</c> otherwise.</returns>
        public static bool SaveMemoryStream(MemoryStream memoryStream, string filePath) {
            FileStream fs = null;
            try {
                fs = File.Create(filePath);
                // WriteTo writes the whole buffer regardless of the stream's Position, and
                // File.Create truncates an existing file.
                memoryStream.WriteTo(fs);
                return true;
            } catch {
                return false;
            } finally {
                fs?.Close();
            }
        }

        /// <summary>
        /// Set the working directory to the application folder.
        /// </summary>
        public static bool SetCurrentDirectoryToApplicationPath() {
            try {
                // This uses the location of this library's assembly, which differs from
                // ApplicationFolder when the entry assembly lies elsewhere.
                string exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                if (exepath == null) return false;
                Directory.SetCurrentDirectory(exepath);
                return true;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Sets a file permission to read/write.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public static void SetFileReadWrite(string filePath) {
            try {
                if (!File.Exists(filePath))
                    return;

                // Setting Normal also clears other attributes, such as hidden or system.
                var fileInfo = new FileInfo(filePath) { Attributes = FileAttributes.Normal };
                // An attribute that stays set is only traced, never thrown.
                if (fileInfo.IsReadOnly)
                    PrimalTrace("Couldn't set " + filePath + " to read/write.");
            } catch (Exception e) {
                DumpException(e);
            }
        }

        /// <summary>
        /// Sets a folder permission to read/write.
        /// </summary>
        /// <param name="folderPath">The file path.</param>
        public static void SetFolderReadWrite(string folderPath) {
            try {
                // Only file attributes change; folder attributes are untouched. The two blocks are
                // separate, so an unreadable file list does not stop the walk into subfolders.
                foreach (var filePath in Directory.GetFiles(folderPath))
                    SetFileReadWrite(filePath);
            } catch (Exception) {
            }
            try {
                foreach (var folderSubpath in Directory.GetDirectories(folderPath))
                    SetFolderReadWrite(folderSubpath);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Returns whether a value can be placed between double quotes on a cmd.exe command line without altering the command.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns><c>true</c> if the value holds no quote, variable expansion or line break, <c>false</c> otherwise.</returns>
        private static bool IsSafeCommandArgument(string value) {
            // A double quote would end the quoted argument, percent signs trigger variable
            // expansion, and a line break would start a new command. A null value throws.
            return value.IndexOfAny(new[] { '"', '%', '\r', '\n' }) < 0;
        }

        /// <summary>
        /// Manages a file by surrounding the managed operations on it between a <c>try</c>/<c>catch</c>/<c>finally</c> block, and converting it
        /// into a boolean result and a generic <paramref name="method"/>.
        /// </summary>
        /// <typeparam name="T">The type returned by <paramref name="method"/>.</typeparam>
        /// <param name="path">The file path.</param>
        /// <param name="mode">The file mode.</param>
        /// <param name="access">The file access mode.</param>
        /// <param name="method">The function to be called among the <c>try</c> statements, to perform a managed file operation.</param>
        /// <param name="logger">An optional action to log/manage <paramref name="method"/> eventual exceptions.</param>
        /// <returns>The success of <paramref name="method"/> plus its result. If <paramref name="method"/> is <c>null</c>, the only valid
        /// item is a <c>true</c> success result.</returns>
        private static Pair<bool, T> ManagedFile<T>(string path, FileMode mode, FileAccess access, Func<FileStream, T> method, Action<Exception> logger) {
            var success = true;
            var stuff = default(T);
            FileStream stream = null;
            try {
                // With no method the file is never opened, and the result is a success with the
                // default value.
                if (method != null) {
                    stream = File.Open(path, mode, access);
                    stuff = method.Invoke(stream);
                }
            } catch (Exception e) {
                // Failures from opening as well as from method go to the logger, and the stream is
                // closed in any case.
                logger?.Invoke(e);
                success = false;
            } finally {
                stream?.Close();
            }

            return new Pair<bool, T>(success, stuff);
        }

        /// <summary>
        /// Recursively searches the file starting from the provided base folder path, returning the literal path of its first match, if any.
        /// </summary>
        /// <param name="baseFolderPath">The search base path.</param>
        /// <param name="fileName">The searched file name.</param>
        /// <returns>The first found path (depth first), or <c>null</c> if the searched file path was not found.</returns>
        private static string SearchFileRecursive(string baseFolderPath, string fileName) {
            // fileName may include subfolders. Each folder is tested before its subfolders, depth
            // first, and an unreadable subfolder throws.
            var filePath = Path.Combine(baseFolderPath, fileName);
            if (File.Exists(filePath))
                return filePath;

            foreach (var folderPath in Directory.GetDirectories(baseFolderPath)) {
                filePath = SearchFileRecursive(folderPath, fileName);
                if (filePath != null)
                    return filePath;
            }

            return null;
        }
    }
}
