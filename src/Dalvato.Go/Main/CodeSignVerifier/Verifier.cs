/*
 * Checks the Authenticode signatures of an assembly and, recursively, of every assembly it
 * references. It also compares assembly versions with minimums and checks individual DLLs by
 * signature or SHA-256 digest. Each problem goes into the static SecurityIssues dictionary, keyed
 * by file path, or by assembly full name when a reference cannot be loaded. VerifyLoadedDll is the
 * entry point: it sets up the log file, walks from the main assembly with a fixed table of minimum
 * versions, and then either reports the issues or deletes a previous offline page. The issues are
 * reported to the log, the event log, a desktop text file and an app_offline.htm page built from a
 * template. The static collections are never cleared, so results build up across calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Main.CodeSignVerifier;
using static Dalvato.Go.Main.CodeSignVerifier.NativeMethods;

namespace Dalvato.Go.Main.CodeSignVerifier
{
    /// <summary>
    /// TheExpected signer need at least File Path or certificate thumbprint
    /// </summary>
    internal class ExpectedSigner
    {
        /// <summary>
        /// CN has a fixed default, so an ExpectedSigner with neither Thumbprint nor DN set is still
        /// checked by a case-insensitive substring match on the subject. Thumbprint takes
        /// precedence over DN, and DN over CN.
        /// </summary>
        internal string CN = "Zallanex Electric";
        internal string DN;
        internal string Thumbprint;
    }

    /// <summary>
    /// PE Verifier, based on
    /// MSDN : https://docs.microsoft.com/en-us/windows/desktop/seccrypto/example-c-program--verifying-the-signature-of-a-pe-file
    /// </summary>
    internal static class Verifier
    {
        /// <summary>
        /// Full names of the assemblies that passed without any issue under their path; the
        /// recursive walk also uses this list to avoid visiting an assembly twice.
        /// </summary>
        internal static List<string> VerifiedAssemblies { get; set; } = new List<string>();
        #region Defines
        // Where the logfile is located (in TELEVIS installation folder)
        private static readonly string TELEVIS_DIR_PATH = @"C:\Dalvato\Televis";

        // Log file name
        private static readonly string LOG_FILE_NAME = "CodeSignVerifierLog.txt";

        // Filename of the app offline template file
        private static readonly string APP_OFFLINE_TEMPLATE_FILE_NAME = "app_offline_template.htm";
        // Filename of the app_offline.htm file that will be generated
        private static readonly string APP_OFFLINE_FILE_NAME = "app_offline.htm";

        // Folder containing Desktop full path
        private static readonly string DESKTOP_DIR_PATH = @"C:\Users\Administrator\Desktop";

        private static readonly string DESKTOP_BACKGROUND_IMAGE_FILE_NAME = "TelevisApplicationError.jpg";
        private static readonly string DESKTOP_MESSAGE_FILE_NAME = "TelevisApplicationStartupError.txt";
        #endregion Defines
        #region DllImport WINAPI
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(uint uiAction,
                                                       uint uiParam,
                                                       string pvParam,
                                                       uint fWinIni);
        private static readonly uint SPI_SETDESKWALLPAPER = 20;
        private static readonly uint SPIF_UPDATEINIFILE = 0x01;
        #endregion DllImport WINAPI

        /// <summary>
        /// One message per key; a later issue for the same path replaces the earlier message.
        /// </summary>
        internal static Dictionary<string, string> SecurityIssues { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Receives issues that RedeemSecurityIssue removes from SecurityIssues, so they are kept
        /// but no longer count as failures.
        /// </summary>
        internal static Dictionary<string, string> SecurityIssuesRedeemed { get; set; } = new Dictionary<string, string>();

        #region Verify against Certificate Thumbprint or DN
        /// <summary>
        /// Verify Authenticode signature on given filepath, SHA256 on recent Windows, SHA1 on old Windows
        /// </summary>
        /// <param name="providedFilePath"></param>
        private static void VerifyAuthenticodeSignature(string providedFilePath, ExpectedSigner expectedSigner)
        {
            // The full path is used for the existence check and the native call, while the
            // messages quote the path as it was provided.
            string filePath = Path.GetFullPath(providedFilePath);
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Code '" + providedFilePath + "' not found");
            }

            // The file stays open during the call, so the handle passed alongside the path refers
            // to the same file.
            using (var fileStream = File.OpenRead(filePath))
            {
                IntPtr pCertContext = IntPtr.Zero;
                IntPtr phWVTStateData = IntPtr.Zero;
                try
                {
                    SIGNATURE_INFO sigInfo = new SIGNATURE_INFO();
                    sigInfo.cbSize = (uint)Marshal.SizeOf(sigInfo);
                    // Asks for both embedded Authenticode and catalog signatures, with base
                    // verification and the OS binary check.
                    var flags = SIGNATURE_INFO_FLAGS.SIF_AUTHENTICODE_SIGNED | SIGNATURE_INFO_FLAGS.SIF_BASE_VERIFICATION | SIGNATURE_INFO_FLAGS.SIF_CHECK_OS_BINARY | SIGNATURE_INFO_FLAGS.SIF_CATALOG_SIGNED;
                    int wtSigner = WTGetSignatureInfo(filePath, fileStream.SafeFileHandle.DangerousGetHandle(), flags, ref sigInfo, ref pCertContext, ref phWVTStateData);
                    // A negative result skips the switch and falls through to the "can't be
                    // determined" issue after the native handles are freed.
                    if (wtSigner >= 0)
                    {
                        // Only a VALID or TRUSTED state with a returned certificate can pass the
                        // signer comparison. Unsigned and corrupt states are recorded at once.
                        // Policy and untrusted states pass only when the thumbprint matches. Any
                        // other outcome, including a state not listed here, reaches the issue at
                        // the end of the method.
                        switch (sigInfo.nSignatureState)
                        {
                            case SIGNATURE_STATE.SIGNATURE_STATE_VALID:
                            case SIGNATURE_STATE.SIGNATURE_STATE_TRUSTED:
                                if (pCertContext != IntPtr.Zero)
                                {
                                    switch (sigInfo.nSignatureType)
                                    {
                                        case SIGNATURE_INFO_TYPE.SIT_AUTHENTICODE:
                                            X509Certificate2 signingCert = new X509Certificate2(pCertContext);
                                            if (expectedSigner != null)
                                            {
                                                // Thumbprints are compared case-insensitively. DN
                                                // needs an exact, case-sensitive match with the
                                                // whole subject. CN passes if it appears anywhere in
                                                // the subject, ignoring case: a CN of "example"
                                                // matches the subject "CN=Example Ltd, O=Example".
                                                if (expectedSigner.Thumbprint != null)
                                                {
                                                    if (!signingCert.Thumbprint.Equals(expectedSigner.Thumbprint, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        string message = "Code '" + providedFilePath + "' not authentified by expected signer thumberprint (actual: '" + signingCert.Thumbprint + "')";
                                                        AddSecurityIssue(providedFilePath, message);
                                                    }
                                                }
                                                else if (expectedSigner.DN != null)
                                                {
                                                    if (!signingCert.Subject.Equals(expectedSigner.DN))
                                                    {
                                                        string message = "Code '" + providedFilePath + "' not authentified by expected signer Subject (actual: '" + signingCert.Subject + "')";
                                                        AddSecurityIssue(providedFilePath, message);
                                                    }
                                                }
                                                else if (expectedSigner.CN != null)
                                                {
                                                    if (signingCert.Subject.IndexOf(expectedSigner.CN, StringComparison.OrdinalIgnoreCase) == -1)
                                                    {
                                                        string message = "Code '" + providedFilePath + "' not authentified by expected signer Subject (actual: '" + signingCert.Subject + "')";
                                                        AddSecurityIssue(providedFilePath, message);
                                                    }
                                                }
                                            }
                                            // With no expected signer, any certificate that yields
                                            // a VALID or TRUSTED state is accepted.
                                            return;
                                        // Catalog-signed files are accepted without any comparison
                                        // against the expected signer.
                                        case SIGNATURE_INFO_TYPE.SIT_CATALOG:
                                            return;
                                    }
                                }
                                // Reached when there is no certificate context, or when the
                                // signature type is neither Authenticode nor catalog; the result
                                // is the "can't be determined" issue below.
                                break;
                            case SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_MISSING:
                            case SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_UNSUPPORTED:
                                {
                                    string message = "Code '" + providedFilePath + "' is not signed (" + sigInfo.nSignatureState.ToString() + ")";
                                    AddSecurityIssue(providedFilePath, message);
                                }
                                return;
                            case SIGNATURE_STATE.SIGNATURE_STATE_INVALID_CORRUPT:
                                {

                                    string message = "Code '" + providedFilePath + "' has been corrupted (" + sigInfo.nSignatureState.ToString() + ")";
                                    AddSecurityIssue(providedFilePath, message);
                                }
                                return;
                            case SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_POLICY:
                            case SIGNATURE_STATE.SIGNATURE_STATE_INVALID_POLICY:
                            case SIGNATURE_STATE.SIGNATURE_STATE_UNTRUSTED:
                                {
                                    // A certificate that fails trust policy is still accepted if
                                    // its thumbprint equals the expected one; a DN or CN alone
                                    // cannot rescue it.
                                    if (pCertContext != IntPtr.Zero && sigInfo.nSignatureType == SIGNATURE_INFO_TYPE.SIT_AUTHENTICODE)
                                    {
                                        X509Certificate2 cert = new X509Certificate2(pCertContext);
                                        if (expectedSigner != null && expectedSigner.Thumbprint != null
                                            && cert.Thumbprint.Equals(expectedSigner.Thumbprint, StringComparison.OrdinalIgnoreCase))
                                        {
                                            return;
                                        }
                                    }
                                    string message = "Code '" + providedFilePath + "' certificate is not trusted (" + sigInfo.nSignatureState.ToString() + ")";
                                    AddSecurityIssue(providedFilePath, message);
                                }
                                return;
                        }
                    }
                }
                catch (TypeLoadException)
                {
                }
                finally
                {
                    // Runs on every exit, including the returns inside the switch, so both native
                    // outputs are released once.
                    if (phWVTStateData != IntPtr.Zero)
                        FreeWVTStateData(phWVTStateData);
                    if (pCertContext != IntPtr.Zero)
                        NativeMethods.CertFreeCertificateContext(pCertContext);
                }
            }
            {
                // Reached after a negative result, after the break above, or after a swallowed
                // TypeLoadException.
                string message = "Code signature '" + providedFilePath + "' can't be determined!";
                AddSecurityIssue(providedFilePath, message);
            }
        }

        /// <summary>
        /// Checks the signature and minimum version of one assembly, then recurses depth-first into
        /// every referenced assembly not yet seen. A referenced assembly that cannot be loaded or
        /// checked is recorded as an issue and the walk continues.
        /// </summary>
        private static void VerifyReferencedAssembly(Assembly assm, Dictionary<string, ExpectedSigner> PESigners, Dictionary<string, Version> PEVersions)
        {
            // Signers are looked up by the simple assembly name; an assembly with no entry is
            // checked with a null signer, which accepts any valid signature.
            if (PESigners != null && PESigners.TryGetValue(assm.GetName().Name, out ExpectedSigner expectedSigner))
            {
                VerifyAuthenticodeSignature(assm.ManifestModule.FullyQualifiedName, expectedSigner);
            }
            else
            {
                VerifyAuthenticodeSignature(assm.ManifestModule.FullyQualifiedName, null);
            }
            if (PEVersions != null
                && PEVersions.TryGetValue(assm.GetName().Name, out Version expectedVersion))
            {
                // A version below the minimum is recorded as a rollback; a version at or above the
                // minimum clears only an earlier rollback issue for this path.
                if (assm.GetName().Version < expectedVersion)
                {
                    string message = "Assembly '" + assm.FullName + "' rollbacked to " + assm.GetName().Version;
                    AddSecurityIssue(assm.ManifestModule.FullyQualifiedName, message);
                }
                else if (SecurityIssues.TryGetValue(assm.ManifestModule.FullyQualifiedName, out string priorIssue)
                    && priorIssue.Contains("' rollbacked to "))
                {
                    RedeemSecurityIssue(assm.ManifestModule.FullyQualifiedName);
                }
            }
            // An assembly with an issue under its path is left out of VerifiedAssemblies; the
            // SecurityIssues check below still stops it from being walked again.
            if (!SecurityIssues.ContainsKey(assm.ManifestModule.FullyQualifiedName))
            {
                VerifiedAssemblies.Add(assm.FullName);
            }
            // Cycles end because the current assembly is either listed as verified or has an issue
            // before its references are visited: if A references B and B references A, B's walk
            // skips A.
            foreach (AssemblyName referenceName in assm.GetReferencedAssemblies())
            {
                try
                {
                    // Loads each reference by name, which can load it into the process before its
                    // signature has been checked.
                    Assembly the_ref = Assembly.Load(referenceName);
                    // Checking assembly fullname apart
                    if (!VerifiedAssemblies.Contains(the_ref.FullName) && !SecurityIssues.ContainsKey(the_ref.ManifestModule.FullyQualifiedName))
                    {
                        VerifyReferencedAssembly(the_ref, PESigners, PEVersions);
                    }
                }
                catch (Exception ex)
                {
                    // The key is the reference's full name rather than a path, because no loaded
                    // module is available; if several assemblies reference the same failing name,
                    // the same entry is overwritten.
                    string message = "Assembly '" + referenceName.FullName + "' could not be verified (" + ex.Message + ")";
                    AddSecurityIssue(referenceName.FullName, message);
                }
            }
        }

        /// <summary>
        /// Verify running assemblies and their referenced assemblies recursively
        /// </summary>
        internal static void VerifyMainAssembly(Assembly execAssm, Dictionary<string, ExpectedSigner> PESigners = null,
            Dictionary<string, Version> PEVersions = null)
        {
            // Both dictionaries are optional; with null signers every assembly is checked only for
            // a valid signature, and with null versions no version check runs.
            VerifyReferencedAssembly(execAssm, PESigners, PEVersions);
        }

        /// <summary>
        /// Verify a DLL Signature in a given provided path with given thumbprint or DN
        /// Caller need to ensure that the dllpath is trusted (to prevent DLL-sideloading attack)
        /// </summary>
        internal static void VerifyDLL(string dllpath, ExpectedSigner expectedSigner = null)
        {
            if (!File.Exists(dllpath))
            {
                throw new FileNotFoundException(dllpath);
            }
            else
            {
                // VerifyAuthenticodeSignature resolves the full path itself and checks existence
                // again, throwing FileNotFoundException if the file is gone by then.
                VerifyAuthenticodeSignature(dllpath, expectedSigner);
            }
        }
        #endregion Verify against Certificate Thumbprint or DN
        #region Verify on file according to digest
        /// <summary>
        /// Verifies a file according to SHA256 rounded digest of the file.
        /// Used especially for none signed DLLs 
        /// </summary>
        internal static void VerifyDLL(string dllpath, string expectedDigest)
        {
            if (!File.Exists(dllpath))
            {
                throw new FileNotFoundException(dllpath);
            }
            // Produces 64 lowercase hex characters; byte 0x0A becomes "0a".
            var hashAlgorithm = HashAlgorithm.Create(HashAlgorithmName.SHA256.Name);
            using (var fileStream = File.OpenRead(dllpath))
            {
                byte[] binaryHash = hashAlgorithm.ComputeHash(fileStream);
                StringBuilder sb = new StringBuilder();
                foreach (Byte hashByte in binaryHash)
                {
                    sb.Append(String.Format("{0:x2}", hashByte));
                }
                // The comparison is ordinal and case-sensitive, so expectedDigest must be written
                // in lowercase hex to match.
                if (!expectedDigest.Equals(sb.ToString()))
                {
                    string message = "Digest of '" + dllpath + "' not verified (actual: '" + sb + "')";
                    AddSecurityIssue(dllpath, message);
                }
            }
        }

        // Verify a DLL found in the directories of the PATH environment variable
        internal static void VerifyImportedDLL(string dllname, ExpectedSigner expectedSigner = null)
        {
            // Check Patching (found path should be in LoadLibrary search order)
            foreach (string envDir in Environment.GetEnvironmentVariable("PATH").Split(Path.PathSeparator))
            {
                // Each PATH entry is expanded, for example %SystemRoot%, before the file name is
                // appended.
                string expandedEnvDir = Environment.ExpandEnvironmentVariables(envDir);
                string foundPath = expandedEnvDir + Path.DirectorySeparatorChar + dllname;
                if (File.Exists(foundPath))
                {
                    // Only the first directory that contains the file is checked, and the search
                    // stops there.
                    VerifyAuthenticodeSignature(foundPath, expectedSigner);
                    return;
                }
            }
            // Thrown only when no PATH directory contains the file.
            throw new DllNotFoundException("DLL '" + dllname + "' not found");
        }
        #endregion Verify on file according to digest

        #region Log/Alert Mecanism
        private static void InitLog(string logPrefix)
        {
            // Logging is enabled only when the installation folder exists; otherwise the path
            // stays null and Log writes nothing.
            if (Directory.Exists(TELEVIS_DIR_PATH))
            {
                codeSignLogFileFullPath = Path.Combine(TELEVIS_DIR_PATH, LOG_FILE_NAME);
                codeSignLogPrefix = logPrefix;
            }
        }
        private static string codeSignLogFileFullPath = null;
        private static string codeSignLogPrefix = null;

        private static void Log(string msg)
        {
            if (!string.IsNullOrEmpty(codeSignLogFileFullPath))
            {
                // Each entry is "[sortable timestamp] [prefix] message" followed by "\n", where
                // the prefix is the appType passed to InitLog.
                File.AppendAllText(codeSignLogFileFullPath, string.Format("[{0:s}] [{1}] {2}{3}", DateTime.Now, codeSignLogPrefix, msg, "\n"));
            }
        }

        /// <summary>
        /// These constants are intended as appType values for VerifyLoadedDll, which uses the value
        /// only as the log prefix.
        /// </summary>
        public static readonly string APP_TYPE_WEB = "WEB";

        public static readonly string APP_TYPE_EWS = "EWS";

        public static readonly string APP_TYPE_SERVICE = "SERVICE";
        /// <summary>
        /// Entry point: checks the main assembly and everything it references against minimum
        /// versions. Issues trigger the event log, a desktop note and the offline page; a clean run
        /// removes a previous offline page. Exceptions are logged and reported like issues, never rethrown.
        /// </summary>
        public static void VerifyLoadedDll(Assembly mainAssembly, string appType)
        {
            // Must run first, so that every Log call below, including the one in the catch, writes
            // to the file.
            InitLog(appType);
            try
            {
                // Keys are simple assembly names, and values are minimum versions; assemblies not
                // listed get no version check.
                var versions = new Dictionary<string, Version>()
                {
                    { "BouncyCastle.Crypto", new Version("1.8.9.0") }
                    ,{ "Owin", new Version("1.0.0.0") }
                    ,{ "Swashbuckle.Core", new Version("1.0.0.0") }
                    ,{ "log4net", new Version("1.2.0.0" ) }
                    ,{ "RestSharp", new Version("108.0.3.0") }
                    ,{ "RestSharp.Serializers.NewtonsoftJson", new Version("108.0.3.0") }
                    ,{ "NLog", new Version("4.0.0.0") }
                    ,{ "Microsoft.Web.Administration", new Version("7.0.0.0") }
                    ,{ "WebActivatorEx", new Version("2.0.0.0") }
                    ,{ "React.Core", new Version("5.2.0.0") }
                    ,{ "React.Web.Mvc4", new Version("5.2.0.0") }
                    ,{ "JavaScriptEngineSwitcher.Core", new Version("3.3.0.0") }
                    ,{ "JavaScriptEngineSwitcher.V8", new Version("3.18.1.0") }
                    ,{ "AdvancedStringBuilder", new Version("0.1.0.0") }
                    ,{ "JSPool", new Version("4.0.0.0") }
                    ,{ "JsonFlatFileDataStore", new Version("2.2.3.0") }
                    ,{ "QuestPDF", new Version("2002.12.6.0") }
                    ,{ "System.Text.Json", new Version("7.0.0.2") }
                };
                // Signers are null, so every assembly only needs a valid signature from any
                // signer, or a catalog signature.
                VerifyMainAssembly(mainAssembly,
                    null,
                    versions);
                // SecurityIssues is static and never cleared here, so issues from earlier calls
                // also trigger the report.
                if (SecurityIssues.Any())
                {
                    Log("---------------------------");
                    Log("There are security issues  ");
                    Log("---------------------------");
                    string msg = GetLogMessage(SecurityIssues);
                    Log(msg);
                    LogResult(msg);
                }
                else
                {
                    // Otherwise, delete file that allows to reload the website
                    string fullPathTravTmp = Path.Combine(TELEVIS_DIR_PATH, "www", APP_OFFLINE_FILE_NAME);
                    if (File.Exists(fullPathTravTmp))
                    {
                        // Removing the page lets the web application serve requests again.
                        File.Delete(fullPathTravTmp);
                    }
                }
            }
            catch (Exception ex)
            {
                // Debug output is written only when _isDebug is set.
                if (_isDebug)
                    Debug.WriteLine(ex);
                // The message includes every issue collected before the exception, followed by the
                // exception text.
                string msg = GetLogMessage(SecurityIssues) + "Verification error: " + ex.Message;
                Log(msg);
                LogResult(msg);
            }
        }

        private static void AddSecurityIssue(string filePath, string message)
        {
            // An indexer assignment, so a duplicate key replaces the earlier message; a rollback
            // message can replace a signature message for the same path.
            SecurityIssues[filePath] = message;
        }

        /// <summary>
        /// Builds a header with the current time, then one line per entry with the key and its
        /// message.
        /// </summary>
        private static string GetLogMessage(Dictionary<string, string> notVerified)
        {
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.AppendLine(@"");
            messageBuilder.AppendLine(String.Format(@" TELEVIS GO APPLICATION SECURITY ISSUE {0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            messageBuilder.AppendLine(@"");

            foreach (KeyValuePair<string, string> um in notVerified)
            {
                messageBuilder.AppendLine("Dll Path " + um.Key + " issue:" + um.Value + @" ");
            }

            string returnMessage = messageBuilder.ToString();
            messageBuilder.Clear();
            return returnMessage;


        }
        /// <summary>
        /// Log an event message in EventLogs, based on a log message provided as parameter
        /// /!\ Could not be used in Server Core OS
        /// </summary>
        /// <param name="logMessage">log message that will be trace in EventLogs</param>
        private static void LogResult(string logMessage)
        {
            // Each of the three outputs has its own try block, so a failure in one is only logged
            // and does not stop the others.
            try
            {
                EventLog logEntry = new EventLog("TelevisGo");
                logEntry.Source = "TelevisGo";
                // Lets the event log overwrite old entries as needed while keeping its current
                // minimum retention days.
                logEntry.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, logEntry.MinimumRetentionDays);
                logEntry.WriteEntry(logMessage);
            }
            catch (Exception e)
            {
                Log("Error writing to EventLog " + e.Message);
            }

            try
            {
                string fullPathTravTmp = Path.Combine(DESKTOP_DIR_PATH, DESKTOP_MESSAGE_FILE_NAME);
                // Appends rather than overwrites, so messages from repeated runs build up in the
                // same desktop file.
                File.AppendAllText(fullPathTravTmp, logMessage);
            }
            catch (Exception e)
            {
                Log("Error writing text file to desktop " + e.Message);
            }

            // Write the app_offline.htm file (for web apps)
            try
            {
                string distPath = Path.Combine(TELEVIS_DIR_PATH, "www");
                string offlineTemplateFileFullPath = Path.Combine(distPath, APP_OFFLINE_TEMPLATE_FILE_NAME);
                string offlineFullPath = Path.Combine(distPath, APP_OFFLINE_FILE_NAME);
                Log("[APPOFFLINE] Finding the app offline template file: " + offlineTemplateFileFullPath);
                if (File.Exists(offlineTemplateFileFullPath))
                {
                    Log("[APPOFFLINE] Template file found, reading app offline file template...");
                    // In debug mode no page is written, and an existing one is deleted instead.
                    if (!_isDebug)
                    {
                        string template = File.ReadAllText(offlineTemplateFileFullPath);
                        Log("[APPOFFLINE] Replacing content inside Template.");
                        // Every "{{body}}" placeholder in the template is replaced with the
                        // message text as it is.
                        string content = template.Replace("{{body}}", logMessage);
                        Log("[APPOFFLINE] writing app offline file " + offlineFullPath);
                        File.WriteAllText(offlineFullPath, content);
                    }
                    else
                    {
                        Log("[APPOFFLINE] offline file generation skipped because of DEBUG mode.");
                        if (File.Exists(offlineFullPath))
                        {
                            File.Delete(offlineFullPath);
                        }
                    }
                }
                else Log("[APPOFFLINE] Template file NOT FOUND.");
            }
            catch (Exception e)
            {
                Log("[APPOFFLINE][ERROR] writing app offline file" + e.Message);
            }

        }
        #endregion Log/Alert Mecanism

        /// <summary>
        /// Calls to this method are compiled in only when the DEBUG symbol is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckDebug()
        {
            _isDebug = true;
        }

        private static bool _isDebug = false;

        /// <summary>
        /// Moves an issue into SecurityIssuesRedeemed, replacing any earlier redeemed message for
        /// the same path; it does nothing when the path has no issue.
        /// </summary>
        private static void RedeemSecurityIssue(string filePath)
        {
            if (!SecurityIssues.ContainsKey(filePath))
            {
                return;
            }
            string oldIssue = SecurityIssues[filePath];
            SecurityIssuesRedeemed[filePath] = oldIssue;
            SecurityIssues.Remove(filePath);
        }
    }
}
