/*
 * Prepares and checks the license files at startup. It can copy the license folder's files into a
 * temporary folder, reconcile the newest master (*.lic) file against TLV5.LIC, and copy the files
 * back afterwards. CheckResetLicenseProcedure reads file semaphores to set the shared
 * MustUseATemporaryFolder flag, which starts true and is cleared only there. Every path property
 * resolves through TargetFolder, so that flag decides which folder each later step uses.
 * Initialize copies the files out, prunes extra masters, runs CheckAndCreateMasterFromLicense up
 * to twice (cleaning between tries when asked), then restores the files and hides the license.
 */
using Dalvato.Go.Common;
using Dalvato.Go.Common.Encryption;
using Dalvato.Go.Common.Enumerations;
using Dalvato.Go.Common.Hardware;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using TraceLevel = Dalvato.Go.Trace.TraceLevel;

namespace Dalvato.Go.Licensing

{
    /// <summary>Custom Actions to check licenses</summary>

    public static class LicenseStarter

    {

        #region internal const definitions

        /// <summary>
        /// File name of the basic master inside TargetFolder. PreliminaryLicenesCheck copies it
        /// onto TLV5.LIC, and CopyLicenseToMaster copies the license back over it.
        /// </summary>
        public static readonly string BasicMasterLicenseName = "TertiaLicense10.lic";

        /// <summary>
        /// Read by TargetFolder, CheckTemporaryFolderMustBeUsed and RestoreFromTemporaryFolder, so
        /// it must be settled before any of them run. Only CheckResetLicenseProcedure sets it to
        /// false, when neither semaphore is present.
        /// </summary>
        public static bool MustUseATemporaryFolder = true;

        private static readonly string LicenseFileName = @"TLV5.LIC";

        private static string TargetFolder
        {
            // When the flag is true, all reads and writes go to the temporary subfolder of the
            // application folder. When it is false, they go straight to License.Tlv5WorkingPath.
            get { return MustUseATemporaryFolder ? TemporaryFolderPath : SourceFolder; }
        }

        /// <summary>
        /// Fixed subfolder of the application folder that holds the staged copies. It is recreated
        /// empty when staging starts and deleted on restore.
        /// </summary>
        private static string TemporaryFolderPath { get { return Path.Combine(FileSystemHelper.ApplicationFolder, "_ip1j_1up1it_fi-ng-e_nndiest4.517"); } }

        private static string SourceFolder { get { return License.Tlv5WorkingPath; } }

        private static string LicenseFilePath { get { return Path.Combine(TargetFolder, LicenseFileName); } }

        private static string BasicFileMasterPath { get { return Path.Combine(TargetFolder, BasicMasterLicenseName); } }

        #endregion



        #region Public Method

        /// <summary>
        /// Handles three semaphore states. With "ready", it only swaps to "approving" and moves no
        /// files. With "approving", it stages the files, cleans the protections and restores. With
        /// neither, it turns staging off for the rest of the run.
        /// </summary>
        public static void CheckResetLicenseProcedure()

        {

            if (FileSystemHelper.FileSemaphoreCheck("ready"))

            {

                Tracer.Trace(TraceLevel.Info, "The semaphore is ready. Approve protections");

                // Remove semaphore

                FileSystemHelper.FileSemaphoreOn("approving");

                // "approving" is switched on before "ready" is removed, so the next call finds
                // "approving" and takes the cleaning branch.
                FileSystemHelper.FileSemaphoreOff("ready");

            }

            else if (FileSystemHelper.FileSemaphoreCheck("approving"))

            {

                // we are in the middle of the cleaning process of protections

                // we have to load and clean them before 

                CheckTemporaryFolderMustBeUsed();

                Tracer.Trace(TraceLevel.Info, "We must clean protections");



                //Clean all

                bool cleaned = CleanProtections();

                // Copies the staged files back to the working folder and deletes the temporary
                // folder. Without this, the cleaned state would stay only in the temporary copy.
                RestoreFromTemporaryFolder();

            }

            else

            {

                // From here on TargetFolder is the working folder, and
                // CheckTemporaryFolderMustBeUsed deletes any leftover temporary folder instead of
                // staging.
                MustUseATemporaryFolder = false;

            }

        }





