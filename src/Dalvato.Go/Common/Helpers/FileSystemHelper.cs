/*
 * Finds a file by name below the executing assembly's folder, checking each folder before its
 * subfolders and returning the first full path found, or null. The folder is computed on first use
 * and cached in a static field.
 */
using System;
using System.IO;
using System.Reflection;

namespace Dalvato.Go.Common.Helpers
{
    public class FileSystemHelper
    {
        private static string _applicationFolder;

        public static string GetApplicationFilePath(string fileName)
        {
            return SearchFileRecursive(ApplicationFolder, fileName);
        }

        public static string ApplicationFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_applicationFolder))
                {
                    var fileInfo = new FileInfo(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                    if (fileInfo.Directory != null)
                        _applicationFolder = fileInfo.Directory.FullName;
                }
                return _applicationFolder;
            }
        }

        private static string SearchFileRecursive(string baseFolderPath, string fileName)
        {
            var path = Path.Combine(baseFolderPath, fileName);
            if (File.Exists(path))
                return path;

            // A folder that can't be listed throws out of the whole search rather than being
            // skipped.
            var folders = Directory.GetDirectories(baseFolderPath);
            foreach (var folder in folders)
            {
                path = SearchFileRecursive(folder, fileName);
                if (path != null)
                    return path;
            }
            return null;
        }
    }
}
