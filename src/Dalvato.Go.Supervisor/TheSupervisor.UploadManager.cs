using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Dalvato.Go.Backend.Shared.Dto.Enums;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Encryption;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using TraceLevel = Dalvato.Go.Trace.TraceLevel;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// Runs one application and one tools verification in the background and exposes their progress
    /// as status fields that callers poll.
    /// </summary>
    public class UploadManager
    {
        PackageUploadStatus _applicationUploadStatus;
        PackageUploadStatus _toolsUploadStatus;

        private TheSupervisor Supervisor { get; }
        public UploadManager(TheSupervisor supervisor)
        {
            Supervisor = supervisor;
        }

        /// <summary>
        /// The current status of the application package upload.
        /// </summary>
        public PackageUploadStatus ApplicationUploadStatus
        {
            get { return _applicationUploadStatus; }
        }

        /// <summary>
        /// The current status of the tools package upload.
        /// </summary>
        public PackageUploadStatus ToolsUploadStatus
        {
            get { return _toolsUploadStatus; }
        }

        /// <summary>
        /// Verify the upgrader package and eventually it applies it if the verify 
        /// is passed.<br/><br/>
        /// <b>Note</b>: this method starts a new task.
        /// </summary>
        /// <param name="savedFilePath">The  path of the file to check or an empty string.</param>
        /// <returns>Whether the verification task could start or not.<br/>
        /// When undetermined, the result is negative. The actual 
        /// result of the verification has to be gathered at some point by invoking 
        /// the <c>ApplicationUploadStatus</c>; thus, running something else to 
        /// detect that the method has finish its task.</returns>
        public Boolean BeginApplicationPackageVerification(String savedFilePath)
        {
            // A null or empty path starts no task and reports false, leaving the status untouched.
            if (String.IsNullOrEmpty(savedFilePath)) return false;

            new Activity<Object, String>(
                "Verify and apply application package", 
                InternalVerifyApplicationPackage, 
                savedFilePath, 
                TimeSpan.FromMinutes(10),
                true,
                () =>
            {
                // Once the task finishes, a status still at the first step (the verification stopped
                // before it reached an outcome) is cleared; any outcome stays for the pollers.
                if (_applicationUploadStatus == PackageUploadStatus.VerifyingPackageSignature)
                    _applicationUploadStatus = PackageUploadStatus.None;
            }).Execute();

            return true;
        }

        /// <summary>
        /// Verify the tools package and eventually it applies it if the verify 
        /// is passed.<br/><br/>
        /// <b>Note</b>: this method starts a new task.
        /// </summary>
        /// <param name="savedFilePath">The  path of the file to check or an empty string.</param>
        /// <returns>Whether the verification task could start or not.<br/>
        /// When undetermined, the result is negative. The actual 
        /// result of the verification has to be gathered at some point by invoking 
        /// the <c>ToolsUploadStatus</c>; thus, running something else to 
        /// detect that the method has finish its task.</returns>
        public Boolean BeginToolsPackageVerification(String savedFilePath)
        {
            if (String.IsNullOrEmpty(savedFilePath)) return false;

            new Activity<Object, String>(
                "Verify and apply tools package",
                InternalVerifyToolsPackage,
                savedFilePath,
                TimeSpan.FromMinutes(10),
                true,
                () =>
                {
                    if (_toolsUploadStatus == PackageUploadStatus.VerifyingPackageSignature)
                        _toolsUploadStatus = PackageUploadStatus.None;
                }).Execute();

            return true;
        }

        /// <summary>
        /// The verifier of the application package.
        /// </summary>
        /// <param name="savedFilePath">The path of the file to verify.</param>
        /// <returns>Nothing.</returns>
        /// <remarks>This is the actual verification method invoked within the new thread</remarks>
        Object InternalVerifyApplicationPackage(String savedFilePath)
        {
            // Set before the long work begins so a poller sees the task has started rather than a
            // stale value.
            _applicationUploadStatus = PackageUploadStatus.VerifyingPackageSignature;

            // The status is passed by ref so intermediate steps are visible while the method runs;
            // the returned final result then replaces them.
            _applicationUploadStatus = VerifyAndExecuteSelfExtractor(
                ref _applicationUploadStatus,
                savedFilePath, 
                Paths.UpgraderFolder, 
                VerifyUpgraderContent);
            
            // Only a fully successful unpack and copy requests a restart; every failure status
            // leaves RestartNeeded alone.
            if (_applicationUploadStatus == PackageUploadStatus.Success)
            {
                _applicationUploadStatus = PackageUploadStatus.SuccessRebootToFinish;
                TheSupervisor.RestartNeeded = true;
            }

            return null;
        }

        /// <summary>
        /// The verifier of the tools package.
        /// </summary>
        /// <param name="savedFilePath">The path of the file to verify.</param>
        /// <returns>Nothing.</returns>
        /// <remarks>This is the actual verification method invoked within the new thread</remarks>
        Object InternalVerifyToolsPackage(String savedFilePath)
        {
            _toolsUploadStatus = PackageUploadStatus.VerifyingPackageSignature;

            // Unlike the application path, a successful tools package triggers no restart.
            _toolsUploadStatus = VerifyAndExecuteSelfExtractor(
                ref _toolsUploadStatus,
                savedFilePath,
                Paths.ToolsFolder,
                VerifyToolsContent);

            return null;
        }

        /// <summary>
        /// The main method. Verify that a software package (it could be the upgrader or the 
        /// supervisor itself) is correctly signed and it contains all the required 
        /// components and then upgrade it.
        /// </summary>
        /// <param name="sfxFilePath">The path to the SFX file to install/check.</param>
        /// <param name="destinationFolder">The folder where the new files should be copied after the check.</param>
        /// <param name="verificationOnContent">The verification to do on the contenet of the SFX file.<br/>
        /// This verification is run against the temporary folder where the deflated files are placed.</param>
        /// <returns>Whether the check - and the upload - was successful or not.</returns>
        /// <remarks>It uses a bunch of methods to check if the package was correct. <br/>
        /// The temporary folder will be always created and destroyed within this method.</remarks>
        PackageUploadStatus VerifyAndExecuteSelfExtractor(
            ref PackageUploadStatus status, 
            String sfxFilePath, 
            String destinationFolder, 
            Func<String, Boolean> verificationOnContent)
        {
            // Passed to the first signature check so its details go to the verbose trace.
            Action<String> TraceDelegate = (z) => Tracer.Trace(TraceLevel.Verbose, z);

            // get a random folder in the temporary folder
            String tUploadFolder = FileSystemHelper.BrandNewFolder(Paths.GetNewUploadDeflatingPath(), true);

            try
            {
                String sfxFileName = Path.GetFileName(sfxFilePath);

                // verify that the package is correctly signed
                status = PackageUploadStatus.VerifyingPackageSignature;
                // The package is checked before it is moved or run, so an unsigned file is never
                // executed and stays at its upload path.
                if (!DigitalSignatureVerification.VerifyWithX509ZallanexElectricOnly(sfxFilePath, TraceDelegate))
                {
                    Tracer.Trace(TraceLevel.Warning, sfxFileName + " is not a valid signed file.");
                    return PackageUploadStatus.InvalidPackageSignature;
                }

                // move self-extractor to temporary folder
                String sfxFileCopyPath = Path.Combine(tUploadFolder, sfxFileName);
                // Moved rather than copied: from here on the package lives only in the temporary
                // folder, which the finally block deletes on every exit, including failures.
                File.Move(sfxFilePath, sfxFileCopyPath);

                // launch command line
                status = PackageUploadStatus.ExtractingPackage;
                // The extractor runs with the temporary folder as working directory, so its output
                // lands there; its switch is passed as given.
                Process process = Process.Start(new ProcessStartInfo(sfxFileCopyPath)
                {
                    Arguments = "-Y",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WorkingDirectory = tUploadFolder
                });

                // check for success
                if (process == null)
                {
                    Tracer.Trace(TraceLevel.Warning, "Error while deflating the " +
                                         sfxFileName + " file. Couldn't start the process.");
                    return PackageUploadStatus.ExtractionFailedProcessDidNotStart;
                }

                // give 10 minutes to the process to be launched and completed
                TimeSpan timeout = TimeSpan.FromMinutes(10);
                // After the timeout the process is left running; only the status reports the
                // timeout, and the folder is still removed in finally.
                process.WaitForExit((Int32) timeout.TotalMilliseconds);
                if (!process.HasExited)
                {
                    Tracer.Trace(TraceLevel.Warning, String.Format(
                                         "Deflating the {0} took more than {1}.", 
                                         sfxFileName, 
                                         timeout));
                    return PackageUploadStatus.ExtractionTimeoutExpired;
                }

                // check exit code
                if (process.ExitCode != 0)
                {
                    Tracer.Trace(TraceLevel.Warning, String.Format(
                                         "Error while deflating the {0} file. Exit code: {1}.",
                                         sfxFileName,
                                         process.ExitCode));
                    return PackageUploadStatus.ExtractionTerminatedWithError;
                }

                // clean folder from package
                FileSystemHelper.SafeDelete(sfxFileCopyPath);

                // verify content (package installation right?)
                status = PackageUploadStatus.ValidatingContent;
                // The content check runs after the package itself was removed, so it sees only
                // extracted files.
                if (!verificationOnContent.Invoke(tUploadFolder))
                {
                    Tracer.Trace(
                        TraceLevel.Underneath1,
                        "Error while verifying soundness for the given file: " + sfxFileName +
                        ". Wrong file?");
                    return PackageUploadStatus.ContentValidationFailed;
                }

                // verify that what is contained in the folder is signed
                status = PackageUploadStatus.VerifyingContentSignatures;
                // Every matching executable must carry a valid signature; one bad file aborts the
                // whole copy, so nothing partial reaches the destination.
                Set<String> executableFilesInUploadFolder = Paths.GetDalvatoDllAndExe(tUploadFolder);
                List<String> executableFilesNotSignedCorrectly = new List<String>();

                foreach (String fileName in executableFilesInUploadFolder)
                {
                    if (DigitalSignatureVerification.VerifyWithX509ZallanexElectricOnly(
                        fileName) == false)
                    {
                        executableFilesNotSignedCorrectly.Add(fileName);
                    }
                }

                // An empty set is only traced, not rejected, so a package with no matching
                // executables can still pass when its content check succeeds.
                if (executableFilesInUploadFolder.Count == 0)
                {
                    Tracer.Trace(TraceLevel.Underneath1, "No executable files found in the upgrade.");
                }

                if (executableFilesNotSignedCorrectly.Count > 0)
                {
                    Tracer.Trace(TraceLevel.Warning, "The following files cannot be trusted.");
                    foreach (String file in executableFilesNotSignedCorrectly)
                        Tracer.Trace(TraceLevel.Verbose, "\t" + file);

                    Tracer.Trace(TraceLevel.Warning, "Upload has been aborted.");
                    return PackageUploadStatus.InvalidContentSignature;
                }

                // at this point the whole marchingegno is checked and it can be copied to the
                // destination folder (upgrade/tools)
                
                Int32 howMany = 
                    FileSystemHelper.RecursiveCopyFiles(
                    tUploadFolder, 
                    destinationFolder, 
                    null);

                Tracer.Trace(TraceLevel.Verbose, String.Format(
                    "{0} files have been copied in {1}",
                    howMany,
                    destinationFolder));
            }
            catch (Exception ex)
            {
                // Any exception, including from the move, the process start or the copy, becomes a
                // single status; a copy failing midway may leave files already placed in the
                // destination.
                Tracer.Trace(TraceLevel.Warning, this, String.Format("{0} - {1}\n{2}", ex, ex.Message, ex.StackTrace));
                return PackageUploadStatus.UnknownError;
            }
            finally
            {
                // Runs on every return path, so the extracted files never outlive one
                // verification.
                FileSystemHelper.SafeDeleteFolder(tUploadFolder);
            }

            // we're all done
            return PackageUploadStatus.Success;
        }

        /// <summary>
        /// Verify that the files are a tools
        /// </summary>
        /// <param name="temporaryFolder">The folder where the files were deflated.</param>
        /// <returns>Whether the check was successful or not.</returns>
        Boolean VerifyToolsContent(String temporaryFolder)
        {
            // Either folder is enough; a package holding only one of the two tools passes.
            return
                Directory.Exists(Path.Combine(temporaryFolder, "LayoutDesigner")) ||
                Directory.Exists(Path.Combine(temporaryFolder, "ModbusTcpConfigurator"));
        }

        /// <summary>
        /// Verify that the files are an upgrade
        /// </summary>
        /// <param name="temporaryFolder">The folder where the files were deflated.</param>
        /// <returns>Whether the check was successful or not.</returns>
        Boolean VerifyUpgraderContent(String temporaryFolder)
        {
            // Only the presence of this file at the top level is required; other content is not
            // checked here.
            return File.Exists(Path.Combine(temporaryFolder, "Upgrader.exe"));
        }

    }
}