        /// <summary>

        /// Default way to initialize the lcenses and protecting code.

        /// </summary>

        /// <param name="barCodeGetter">Get the barcode if master is obscured</param>

        public static string Initialize(Func<BarCodeAndMaster> barCodeGetter, out bool mustRestart)

        {

            Tracer.Trace(TraceLevel.Info, "Starting Initializing Licensing (HL_Dalvato)");

            // Returned to the caller. It stays empty unless more than one .lic file is found,
            // because only then is barCodeGetter called.
            string BarCode = string.Empty;

            mustRestart = false;



            // Staging must come first, because the folder listing below reads TargetFolder, which
            // may be the temporary folder.
            CheckTemporaryFolderMustBeUsed();



            try



            {

                License l = new License();

                DirectoryInfo folder = new DirectoryInfo(TargetFolder);

                // The count is taken before PreliminaryLicenesCheck and the deletions below, so it
                // reflects the folder as staged.
                FileInfo[] fileInfoList = folder.GetFiles("*.lic");

                //Verify Tlv5 in ProgramData isn't corrupted

                PreliminaryLicenesCheck();



                // When any .lic file exists, the newest TLV5.LIC is removed. This includes one
                // just copied from the basic master. The status check below then has to work from
                // the master files.
                if (fileInfoList.Length > 0)

                {

                    Tracer.Trace(TraceLevel.Info, $"There are {fileInfoList.Length} licenses in folder");

                    FileInfo fileInfo = GetPossibleLicense();

                    if (fileInfo != null)

                    {

                        bool deleteResult = FileSystemHelper.SafeDelete(fileInfo.FullName, true);

                    }

                }



                // With several masters, the caller chooses the right one. Each file whose name
                // differs from MasterFileName, ignoring case, is deleted. Example: A.lic and B.lic
                // with a returned name of "a.lic" keep A.lic and delete B.lic.
                if (fileInfoList.Length > 1)

                {

                    // Get the barcode to compose the master file :

                    Tracer.Trace(TraceLevel.Info, "There are more than one master file in folder");

                    BarCodeAndMaster barCodeAndMaster = barCodeGetter();

                    BarCode = barCodeAndMaster.BarCode;

                    string correctMasterFileName = barCodeAndMaster.MasterFileName;

                    foreach (var item in fileInfoList)

                    {

                        if (!string.Equals(item.Name, correctMasterFileName, StringComparison.InvariantCultureIgnoreCase))

                        {

                            bool deleteResult = FileSystemHelper.SafeDelete(item.FullName, false);

                        }

                    }



                    //Aggiorna le proprietà lats di write della cartella perché mi cancello il lic .

                    Process.Start(Path.Combine(Paths.BackendFolder, @"X5Updater.exe"));



                    Tracer.Trace(TraceLevel.Info, "Set Last Write Time");

                }



                // Let's start to check the file status . We have three possible cases :

                // 1) File TLV5.LIC is missing , but there is only a master file

                // 2) File TLV5  .LIC is present and the only master file

                // 3) File TLV5.LIC is present and there is another master which is more recent

                // Almost in case 3 , because we stored in the new LIC file the mask of the modules,

                // we have to hope that the user doesn't want to remove any module 

                int tryNumber = 0;

                LicenseCheckResult licenseCheckResult;

                // Runs at most two passes. If the first pass fails with MustCleanProtections,
                // tryNumber becomes 1, the files are cleaned and the loop runs again. A second
                // failure makes tryNumber 2 and ends the loop. A failure without that flag, such
                // as a MAC mismatch, is retried once without cleaning.
                do

                {

                    licenseCheckResult = CheckAndCreateMasterFromLicense(l);

                    if (!licenseCheckResult.IsReady)

                    {

                        tryNumber++;

                        if (licenseCheckResult.MustCleanProtections)

                        {



                            string result = LicenseFileStatus.GetStatusDescription(licenseCheckResult.CheckResult);

                            string attempt = (tryNumber < 1) ? "Second attempt to find a master file" : "";

                            Tracer.Trace(TraceLevel.Warning, @"Licensing failed: " + result + " because " + attempt);

                            //Clean all

                            bool cleaned = CleanProtections();

                        }

                    }

                }

                while (!licenseCheckResult.IsReady && tryNumber <= 1);

                // After two failed passes, only an error is traced. No exception is thrown, and
                // execution continues to the restore step.
                if (!licenseCheckResult.IsReady)

                {

                    Tracer.Trace(TraceLevel.Error, @"Unless one of these two conditions are met, the license update will not be performed properly. ");

                }



                // A restart is requested only when a new license was written during an "approving"
                // cycle. Clearing "approving" and "clean" makes the next
                // CheckResetLicenseProcedure call take its no-semaphore branch.
                if (licenseCheckResult.NewLicenseCreated)

                {

                    if (FileSystemHelper.FileSemaphoreCheck("approving"))

                    {

                        //Remove status semaphores

                        FileSystemHelper.FileSemaphoreOff("approving");

                        FileSystemHelper.FileSemaphoreOff("clean");

                        Tracer.Trace(TraceLevel.Info, "New master license created. We have to forcing compilation with App Sim: SetCritical for forcing project compile");

                        mustRestart = true;

                    }

                }

            }

            catch (Exception ex)

            {

                // Any exception from the steps above is traced and swallowed, so the restore and
                // hiding below still run.
                Tracer.Trace(TraceLevel.Error, "Tlv5 Licensing Dll", ex);

            }

            Tracer.Trace(TraceLevel.Info, "Gestisco licenza");

            // Runs on both success and failure, so staged files always go back to the working
            // folder when staging is on.
            RestoreFromTemporaryFolder();

            try
            {
                // Built from License.Tlv5WorkingPath rather than TargetFolder, because after the
                // restore the license lives in the working folder. A failure to set the Hidden
                // attribute is ignored.
                string licenceFile = Path.Combine(License.Tlv5WorkingPath, License.Tlv5LicenseFile);
                // Set the file to Hidden to prevent deletion by system
                if (File.Exists(licenceFile)) File.SetAttributes(licenceFile, FileAttributes.Hidden);
            }
            catch { }


            return BarCode;

        }

