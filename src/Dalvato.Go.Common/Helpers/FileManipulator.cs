/*
 * Copies a directory tree while filtering files through PathCondition predicates, each wrapped in
 * a FileManipulator marked inclusive or exclusive. For each file, every manipulator's condition is
 * called with the path parts from FileSystemHelper.GetPathComponents. A file is skipped only when
 * some exclusive condition matches and no inclusive one does, so an inclusive match overrides
 * exclusions. Subfolders are then copied recursively with the same manipulators, and the Exclude
 * factories build common exclusive conditions.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dalvato.Go.Common.Helpers
{
    public sealed class FileManipulator
    {
        #region Delegates

        public delegate bool PathCondition(string directory, string fileName, string extension, string fullFileName);

        #endregion

        private PathCondition _condition;

        public FileManipulator()
        {
        }

        private FileManipulator( PathCondition condition, bool isInclusive )
        {
            Condition = condition;
            IsInclusive = isInclusive;
        }

        #region Properties

        public PathCondition Condition
        {
            get
            {
                // A missing condition is replaced once by one that never matches. A manipulator
                // from the public constructor therefore matches nothing until Condition is set,
                // and since IsInclusive stays false it acts as an exclusion.
                return _condition ??
                       ( _condition = ( directory, fileName, extension, fullFileName ) => false );
            }
            set
            {
                _condition = value;
            }
        }

        public bool IsInclusive { get; }

        #endregion

        #region Methods

        public static FileManipulator Exclude(PathCondition condition)
        {
            return new FileManipulator( condition, false );
        }

        /// <summary>
        ///     This is designed to recursively copy the contents of a folder while filtering by either including certain folders
        ///     / file names / extensions OR
        ///     excluding exactly those folders / file names / extensions.
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="destinationFolder"></param>
        /// <param name="manipulators"></param>
        public static void RecursiveCopyAndManipulate(
            string sourceFolder, string destinationFolder, params FileManipulator[] manipulators)
        {
            // A missing source folder ends the copy silently, at any depth of the recursion.
            if ( !Directory.Exists( sourceFolder ) )
            {
                return;
            }

            foreach ( string filePath in Directory.GetFiles( sourceFolder ) )
            {
                try
                {
                    string fileName = Path.GetFileName( filePath );
                    string newFilePath = Path.Combine( destinationFolder, fileName );
                    string directoryName;
                    string fileNameWithoutExtension;
                    string extension;
                    string fullFileName;
                    FileSystemHelper.GetPathComponents(
                        filePath,
                        out directoryName,
                        out fileNameWithoutExtension,
                        out extension,
                        out fullFileName );
                    // Every manipulator is evaluated, so the order in which they are passed does
                    // not change the outcome.
                    bool isWillExcluded = false;
                    bool isWillIncluded = false;
                    foreach ( FileManipulator manipulator in manipulators )
                    {
                        PathCondition condition = manipulator.Condition;
                        if ( manipulator.IsInclusive )
                        {
                            if ( condition( directoryName, fileNameWithoutExtension, extension, fullFileName ) )
                            {
                                isWillIncluded = true;
                            }
                        }
                        else
                        {
                            if ( condition( directoryName, fileNameWithoutExtension, extension, fullFileName ) )
                            {
                                isWillExcluded = true;
                            }
                        }
                    }

                    // With no manipulators both flags stay false and the file is copied. Inclusive
                    // conditions never block a file on their own, since an unmatched file with no
                    // exclusion is still copied.
                    if ( !isWillIncluded && isWillExcluded )
                    {
                        continue;
                    }

                    // The folder is created here only when a file is about to be copied into it.
                    FileSystemHelper.EnsureExists( destinationFolder );
                    FileSystemHelper.SetFileReadWrite( newFilePath );
                    File.Copy( filePath, newFilePath, true );
                }
                catch ( Exception )
                {
                    throw;
                }
            }

            foreach ( string subfolder in Directory.GetDirectories( sourceFolder ) )
            {
                DirectoryInfo di = new DirectoryInfo( subfolder );
                // The destination subfolder keeps the source subfolder's name.
                RecursiveCopyAndManipulate( subfolder, Path.Combine( destinationFolder, di.Name ), manipulators );
            }
        }

        public static FileManipulator ExcludeExtensions(params string[] extensions)
        {
            // Matches when the extension part equals any given entry through EqualsInvariant;
            // whether entries need a leading dot depends on GetPathComponents.
            return Exclude( ( _, _, e, _ ) => extensions.Any( e.EqualsInvariant ) );
        }

        public static FileManipulator ExcludeFolder(Regex regex)
        {
            // A null directory part is matched as an empty string.
            return Exclude( ( d, _, _, _ ) => regex.IsMatch( d ?? "" ) );
        }

        public static FileManipulator ExcludeFolderSubstrings(params string[] folderSubstrings)
        {
            return Exclude( ( d, _, _, _ ) => folderSubstrings.Any( d.ContainsInvariant ) );
        }

        public static FileManipulator ExcludeFullName(params string[] fullFileNames)
        {
            // Entries are tested with ContainsInvariant, not EqualsInvariant, against the full
            // file name.
            return Exclude( ( _, _, _, f ) => fullFileNames.Any( f.ContainsInvariant ) );
        }

        public static FileManipulator ExcludeFullName(Regex regex)
        {
            return Exclude( ( _, _, _, f ) => regex.IsMatch( f ?? "" ) );
        }

        public static FileManipulator ExcludeFullPath(Regex regex)
        {
            // Rebuilds the path with a backslash between the directory and the file name, so the
            // regex must expect backslash separators.
            return Exclude( ( d, _, _, f ) => regex.IsMatch( d + @"\" + f ) );
        }

        public static FileManipulator Include(PathCondition condition)
        {
            return new FileManipulator( condition, true );
        }

        #endregion
    }
}
