/*
 * Manages per-template image, document and package files under the frontend assets folder, and
 * guards them with lock files kept on disk. Each template lives in templates/{id}, with an images
 * subfolder and a files subfolder. The Put methods lock the template, replace the single file in
 * that subfolder and unlock; the Get methods lock, look up the file and build a site-relative URL.
 * A package upload extracts into a shared _temp folder and picks an image and a document from it,
 * while ZipTemplatePackage writes template.json and zips the template folder into the same _temp
 * folder. The static LockSync monitor serialises every lock check and change in this process.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;


namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// File system file handler that provides functions to manage LEAN related assets.
    /// </summary>
    public class LeanFileSystemAssetManager
    {
        #region Constants

        /// <summary>
        /// Resolves to {FrontendFolder}/assets; templates sit in its templates subfolder and
        /// scratch work in its _temp subfolder. The names used here are compile-time constants, so
        /// they are ready even though they are declared below these fields.
        /// </summary>
        private static readonly string BaseAssetsFolder = Path.Combine(Paths.FrontendFolder, AssetsSubfolder);
        private static readonly string BaseTemplatesFolder = Path.Combine(BaseAssetsFolder, TemplatesSubfolder);
        /// <summary>
        /// There are 17 image extensions; DocumentExtensions adds .pdf and .txt to them, so an
        /// image also counts as a document.
        /// </summary>
        private static readonly string[] DefaultImageExtensions = { ".jpg", ".jpeg", ".jfif", ".webp", ".png", ".apng", ".bmp", ".svg", ".svgz", ".xbm", ".ico", ".gif", ".tif", ".tiff", ".pjp", ".pjpeg", ".avif" };
        /// <summary>
        /// Index 1 (.zip) names the package files written to the temporary folder.
        /// </summary>
        private static readonly string[] DefaultTemplatePackageExtensions = { ".json", ".zip" };
        private static readonly string[] ExtraDefaultDocumentExtensions = { ".pdf", ".txt" };
        /// <summary>
        /// Static, so all instances share it. It guards lock-file checks and changes, the lock
        /// counters and all work in the temporary folder. Monitor locks are reentrant, so a method
        /// holding it can call another that takes it again.
        /// </summary>
        private static readonly object LockSync = new object();
        /// <summary>
        /// How long Lock and LockMasterAnd keep retrying, at 10 ms intervals, before giving up.
        /// </summary>
        private static readonly TimeSpan LockTimeout = TimeSpan.FromSeconds(5);
        private static readonly string TemporaryFolderPath = Path.Combine(BaseAssetsFolder, "_temp");
        private const string AssetsSubfolder = "assets";
        private const string LockFileName = ".lock";
        private const string TemplatesSubfolder = "templates";

        #endregion

        #region Fields

        /// <summary>
        /// Maps a template id to its image URL. A null URL is cached too when a template has no
        /// image, and it stays until PutImage evicts the entry.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _imageUrlCache = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Serialises GetDeviceImageUrl, so a cache miss is filled by one caller at a time.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Lock files plus the master lock, as seen by the last CountLocks; only written under
        /// LockSync.
        /// </summary>
        private int _lockCount;
        /// <summary>
        /// Last UTC time CountLocks found no locks at all. If a lock is found while this is more
        /// than 30 seconds old, the lock is treated as stale and every lock is cleared.
        /// </summary>
        private DateTime _lastTimeWithNoLocks = DateTime.MinValue;
        /// <summary>
        /// In bytes: 40 × 1,073,741,824 = 42,949,672,960. IsOverQuota compares the size of the
        /// whole assets folder against it.
        /// </summary>
        public readonly decimal Quota = 42949672960; //40GB

        #endregion

        #region Construction

        public LeanFileSystemAssetManager()
        {
            // Deletes any lock files already on disk and resets the no-lock timestamp, so a new
            // instance starts with no template locked.
            RemoveAllLocks();
        }
        #endregion

        #region Public members

        /// <summary>
        /// Union keeps the order and drops duplicates: the 17 image extensions, then .pdf and .txt.
        /// </summary>
        public IEnumerable<string> DocumentExtensions => ImageExtensions.Union(ExtraDefaultDocumentExtensions);
        public IEnumerable<string> ImageExtensions => DefaultImageExtensions;
        public long MaximumDocumentFileSize => 25 * 1024 * 1024; // 25 MB
        public long MaximumImageFileSize => 5 * 1024 * 1024; // 5 MB
        /// <summary>
        /// 35 MB, which is 36,700,160 bytes; a package of exactly that size is still accepted.
        /// </summary>
        public long MaximumTemplatePackageFileSize => MaximumDocumentFileSize + MaximumImageFileSize + (5 * 1024 * 1024); // 25 MB + 5 MB + 5 MB
        public IEnumerable<string> TemplatePackageExtensions => DefaultTemplatePackageExtensions;

        /// <summary>
        /// Clears the device-assets folder.
        /// </summary>
        /// <param name="exceptions">The IDs of the templates whose assets to keep untouched.</param>
        /// <returns>Number of affected templates.</returns>
        public int ClearAssets(IEnumerable<string> exceptions)
        {
            var templateIds = new List<string>();

            try
            {
                // If listing the templates folder fails for any reason, the method reports 0 and
                // touches nothing.
                var di = new DirectoryInfo(FileSystemHelper.EnsureExists(BaseTemplatesFolder));

                templateIds = di.GetDirectories().Select(i => i.Name).ToList();
            }
            catch (Exception)
            {
                return 0;
            }

            // With no exceptions, every template folder is cleared; Except compares ids exactly
            // and yields each one once. Example: folders A, B and C with exceptions [B] give A and
            // C, so the result is 2.
            var affectedTemplateIds = (exceptions == null ? templateIds : templateIds.Except(exceptions)).ToArray();

            // All affected ids are locked in one attempt, so nothing is deleted if any of them
            // stays locked past the five-second wait. An empty list locks nothing, succeeds and
            // returns 0.
            if (!Lock(affectedTemplateIds))
            {
                return 0;
            }

            try
            {
                foreach (var templateId in affectedTemplateIds)
                {
                    FileSystemHelper.SafeDeleteFolder(GetBaseTemplateFolderPath(templateId));
                }

                return affectedTemplateIds.Length;
            }
            finally
            {
                // Reached only after locking succeeded.
                Unlock(affectedTemplateIds);
            }
        }

        /// <summary>
        /// Copies from the source templateId document to the destination one.
        /// </summary>
        /// <param name="sourceId">The source set ID.</param>
        /// <param name="destinationId">The destination set ID.</param>
        public bool CopyDocument(
            string sourceId,
            string destinationId)
        {
            var fileInfo = FindDocumentFile(sourceId);

            // A source without a document yields null, which makes PutDocument just empty the
            // destination folder and report Ok. PutDocument locks and unlocks the destination
            // itself; no other lock is taken or released here.
            return PutDocument(destinationId, fileInfo?.FullName) == UploadFileResult.Ok;
        }

        /// <summary>
        /// Copies from the source templateId image to the destination one.
        /// </summary>
        /// <param name="sourceId">The source set ID.</param>
        /// <param name="destinationId">The destination set ID.</param>
        public bool CopyImage(
            string sourceId,
            string destinationId)
        {
            var fileInfo = FindImageFile(sourceId);

            // PutImage locks and unlocks the destination itself.
            return PutImage(destinationId, fileInfo?.FullName) == UploadFileResult.Ok;
        }

        /// <summary>
        /// Returns a site-relative URL such as /assets/templates/{id}/files/manual.pdf. It returns
        /// null when the id is null, when the lock can't be taken within five seconds, or when the
        /// files folder holds no document. Unlike the image URL, this one is not cached.
        /// </summary>
        public string GetDeviceDocumentUrl(string templateId)
        {
            if (templateId == null)
            {
                return null;
            }

            if (!Lock(templateId))
            {
                return null;
            }

            try
            {
                var fileInfo = FindDocumentFile(templateId);

                return fileInfo != null ? $"/{AssetsSubfolder}/{TemplatesSubfolder}/{templateId}/files/{fileInfo.Name}" : null;
            }
            finally
            {
                Unlock(new[] { templateId });
            }
        }

        /// <summary>
        /// Repeat requests are served from _imageUrlCache without locking or touching the disk. On
        /// a miss, the method locks the template, finds the image and caches the result, null
        /// included.
        /// </summary>
        public string GetDeviceImageUrl(string templateId)
        {
            lock (_sync)
            {
                // Check if no template id requested
                if (templateId == null)
                {
                    return null;
                }

                // Get the url from the cache already
                if (_imageUrlCache.TryGetValue(templateId, out var imageUrl))
                {
                    return imageUrl;
                }

                // Lock the folder
                if (!Lock(templateId))
                {
                    return null;
                }

                try
                {
                    var fileInfo = FindImageFile(templateId);

                    // The folder segment comes from nameof: "ImageExtensions" becomes "Images" and
                    // then "images", matching GetBaseImagesPath. Example:
                    // /assets/templates/42/images/image_00317.png.
                    imageUrl = fileInfo != null ? $"/{AssetsSubfolder}/{TemplatesSubfolder}/{templateId}/{nameof(ImageExtensions).Replace("Extensions", "s").ToLowerInvariant()}/{fileInfo.Name}" : null;

                    // If an entry appeared meanwhile, the value already stored is kept.
                    _imageUrlCache.AddOrUpdate(templateId, imageUrl, (_, url) => url);

                    return imageUrl;
                }
                finally
                {
                    Unlock(new[] { templateId });
                }
            }
        }

        /// <summary>
        /// Measures the whole assets folder, templates and temporary files alike, and compares the
        /// size with Quota in bytes.
        /// </summary>
        public bool IsOverQuota() => FileSystemHelper.GetDirectorySize(new DirectoryInfo(BaseAssetsFolder), true) > Quota;

        /// <summary>
        /// A null path empties the template's files folder. Otherwise the file is validated, copied
        /// in under its own name, and every other file in that folder is deleted, so at most one
        /// remains. A failed validation returns before anything is copied, so the old document
        /// stays in place. FileIsInUse means the template lock could not be taken within five
        /// seconds.
        /// </summary>
        public UploadFileResult PutDocument(string templateId, string filePath)
        {
            if (!Lock(templateId))
            {
                return UploadFileResult.FileIsInUse;
            }

            try
            {
                var path = GetBaseDocumentsPath(templateId);

                FileSystemHelper.EnsureExists(path);

                if (filePath == null)
                {
                    FileSystemHelper.CleanFolder(path, false);
                    return UploadFileResult.Ok;
                }

                var res = DocumentFileCheck(filePath);
                if (res != UploadFileResult.Ok)
                {
                    return res;
                }

                var isCompleted = false;

                try
                {
                    var fileName = Path.GetFileName(filePath);
                    var destFile = Path.Combine(path, fileName);

                    // If the file already sits at its destination (compared case-insensitively),
                    // the copy is skipped, because File.Copy onto the same file throws; only the
                    // cleanup runs.
                    if (!string.Equals(filePath, destFile, StringComparison.InvariantCultureIgnoreCase))
                    {
                        File.Copy(filePath, destFile, true);
                    }

                    // Runs after the copy, so the old document is removed only once the new one is
                    // in place.
                    DeleteFilesExcept(path, destFile);

                    // A false result from the two-second FileSemaphoreWait on the new file is
                    // reported as UnexpectedError, as is any exception from the copy or the
                    // cleanup.
                    isCompleted = FileSystemHelper.FileSemaphoreWait(destFile, TimeSpan.FromSeconds(2));
                }
                catch
                {
                    return UploadFileResult.UnexpectedError;
                }

                return isCompleted ? UploadFileResult.Ok : UploadFileResult.UnexpectedError;
            }
            finally
            {
                Unlock(templateId);
            }
        }

        /// <summary>
        /// Follows the same flow as PutDocument, but for the images folder, with the image checks
        /// and a generated file name.
        /// </summary>
        public UploadFileResult PutImage(string templateId, string filePath)
        {
            if (!Lock(templateId))
            {
                return UploadFileResult.FileIsInUse;
            }

            try
            {
                var path = GetBaseImagesPath(templateId);

                FileSystemHelper.EnsureExists(path);

                // Evicted before validation, so a cached URL never outlives a change to the folder.
                _imageUrlCache.TryRemove(templateId, out _);

                if (filePath == null)
                {
                    FileSystemHelper.CleanFolder(path, false);
                    return UploadFileResult.Ok;
                }

                var res = ImageFileCheck(filePath);
                if (res != UploadFileResult.Ok)
                {
                    return res;
                }

                var isCompleted = false;

                try
                {
                    // Next's upper bound is exclusive, so the number is 1 to 99999 and D5 always
                    // gives five digits. Example: 317 becomes image_00317.png, keeping the source
                    // file's extension.
                    var randomNumber = new Random().Next(1, 100000);
                    var extension = Path.GetExtension(filePath);
                    var destFile = Path.Combine(path, $"image_{randomNumber:D5}{extension}");

                    if (!string.Equals(filePath, destFile, StringComparison.InvariantCultureIgnoreCase))
                    {
                        File.Copy(filePath, destFile, true);
                    }

                    DeleteFilesExcept(path, destFile);

                    isCompleted = FileSystemHelper.FileSemaphoreWait(destFile, TimeSpan.FromSeconds(2));
                }
                catch
                {
                    return UploadFileResult.UnexpectedError;
                }

                return isCompleted ? UploadFileResult.Ok : UploadFileResult.UnexpectedError;
            }
            finally
            {
                Unlock(templateId);
            }
        }

        /// <summary>
        /// Validates a .json or .zip package and reports the parsed template; for a zip it also
        /// reports the chosen image and document paths. A .json file is parsed where it is. A zip
        /// is copied to _temp/TemplatePackage.zip and extracted into _temp/zipDeflation, so the
        /// returned paths point inside the shared temporary folder. Any exception maps to
        /// UnexpectedError, and out values already set are kept.
        /// </summary>
        public UploadFileResult PutTemplatePackage(
            string filePath,
            out LeanDeviceTemplate leanDeviceTemplate,
            out string documentPath,
            out string imagePath)
        {
            // Cleared first, so each early return reports null for whatever was not produced.
            leanDeviceTemplate = null;
            documentPath = null;
            imagePath = null;

            // The temporary folder is shared with other uploads and ZipTemplatePackage.
            lock (LockSync)
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    return UploadFileResult.NoFileSelected;
                }

                // 1. Check file extension
                var extension = Path.GetExtension(filePath);
                if (!extension.EqualsInvariant(".zip") && !extension.EqualsInvariant(".json"))
                {
                    return UploadFileResult.InvalidPackageExtension;
                }

                var fileSize = new FileInfo(filePath).Length;
                // Checked before any copying, so an oversized package never reaches the temporary
                // folder.
                if (fileSize > MaximumTemplatePackageFileSize)
                {
                    return UploadFileResult.PackageFileTooLarge;
                }

                string fileContents;

                // A bare .json package carries no image or document, so imagePath and documentPath
                // stay null.
                if (extension.EqualsInvariant(".json"))
                {
                    fileContents = File.ReadAllText(filePath);
                    leanDeviceTemplate = LeanDeviceTemplate.FromJson(fileContents);
                    return leanDeviceTemplate == null ? UploadFileResult.InvalidTemplateFile : UploadFileResult.Ok;
                }

                // Clear folder
                var folderPath = FileSystemHelper.BrandNewFolder(FileSystemHelper.AddPath(TemporaryFolderPath, "zipDeflation"), true);

                // 2. Copy zip file to source folder (without deleting it)
                var sourceFilePath = Path.Combine(TemporaryFolderPath, $"TemplatePackage{DefaultTemplatePackageExtensions[1]}");

                // The caller's file is left where it is; the extraction works on this copy.
                File.Copy(filePath, sourceFilePath, true);

                try
                {
                    // 3. Deflate the zip file to destination folder
                    System.IO.Compression.ZipFile.ExtractToDirectory(sourceFilePath, folderPath);
                }
                catch (Exception)
                {
                    return UploadFileResult.InvalidPackageFile;
                }

                // 5. Scan the destination folder for the ".json" file
                var jsonFilePath = Directory.GetFiles(folderPath, "*.json").FirstOrDefault();
                // Only the top level of the extracted folder is searched for JSON, and the first
                // match is used. A zip with no JSON there counts as an invalid package.
                if (jsonFilePath == null)
                {
                    return UploadFileResult.InvalidPackageFile;
                }

                // 6. Deserialize the template
                fileContents = File.ReadAllText(jsonFilePath);
                leanDeviceTemplate = LeanDeviceTemplate.FromJson(fileContents);
                if (leanDeviceTemplate == null)
                {
                    return UploadFileResult.InvalidTemplateFile;
                }

                // 7. Build a list of the extracted image files
                string[] imageFileGlobs = ImageExtensions.Select(e => "*" + e).ToArray();
                // Image candidates are all extracted files with an image extension, as
                // CollectFiles gathers them.
                var imageCandidateFilePaths = FileSystemHelper.CollectFiles(folderPath, imageFileGlobs).ToList();

                // 7.1. Select image filepath
                imagePath = CandidateImageFile(imageCandidateFilePaths);

                // 8. Build a list of the extracted document files
                string[] documentFileGlobs = DocumentExtensions.Select(e => "*" + e).ToArray();
                // Document extensions include the image ones, so this list repeats the image
                // candidates; CandidateDocumentFile skips the one picked as the image.
                var documentCandidateFilePaths = FileSystemHelper.CollectFiles(folderPath, documentFileGlobs).ToList();

                // 8.1. Select document filepath (if any)
                documentPath = CandidateDocumentFile(imagePath, documentCandidateFilePaths);
                // A missing image or document is not an error: its path stays null and the result
                // is still Ok.
                return UploadFileResult.Ok;
            }
            catch (Exception)
            {
                return UploadFileResult.UnexpectedError;
            }
        }

        /// <summary>
        /// Saves the template as template.json in its folder and copies that folder, minus its
        /// .lock file, into _temp/zipCompression. It then zips the copy to _temp/Template.zip and
        /// returns that path. It returns null on a null template, a lock timeout or a zip failure.
        /// The template lock and the master lock are taken first and released in the finally block,
        /// still under LockSync.
        /// </summary>
        public string ZipTemplatePackage(LeanDeviceTemplate template)
        {
            if (template == null)
            {
                return null;
            }

            var templateId = template.Id.ToString();

            // Lock the template and the master-lock
            if (!LockMasterAnd(templateId))
            {
                return null;
            }

            // The master lock alone does not keep a package upload out of the temporary folder.
            lock (LockSync)
            try
            {
                // 2. Save device template into the template folder
                var templateFilePath = Path.Combine(GetBaseTemplateFolderPath(template.Id.ToString()), "template.json");
                // Written before the copy, so the package contains the current template
                // definition.
                template.SaveAsJson(templateFilePath);

                // 3. Create temporary folder (safely removing it if it exists)
                var backupFolderPath = FileSystemHelper.BrandNewFolder(TemporaryFolderPath, true);
                var backupTemplateFolderPath = FileSystemHelper.BrandNewFolder(Path.Combine(backupFolderPath, "zipCompression"), true);

                // 4. Copy files and exclude the lock file
                FileManipulator[] fileManipulators =
                {
                    FileManipulator.ExcludeFullName(LockFileName)
                };
                // The template's own .lock file exists while this runs, because this method holds
                // that lock, so it is excluded from the package.
                FileManipulator.RecursiveCopyAndManipulate(GetBaseTemplateFolderPath(templateId), backupTemplateFolderPath, fileManipulators);

                // 5. Create the definitive zip file
                var targetFilePath = Path.Combine(backupFolderPath, $"Template{DefaultTemplatePackageExtensions[1]}");
                try
                {
                    System.IO.Compression.ZipFile.CreateFromDirectory(backupTemplateFolderPath, targetFilePath);
                }
                catch (Exception)
                {
                    return null;
                }

                return targetFilePath;
            }
            finally
            {
                UnlockTemporaryFolderAnd(templateId);
            }
        }

        #endregion

        #region Private properties

        /// <summary>
        /// The master lock lives at assets/.masterLock, outside the templates folder, so the .lock
        /// scans under templates never find it; CountLocks adds it separately.
        /// </summary>
        private string MasterLockFilePath => Path.Combine(FileSystemHelper.EnsureExists(BaseAssetsFolder), ".masterLock");

        #endregion

        #region Private methods

        /// <summary>
        /// Picks the document in three passes, each skipping the chosen image and any file over 25
        /// MB. The first pass looks for a path containing "document." or "file.", the second for
        /// one under a \files\ folder, and the third takes any remaining file. A leftover image can
        /// still be chosen as the document, and when imageCandidate is null nothing is skipped for
        /// it. Returns null if nothing fits.
        /// </summary>
        private string CandidateDocumentFile(string imageCandidate, IList<string> paths)
        {
            var filePath = paths.FirstOrDefault(p => p != imageCandidate && (p.ContainsInvariant("document.") || p.ContainsInvariant("file.")) && CheckDocumentFileSize(p));
            if (filePath != null)
            {
                return filePath;
            }

            filePath = paths.FirstOrDefault(p => p != imageCandidate && p.ContainsInvariant("\\files\\") && CheckDocumentFileSize(p));
            if (filePath != null)
            {
                return filePath;
            }

            return paths.FirstOrDefault(p => p != imageCandidate && CheckDocumentFileSize(p));
        }

        /// <summary>
        /// Uses the same three-pass order for images: first a path containing "image.", then one
        /// under an \image\ folder, then the first file of at most 5 MB. Returns null if none fits.
        /// </summary>
        private string CandidateImageFile(IList<string> paths)
        {
            var filePath = paths.FirstOrDefault(p => p.ContainsInvariant("image.") && CheckImageFileSize(p));
            if (filePath != null)
            {
                return filePath;
            }

            filePath = paths.FirstOrDefault(p => p.ContainsInvariant("\\image\\") && CheckImageFileSize(p));
            if (filePath != null)
            {
                return filePath;
            }
            return paths.FirstOrDefault(CheckImageFileSize);
        }

        /// <summary>
        /// The limit is inclusive: 26,214,400 bytes passes, and one byte more fails.
        /// </summary>
        private bool CheckDocumentFileSize(string filePath)
        {
            // 3. Check file size
            var fileSize = new FileInfo(filePath).Length;

            if (fileSize > MaximumDocumentFileSize)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The limit is inclusive at 5,242,880 bytes.
        /// </summary>
        private bool CheckImageFileSize(string filePath)
        {
            // 3. Check file size
            var fileSize = new FileInfo(filePath).Length;

            if (fileSize > MaximumImageFileSize)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts the .lock files under the templates folder, plus one if the master lock is held.
        /// Only a total of zero refreshes _lastTimeWithNoLocks, which drives stale-lock recovery.
        /// </summary>
        private void CountLocks()
        {
            lock (LockSync)
            {
                _lockCount = FileSystemHelper.CollectFiles(BaseTemplatesFolder, new[] { LockFileName }).Count();
                _lockCount += FileSystemHelper.FileSemaphoreCheck(MasterLockFilePath) ? 1 : 0;

                if (_lockCount == 0)
                {
                    _lastTimeWithNoLocks = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Deletes only files directly in the folder and leaves subfolders alone. Paths are
        /// compared case-insensitively; they match because both are built from the same folder
        /// path.
        /// </summary>
        private static void DeleteFilesExcept(string folderPath, string keepFilePath)
        {
            foreach (var file in Directory.GetFiles(folderPath))
            {
                if (!string.Equals(file, keepFilePath, StringComparison.InvariantCultureIgnoreCase))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// A missing file yields UnexpectedError rather than NoFileSelected, since PutDocument has
        /// already handled a null path. Image extensions pass here too, because DocumentExtensions
        /// includes them.
        /// </summary>
        private UploadFileResult DocumentFileCheck(string filePath)
        {
            // 1. Check the existence of the specified file
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return UploadFileResult.UnexpectedError;
            }

            // 2. Check file extension
            var extension = Path.GetExtension(filePath);
            if (!DocumentExtensions.ContainsInvariant(extension))
            {
                return UploadFileResult.InvalidDocumentExtension;
            }

            // 3. Check file size
            if (!CheckDocumentFileSize(filePath))
            {
                return UploadFileResult.DocumentFileTooLarge;
            }

            return UploadFileResult.Ok;
        }

        /// <summary>
        /// Returns the first file in the template's files folder with a document extension; an
        /// image counts here. Returns null if the folder is missing or has no such file.
        /// </summary>
        private FileInfo FindDocumentFile(string templateId)
        {
            var di = new DirectoryInfo(GetBaseDocumentsPath(templateId));

            if (!di.Exists)
            {
                return null;
            }

            return di.GetFiles().FirstOrDefault(fi => DocumentExtensions.ContainsInvariant(fi.Extension));
        }

        /// <summary>
        /// Does the same lookup in the images folder, using the image extensions.
        /// </summary>
        private FileInfo FindImageFile(string templateId)
        {
            var di = new DirectoryInfo(GetBaseImagesPath(templateId));

            if (!di.Exists)
            {
                return null;
            }

            return di.GetFiles().FirstOrDefault(fi => ImageExtensions.ContainsInvariant(fi.Extension));
        }

        private string GetBaseDocumentsPath(string templateId) => Path.Combine(BaseTemplatesFolder, templateId, "files");

        /// <summary>
        /// Gives {templates}/{id}/images, with the segment derived from nameof the same way as in
        /// GetDeviceImageUrl.
        /// </summary>
        private string GetBaseImagesPath(string templateId) => Path.Combine(BaseTemplatesFolder, templateId, nameof(ImageExtensions).Replace("Extensions", "s").ToLowerInvariant());

        private string GetBaseTemplateFolderPath(string templateId) => Path.Combine(BaseTemplatesFolder, templateId);

        /// <summary>
        /// Mirrors DocumentFileCheck, using the image extensions and the 5 MB limit.
        /// </summary>
        private UploadFileResult ImageFileCheck(string filePath)
        {
            // 1. Check the existence of the specified file
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return UploadFileResult.UnexpectedError;
            }

            // 2. Check file extension
            var extension = Path.GetExtension(filePath);
            if (!ImageExtensions.ContainsInvariant(extension))
            {
                return UploadFileResult.InvalidImageExtension;
            }

            // 3. Check file size
            if (!CheckImageFileSize(filePath))
            {
                return UploadFileResult.ImageFileTooLarge;
            }

            return UploadFileResult.Ok;
        }

        /// <summary>
        /// Polls TentativeLock every 10 ms until it succeeds or five seconds pass; each attempt
        /// covers all the ids together.
        /// </summary>
        private bool Lock(params string[] templateIds)
        {
            var timeout = DateTime.Now + LockTimeout;

            do
            {
                if (TentativeLock(templateIds))
                {
                    return true;
                }

                Thread.Sleep(10);

            } while (DateTime.Now < timeout);

            return false;
        }

        /// <summary>
        /// Does the same polling for the template lock together with the master lock.
        /// </summary>
        private bool LockMasterAnd(string templateId)
        {
            var timeout = DateTime.Now + LockTimeout;

            do
            {
                if (TentativeLockMasterAnd(templateId))
                {
                    return true;
                }

                Thread.Sleep(10);

            } while (DateTime.Now < timeout);

            return false;
        }
        /// <summary>
        /// Turns off the master lock and deletes every template .lock file, then recounts so the
        /// no-lock timestamp becomes now. Called at construction and by stale-lock recovery.
        /// </summary>
        private void RemoveAllLocks()
        {
            lock (LockSync)
            {
                // Unlock the master lock
                FileSystemHelper.FileSemaphoreOff(MasterLockFilePath);

                // Unlock all the particular templates that are possibly locked
                var paths = FileSystemHelper.CollectFiles(BaseTemplatesFolder, new[] { LockFileName }).ToList();
                foreach (var path in paths)
                {
                    FileSystemHelper.SafeDelete(path, false);
                }

                // Count all the possibly found locks
                CountLocks();
            }
        }

        /// <summary>
        /// Callers that set a lock pass true, so EnsureExists runs on the template folder that will
        /// hold the lock file. Checks and unlocks pass false, so they can't bring a folder back;
        /// this lets ClearAssets unlock templates whose folders it has just deleted.
        /// </summary>
        private string TemplateLockFilePath(string templateId, bool ensureExists)
        {
            return ensureExists ? Path.Combine(FileSystemHelper.EnsureExists(GetBaseTemplateFolderPath(templateId)), LockFileName) : Path.Combine(GetBaseTemplateFolderPath(templateId), LockFileName);
        }

        /// <summary>
        /// All or nothing: no lock file is written unless none of the ids is locked. If one is
        /// locked but the last moment with no locks is more than 30 seconds old, every lock is
        /// cleared and the requested ones are set. Example: with the last zero count at t, a
        /// request at t+31 s for a locked id clears all locks and succeeds, while at t+20 s it
        /// fails and Lock retries. The master lock is not checked here.
        /// </summary>
        private bool TentativeLock(params string[] templateIds)
        {
            lock (LockSync)
            {
                CountLocks();

                // The || stops checking further ids once one is found locked.
                var isLocked = templateIds.Aggregate(false, (current, templateId) => current || FileSystemHelper.FileSemaphoreCheck(TemplateLockFilePath(templateId, false)));

                if (isLocked)
                {
                    if (_lastTimeWithNoLocks + TimeSpan.FromSeconds(30) < DateTime.UtcNow)
                    {
                        RemoveAllLocks();
                    }
                    else
                    {
                        return false;
                    }
                }

                foreach (var templateId in templateIds)
                {
                    FileSystemHelper.FileSemaphoreOn(TemplateLockFilePath(templateId, true));
                }

                return true;
            }
        }

        /// <summary>
        /// Fails while this template's lock or the master lock is held, with the same 30-second
        /// stale rule; other templates' locks don't block it. Only this method checks the master
        /// lock, so the master lock serialises ZipTemplatePackage calls but does not hold off
        /// callers of Lock.
        /// </summary>
        private bool TentativeLockMasterAnd(string templateId)
        {
            lock (LockSync)
            {
                CountLocks();

                if (FileSystemHelper.FileSemaphoreCheck(TemplateLockFilePath(templateId, false)) || FileSystemHelper.FileSemaphoreCheck(MasterLockFilePath))
                {
                    if (_lastTimeWithNoLocks + TimeSpan.FromSeconds(30) < DateTime.UtcNow)
                    {
                        RemoveAllLocks();
                    }
                    else
                    {
                        return false;
                    }
                }

                FileSystemHelper.FileSemaphoreOn(TemplateLockFilePath(templateId, true));
                FileSystemHelper.FileSemaphoreOn(MasterLockFilePath);

                return true;
            }
        }

        /// <summary>
        /// Removes the lock files of the given ids without ensuring that their folders exist.
        /// </summary>
        private void Unlock(params string[] templateIds)
        {
            lock (LockSync)
            {
                foreach (var templateId in templateIds)
                {
                    FileSystemHelper.FileSemaphoreOff(TemplateLockFilePath(templateId, false));
                }
            }
        }

        /// <summary>
        /// Releases the template lock and the master lock taken by LockMasterAnd.
        /// </summary>
        private void UnlockTemporaryFolderAnd(string templateId)
        {
            lock (LockSync)
            {
                FileSystemHelper.FileSemaphoreOff(TemplateLockFilePath(templateId, true));
                FileSystemHelper.FileSemaphoreOff(MasterLockFilePath);
            }
        }

        #endregion
        /// <summary>
        /// Outcomes of the upload methods. FileIsInUse means the five-second lock wait ran out, and
        /// the TooLarge values follow the maximum file size properties.
        /// </summary>
        public enum UploadFileResult
        {
            Ok = 0,
            UnexpectedError = 1,
            FileIsInUse = 2,
            NoFileSelected = 3,
            InvalidPackageExtension = 4,
            PackageFileTooLarge = 5,
            InvalidPackageFile = 6,
            InvalidTemplateFile = 7,
            InvalidImageExtension = 8,
            ImageFileTooLarge = 9,
            InvalidDocumentExtension = 10,
            DocumentFileTooLarge = 11
        }
    }
}