        /// <summary>
        /// If the basic master exists, it is copied over TLV5.LIC. xcopy's /Y overwrites without
        /// asking, /K keeps attributes and /H includes hidden files. The copy is then hidden, and
        /// any error from that is ignored.
        /// </summary>
        private static void PreliminaryLicenesCheck()
        {
            if (File.Exists(BasicFileMasterPath))
            {
                bool resultCopy = ProcessAsUser.ExecuteSynchronousCommand($"/C xcopy \"{BasicFileMasterPath}\" \"{LicenseFilePath}\" /Y /K /H", true);
                try
                {
                    File.SetAttributes(LicenseFilePath, FileAttributes.Hidden);

                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Eventually use a file in the temporary folder to set license
        /// </summary>
        private static void CheckTemporaryFolderMustBeUsed()
        {
            // Staging recreates an empty temporary folder, then copies the license, master and
            // settings files into it. With false passed, nothing is deleted in the working folder.
            if (MustUseATemporaryFolder)
            {
                // create a brand new temporary folder

                string folderPath = FileSystemHelper.BrandNewFolder(TemporaryFolderPath, true);

                // Move the files to the temporary folder

                MoveFilesWithXCopy(SourceFolder, TemporaryFolderPath, false, new[] { @"TLV5.LIC", @"*.lic", @"*.HLSettings" });
            }
            else
            {
                // With staging off, a temporary folder left by an earlier run is removed.
                FileSystemHelper.SafeDeleteFolder(TemporaryFolderPath);
            }
            return;
        }

        /// <summary>
        /// Move the files back from the temporary folder and remove it
        /// </summary>
        private static void RestoreFromTemporaryFolder()
        {
            if (MustUseATemporaryFolder)
            {
                // Makes sure the copy source exists even if staging did not happen in this run.
                FileSystemHelper.EnsureExists(TemporaryFolderPath);

                // Settings files are copied back without clearing the destination. For license and
                // master files, the matching files in the working folder are deleted first, so
                // stale copies there do not survive the restore.
                MoveFilesWithXCopy(TemporaryFolderPath, SourceFolder, false, new[] { @"*.HLSettings" });
                MoveFilesWithXCopy(TemporaryFolderPath, SourceFolder, true, new[] { @"TLV5.LIC", @"*.lic" });
                FileSystemHelper.SafeDeleteFolder(TemporaryFolderPath);
            }
            else
            {
                FileSystemHelper.SafeDeleteFolder(TemporaryFolderPath);
            }
        }

        /// <summary>
        /// Move files with external program usually after deleting of destination files
        /// </summary>
        /// <param name="source">Source folder</param>
        /// <param name="destination">destination folder</param>
        /// <param name="safeDeleteSource">if true force destination deleting</param>
        /// <param name="file">Search schema for files separated by wildcards</param>
        private static void MoveFilesWithXCopy(string source, string destination, bool safeDeleteSource, params string[] file)
        {
            // Each pattern runs one synchronous xcopy command through ProcessAsUser. If
            // safeDeleteSource is true, files matching that pattern in the destination are deleted
            // just before their copy.
            foreach (var item in file)
            {
                if (safeDeleteSource)
                {
                    bool result = FileSystemHelper.SafeDeleteFiles(destination, item, true);
                }
                bool resultCopy = ProcessAsUser.ExecuteSynchronousCommand(string.Format("/C xcopy \"{0}\" \"{1}\" \"{2}\" /Y /K /H", source, item, destination), true);
            }
            // The one-second pause happens once per call after all patterns, not once per pattern.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Starts with every flag false, so each return path only sets what applies. The status and
        /// file path come from CheckLicenseStatus, and the result drives Initialize's retry loop.
        /// </summary>
        private static LicenseCheckResult CheckAndCreateMasterFromLicense(License l)
        {
            LicenseCheckResult result = new LicenseCheckResult
            {
                IsReady = false,
                MustCleanProtections = false,
                CheckResult = CheckLicenseStatus(out string fileToExamine),
                NewLicenseCreated = false
            };
            string statusDescription = LicenseFileStatus.GetStatusDescription(result.CheckResult);

            switch (result.CheckResult)
            {
                // With nothing to examine, the method asks Initialize to clean the protections and
                // retry.
                case LicenseFileStatus.Status.MasterAndLicenseAreMissing:
                    Tracer.Trace(TraceLevel.Info, "Problem detected with security system");
                    result.MustCleanProtections = true;
                    return result;

                case LicenseFileStatus.Status.MasterIsMoreRecentThanLicense:
                case LicenseFileStatus.Status.MasterExistsLicenseIsMissing:
                    // Both cases derive a new TLV5.LIC from the chosen master. fileToExamine is
                    // already a full path, and Path.Combine returns a rooted second argument
                    // unchanged.
                    Tracer.Trace(TraceLevel.Info, @"Calculating the new TLV5.LIC since we have " + statusDescription);
                    // Read the master file
                    bool loaded = l.LoadMaster(Path.Combine(TargetFolder, fileToExamine));
                    // Load the current repository certificate
                    if (!CryptoHelper.SetRepository())
                    {
                        // On a certificate failure, the "clean" semaphore is set and the result is
                        // returned neither ready nor marked for cleaning. The loop then retries
                        // once without cleaning.
                        Tracer.Trace(TraceLevel.Error, "Error loading the repository certificate");
                        FileSystemHelper.FileSemaphoreOn("clean");
                        return result;
                    }



                    // Write the new license on LICENSEFILEPATH
                    string associatedLicense = l.GetAsString(true);

                    // The license is written into TargetFolder, and then the master is deleted,
                    // because the license now replaces it.
                    var written = FileSystemHelper.ManagedWrite(Path.Combine(TargetFolder, License.Tlv5LicenseFile), associatedLicense);

                    // We can remove the master because of the license is the master now
                    var removed = FileSystemHelper.SafeDelete(fileToExamine, true);



                    Tracer.Trace(TraceLevel.Info, "New license (hopefully) created");

                    // This flag is what lets Initialize set mustRestart when the "approving"
                    // semaphore is set.
                    result.NewLicenseCreated = true;

                    result.IsReady = true;

                    return result;

                case LicenseFileStatus.Status.LicenseIsMoreRecentThanMaster:
                case LicenseFileStatus.Status.LicenseExistsMasterIsMissing:
                    // Both cases keep the existing license only if the MAC stored in its ASCII
                    // extended code equals the one HardwareAccess returns for this machine.
                    Tracer.Trace(TraceLevel.Info, @"Calculating the new TLV5.LIC since we have " + statusDescription);

                    // We have to check if the MAC Address in the license matches with the one in the HD 

                    // Load the current license

                    if (!string.IsNullOrEmpty(fileToExamine))
                    {
                        byte[] bytes = FileSystemHelper.ManagedRead(fileToExamine);



                        if (bytes != null)
                        {
                            string extendedCode = bytes.FillStringFromASCII(bytes.Length);

                            License m = new License();

                            MACAddress licenseMAC = m.GetMACFromExtendedCode(extendedCode);

                            MACAddress MAC = HardwareAccess.GetHardDriveSerialNumber(out string mac);

                            if (!string.IsNullOrEmpty(mac))
                            {
                                Tracer.Trace(TraceLevel.Verbose, @"Calculating the new TLV5.LIC since we have " + mac);
                            }

                            // Be sure the license is the right one

                            if (licenseMAC.Equals(MAC))
                            {
                                Tracer.Trace(TraceLevel.Info, "License correctly matched to hardware");
                                result.IsReady = true;

                                return result;

                            }

                            // The license is bogus , we have to exit

                            Tracer.Trace(TraceLevel.Error, "HL5 license does not match with the HD");

                            // On a mismatch, nothing is cleaned and the license is left in place.
                            // The caller only retries the check.
                            result.MustCleanProtections = false;

                            return result;

                        }

                    }

                    // Reached when there is no path or the file could not be read. The result
                    // stays not ready.
                    Tracer.Trace(TraceLevel.Error, "Problem detected with security system");

                    return result;

                default:

                    Tracer.Trace(TraceLevel.Error, "Problem detected with security system");

                    return result;

            }



        }

        /// <summary>
        /// Chooses the newest *.lic as the master candidate and the newest TLV5.LIC as the license.
        /// Example: if the master was written later than the license, it returns
        /// MasterIsMoreRecentThanLicense and examines the master. Equal times fall to the license
        /// branch, because the comparison is strict.
        /// </summary>
        private static LicenseFileStatus.Status CheckLicenseStatus(out string fileToExamine)
        {

            // This placeholder is overwritten on every branch that returns it.
            LicenseFileStatus.Status result = 0;


            DirectoryInfo folder = new DirectoryInfo(TargetFolder);


            var possibleMasterFiles = folder.GetFiles("*.lic").Where(c => c.Exists);

            FileInfo possibleMasterFile = possibleMasterFiles
                .OrderByDescending(c => c.LastWriteTime)
                .FirstOrDefault();

            FileInfo possibleLicenseFile = GetPossibleLicense();


            if (possibleMasterFile == null && possibleLicenseFile == null)
            {
                string status = LicenseFileStatus.GetStatusDescription(LicenseFileStatus.Status.MasterAndLicenseAreMissing);
                Tracer.Trace(TraceLevel.Warning, @"Licensing failed: " + status + " because ");
                fileToExamine = null;
                return LicenseFileStatus.Status.MasterAndLicenseAreMissing;
            }
            else if (possibleMasterFile != null && possibleLicenseFile != null)
            {
                if (possibleMasterFile.LastWriteTime > possibleLicenseFile.LastWriteTime)
                {
                    fileToExamine = possibleMasterFile.FullName;
                    result = LicenseFileStatus.Status.MasterIsMoreRecentThanLicense;
                }
                else
                {
                    fileToExamine = possibleLicenseFile.FullName;
                    result = LicenseFileStatus.Status.LicenseIsMoreRecentThanMaster;
                }
            }
            else if (possibleMasterFile != null)
            {
                fileToExamine = possibleMasterFile.FullName;
                result = LicenseFileStatus.Status.MasterExistsLicenseIsMissing;
            }
            else
            {
                fileToExamine = possibleLicenseFile.FullName;
                result = LicenseFileStatus.Status.LicenseExistsMasterIsMissing;
            }
            return result;
        }


        /// <summary>
        /// Returns the newest TLV5.LIC in TargetFolder, or null if there is none. The exact name
        /// means at most one file can match.
        /// </summary>
        private static FileInfo GetPossibleLicense()
        {

            DirectoryInfo folder = new DirectoryInfo(TargetFolder);
            return folder.GetFiles(@"TLV5.LIC")
                .Where(c => c.Exists).OrderByDescending(c => c.LastWriteTime).FirstOrDefault();

        }

        /// <summary>
        /// Delete all protected files or folders
        /// </summary>
        private static bool CleanProtections()
        {
            // Deletes TLV5.LIC and every *.lic in TargetFolder, then runs the license-to-master
            // copy. It returns false only if one of these steps throws.
            try
            {
                bool resultDelLic = FileSystemHelper.SafeDeleteFiles(TargetFolder, @"TLV5.LIC", true);
                bool resultDelApproves = FileSystemHelper.SafeDeleteFiles(TargetFolder, @"*.lic", true);
                CopyLicenseToMaster();
                return true;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error, "Failed to clean protections", ex);
                return false;
            }
        }

        /// <summary>
        /// Copy the license file over the basic master file
        /// </summary>
        private static void CopyLicenseToMaster()
        {
            // Copies TLV5.LIC onto the basic master with the same xcopy switches as
            // PreliminaryLicenesCheck.
            bool resultCopy = ProcessAsUser.ExecuteSynchronousCommand($"/C xcopy \"{LicenseFilePath}\" \"{BasicFileMasterPath}\" /Y /K /H", true);
        }

        #endregion

        /// <summary>
        /// Carries one pass's outcome back to Initialize. IsReady ends the loop,
        /// MustCleanProtections triggers CleanProtections, and NewLicenseCreated can lead to
        /// mustRestart.
        /// </summary>
        private struct LicenseCheckResult
        {
            public bool IsReady;

            public bool MustCleanProtections;

            public LicenseFileStatus.Status CheckResult;

            public bool NewLicenseCreated { get; set; }
        }

        /// <summary>
        /// Returned by the caller's delegate. MasterFileName is compared ignoring case, and BarCode
        /// becomes Initialize's return value.
        /// </summary>
        public struct BarCodeAndMaster
        {
            public string BarCode;

            public string MasterFileName;
        }
    }
}
