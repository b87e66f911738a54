/*
 * Checks at startup that the main assembly and every assembly it references carry an acceptable
 * Authenticode signature and are not older than a set minimum version, then reports the result.
 * VerifyLoadedDll starts a depth-first walk in VerifyReferencedAssembly, which passes each
 * manifest file to VerifyAuthenticodeSignature and checks its version. Every failure goes into the
 * static SecurityIssues map, keyed by file path. If issues remain after the walk, or the walk
 * throws, LogResult writes them to the log file, the event log, a desktop text file and an
 * app_offline page built from a template; otherwise any existing app_offline page is deleted.
 * Nothing here resets the static collections, so a second call keeps the results of the first.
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
using System.Runtime.CompilerServices;
using System.Web.Configuration;

namespace Dalvato.Go.Main.CodeSignVerifier
{
    /// <summary>
    /// All state is static and shared by every caller, and none of it is locked, so calls are
    /// expected to run one at a time.
    /// </summary>
    internal static class Verifier
    {
        /// <summary>
        /// Candidate appType values; VerifyLoadedDll uses appType only as the bracketed prefix in
        /// log lines.
        /// </summary>
        public static readonly String APP_TYPE_WEB = "WEB";
        public static readonly String APP_TYPE_EWS = "EWS";
        public static readonly String APP_TYPE_SERVICE = "SERVICE";

        /// <summary>
        /// Full names of assemblies that ended their own check with no issue. The walk skips these,
        /// and List.Contains makes each lookup linear.
        /// </summary>
        internal static List<String> VerifiedAssemblies { get; set; } = new List<String>();
        /// <summary>
        /// One message per file path. AddSecurityIssue overwrites, so when a path fails twice only
        /// the later message is kept.
        /// </summary>
        internal static Dictionary<String, String> SecurityIssues { get; set; } = new Dictionary<String, String>();
        /// <summary>
        /// Receives entries that RedeemSecurityIssue moves out of SecurityIssues.
        /// </summary>
        internal static Dictionary<String, String> SecurityIssuesRedeemed { get; set; } = new Dictionary<String, String>();

        /// <summary>
        /// When true, LogResult deletes app_offline.htm instead of writing it.
        /// </summary>
        private static bool _isDebug = false;
        /// <summary>
        /// Root folder for the log file and the www folder. If this directory is missing, InitLog
        /// leaves file logging disabled.
        /// </summary>
        private static String TELEVIS_DIR_PATH = @"C:\Dalvato\Televis";
        private static String LOG_FILE_NAME = @"CodeSignVerifierLog.txt";
        /// <summary>
        /// The template is read from the www folder, and its {{body}} placeholder is replaced by
        /// the issue report to produce APP_OFFLINE_FILE_NAME in the same folder.
        /// </summary>
        private static String APP_OFFLINE_TEMPLATE_FILE_NAME = @"app_offline_template.htm";
        private static String APP_OFFLINE_FILE_NAME = @"app_offline.htm";
        private static String DESKTOP_DIR_PATH = @"C:\Users\Administrator\Desktop";
        private static String DESKTOP_BACKGROUND_IMAGE_FILE_NAME = @"TelevisApplicationError.jpg";
        private static String DESKTOP_MESSAGE_FILE_NAME = @"TelevisApplicationStartupError.txt";
        private static uint SPI_SETDESKWALLPAPER = 20u;
        private static uint SPIF_UPDATEINIFILE = 1u;

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(uint uiAction, uint uiParam, string pvParam, uint fWinIni);



        /// <summary>
        /// Records at most one issue per call and returns silently when the signature is accepted.
        /// Any path that leaves the state switch without a return ends at the "can't be determined"
        /// issue at the bottom. This covers a failed native call, a missing certificate context, an
        /// unlisted state or signature type, and a swallowed TypeLoadException.
        /// </summary>
        private static void VerifyAuthenticodeSignature(String providedFilePath, ExpectedSigner expectedSigner)
        {
            // Only the existence check and the native call use the full path. Messages and issue
            // keys use providedFilePath, so callers must look up issues by the same string they
            // passed in.
            String filePath = Path.GetFullPath(providedFilePath);
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"Code '{providedFilePath}' not found");
            // The stream stays open for the whole native call because its raw handle is passed to
            // WTGetSignatureInfo.
            using (var fileStream = File.OpenRead(filePath))
            {
                // Both output pointers start at zero, so the finally block frees only what the
                // native call actually returned.
                IntPtr ppCertContext = IntPtr.Zero;
                IntPtr ppStateData = IntPtr.Zero;
                try
                {
                    NativeMethods.SIGNATURE_INFO signatureInfo = new NativeMethods.SIGNATURE_INFO();
                    signatureInfo = new NativeMethods.SIGNATURE_INFO();
                    // cbSize must hold the structure size before the call, following the usual
                    // Win32 convention for sized structures.
                    signatureInfo.cbSize = (UInt32)Marshal.SizeOf(signatureInfo);
                    // The flags accept both embedded Authenticode and catalog signatures. A
                    // negative HRESULT skips the whole switch and leads to the undetermined issue.
                    if (NativeMethods.WTGetSignatureInfo(filePath, fileStream.SafeFileHandle.DangerousGetHandle(), NativeMethods.SIGNATURE_INFO_FLAGS.SIF_AUTHENTICODE_SIGNED | NativeMethods.SIGNATURE_INFO_FLAGS.SIF_CATALOG_SIGNED | NativeMethods.SIGNATURE_INFO_FLAGS.SIF_CHECK_OS_BINARY | NativeMethods.SIGNATURE_INFO_FLAGS.SIF_BASE_VERIFICATION, ref signatureInfo, ref ppCertContext, ref ppStateData) >= 0)
                    {
                        switch (signatureInfo.nSignatureState)
                        {
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_VALID:
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_TRUSTED:
                                // Without a certificate context the signer cannot be checked, so
                                // the break below leads to the undetermined issue.
                                if (ppCertContext != IntPtr.Zero)
                                {
                                    switch (signatureInfo.nSignatureType)
                                    {
                                        case NativeMethods.SIGNATURE_INFO_TYPE.SIT_AUTHENTICODE:
                                            X509Certificate2 cert = new X509Certificate2(ppCertContext);
                                            // Only the first non-null field among Thumbprint, DN
                                            // and CN is compared. With a null expectedSigner, any
                                            // valid Authenticode signature is accepted.
                                            if (expectedSigner != null)
                                            {
                                                if (expectedSigner.Thumbprint != null)
                                                {
                                                    if (!cert.Thumbprint.Equals(expectedSigner.Thumbprint, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        var securityIssueMessage = $"Code '{providedFilePath}' not authentified by expected signer thumberprint (actual: '{cert.Thumbprint}')";
                                                        AddSecurityIssue(providedFilePath, securityIssueMessage);
                                                    }
                                                }
                                                else if (expectedSigner.DN != null)
                                                {
                                                    // Unlike the other two tests, this one is an exact,
                                                    // case-sensitive match on the whole subject string.
                                                    if (!cert.Subject.Equals(expectedSigner.DN))
                                                    {
                                                        var securityIssueMessage = $"Code '{providedFilePath}' not authentified by expected signer Subject (actual: '{cert.Subject}')";
                                                        AddSecurityIssue(providedFilePath, securityIssueMessage);
                                                    }
                                                }
                                                else if (expectedSigner.CN != null)
                                                {
                                                    // This is a case-insensitive substring test. For
                                                    // example, CN "Build" matches the subject "CN=Build
                                                    // Team, O=X".
                                                    if (cert.Subject.IndexOf(expectedSigner.CN, StringComparison.OrdinalIgnoreCase) == -1)
                                                    {
                                                        var securityIssueMessage = $"Code '{providedFilePath}' not authentified by expected signer Subject (actual: '{cert.Subject}')";
                                                        AddSecurityIssue(providedFilePath, securityIssueMessage);
                                                    }
                                                }
                                            }
                                            // The method returns even after a mismatch has been
                                            // recorded, so the undetermined message never replaces
                                            // it.
                                            return;
                                        case NativeMethods.SIGNATURE_INFO_TYPE.SIT_CATALOG:
                                            // Catalog-signed files are accepted without comparing
                                            // any signer, even when expectedSigner is given.
                                            return;
                                    }
                                }
                                // Reached for a missing certificate context or a signature type
                                // other than Authenticode or catalog.
                                break;
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_MISSING:
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_UNSUPPORTED:

                                var messageUNsigned = $"Code '{providedFilePath}' is not signed ({signatureInfo.nSignatureState.ToString()})";
                                AddSecurityIssue(providedFilePath, messageUNsigned);
                                return;
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_INVALID_CORRUPT:
                                var messageCorrupt = $"Code '{providedFilePath}' has been corrupted ({signatureInfo.nSignatureState.ToString()})";
                                AddSecurityIssue(providedFilePath, messageCorrupt);
                                return;
                            // An untrusted or policy-rejected signature passes only if it is an
                            // Authenticode signature whose thumbprint matches
                            // expectedSigner.Thumbprint. DN or CN expectations are not enough
                            // here.
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_POLICY:
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_INVALID_POLICY:
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_UNTRUSTED:
                                if (ppCertContext != IntPtr.Zero)
                                {
                                    switch (signatureInfo.nSignatureType)
                                    {
                                        case NativeMethods.SIGNATURE_INFO_TYPE.SIT_AUTHENTICODE:
                                            X509Certificate2 cert = new X509Certificate2(ppCertContext);
                                            if (expectedSigner != null)
                                            {
                                                if (expectedSigner.Thumbprint != null)
                                                {
                                                    if (cert.Thumbprint.Equals(expectedSigner.Thumbprint, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                            // Leaving the inner switch falls through to the "not
                                            // trusted" issue below.
                                            break;
                                    }
                                }
                                var message = $"Code '{providedFilePath}' certificate is not trusted ({signatureInfo.nSignatureState.ToString()})";
                                AddSecurityIssue(providedFilePath, message);
                                return;
                        }
                    }
                }
                catch (TypeLoadException)
                {
                }
                finally
                {
                    // This runs on every early return as well, so the native state data and
                    // certificate context are released on every path.
                    if (ppStateData != IntPtr.Zero)
                        NativeMethods.FreeWVTStateData(ppStateData);
                    if (ppCertContext != IntPtr.Zero)
                        NativeMethods.CertFreeCertificateContext(ppCertContext);
                }
            }
            // Reached after a failed native call, an unlisted state, a missing certificate
            // context, an unknown signature type or a caught TypeLoadException.
            var undeterminedMessage = $"Code signature '{providedFilePath}' can't be determined!";
            AddSecurityIssue(providedFilePath, undeterminedMessage);
        }

        /// <summary>
        /// Checks one assembly and then recurses into its references. Expected signers and minimum
        /// versions are looked up by simple assembly name, for example "log4net" rather than the
        /// full display name.
        /// </summary>
        private static void VerifyReferencedAssembly(Assembly assm, Dictionary<String, ExpectedSigner> PESigners, Dictionary<String, Version> PEVersions)
        {
            ExpectedSigner peSigner;
            // VerifyLoadedDll passes no signer map, so in that path every signature is checked
            // with no expected signer.
            if (PESigners != null && PESigners.TryGetValue(assm.GetName().Name, out peSigner))
            {
                VerifyAuthenticodeSignature(assm.ManifestModule.FullyQualifiedName, peSigner);
            }
            else
            {
                VerifyAuthenticodeSignature(assm.ManifestModule.FullyQualifiedName, null);
            }
            // Captured before the version check, because a rollback issue would otherwise be
            // indistinguishable from a signature issue.
            bool signatureFailed = SecurityIssues.ContainsKey(assm.ManifestModule.FullyQualifiedName);
            Version expectedVersion;
            // Assemblies not listed in PEVersions get no version check.
            if (PEVersions != null && PEVersions.TryGetValue(assm.GetName().Name, out expectedVersion))
            {
                if (assm.GetName().Version < expectedVersion)
                {
                    var securityIssueMessage = $"Assembly '{assm.FullName}' rollbacked to {assm.GetName().Version?.ToString()}";
                    // This uses the same key as the signature check, so it replaces any signature
                    // message for this file.
                    AddSecurityIssue(assm.ManifestModule.FullyQualifiedName, securityIssueMessage);
                }
                else
                {
                    // A passing version check never removes a signature issue from the step above.
                    if (!signatureFailed)
                        RedeemSecurityIssue(assm.ManifestModule.FullyQualifiedName);
                }
            }
            // Only assemblies with no recorded issue are listed as verified. Those with issues are
            // still skipped later through the SecurityIssues test below.
            if (!SecurityIssues.ContainsKey(assm.ManifestModule.FullyQualifiedName))
            {
                // The assembly is marked before its references are walked, so a reference cycle
                // leading back here stops instead of recursing forever.
                VerifiedAssemblies.Add(assm.FullName);
            }
            foreach (var name in assm.GetReferencedAssemblies())
            {
                // Assembly.Load can throw for a missing reference. The exception ends the whole
                // walk and is reported in VerifyLoadedDll.
                var newAssm = Assembly.Load(name);
                // Both tests use the key each visit wrote: the full name for VerifiedAssemblies
                // and the manifest path for SecurityIssues.
                if (!VerifiedAssemblies.Contains(newAssm.FullName) && !SecurityIssues.ContainsKey(newAssm.ManifestModule.FullyQualifiedName))
                {
                    VerifyReferencedAssembly(newAssm, PESigners, PEVersions);
                }
            }
        }

        /// <summary>
        /// Starts the recursive walk at the executing assembly. Both maps are optional and may be
        /// null.
        /// </summary>
        internal static void VerifyMainAssembly(Assembly execAssm, Dictionary<String, ExpectedSigner> PESigners = null, Dictionary<String, Version> PEVersions = null)
        {
            VerifyReferencedAssembly(execAssm, PESigners, PEVersions);
        }

        /// <summary>
        /// Verifies a single file by signature only. VerifyAuthenticodeSignature repeats the
        /// existence check on the full path.
        /// </summary>
        internal static void VerifyDLL(String dllpath, ExpectedSigner expectedSigner = null)
        {
            if (!File.Exists(dllpath))
                throw new FileNotFoundException(dllpath);
            VerifyAuthenticodeSignature(dllpath, expectedSigner);
        }

        /// <summary>
        /// Accepts the file only when its SHA-256 digest matches. The hex string is lowercase, two
        /// characters per byte (0x0A becomes "0a", 64 characters in all), and the comparison is
        /// case-sensitive, so expectedDigest must be lowercase too.
        /// </summary>
        internal static void VerifyDLL(String dllpath, String expectedDigest)
        {
            if (!File.Exists(dllpath))
                throw new FileNotFoundException(dllpath);
            using (var fileStream = File.OpenRead(dllpath))
            {
                var digest = HashAlgorithm.Create(HashAlgorithmName.SHA256.Name).ComputeHash(fileStream);
                var sb = new StringBuilder();
                foreach (var b in digest)
                {
                    sb.Append(String.Format("{0:x2}", b));
                }
                if (!expectedDigest.Equals(sb.ToString()))
                {
                    var securityIssueMessage = $"Digest of '{dllpath}' not verified (actual: '{sb}')";
                    AddSecurityIssue(dllpath, securityIssueMessage);
                }
            }
        }

        /// <summary>
        /// Searches the PATH directories in order, expanding variables such as %SystemRoot% in each
        /// entry. Only the first directory that contains the file is verified.
        /// </summary>
        internal static void VerifyImportedDLL(String dllname, ExpectedSigner expectedSigner = null)
        {
            var systemPaths = Environment.GetEnvironmentVariable("PATH").Split(Path.PathSeparator);
            foreach (var systemPath in systemPaths)
            {
                var path = Environment.ExpandEnvironmentVariables(systemPath) + Path.DirectorySeparatorChar + dllname;
                if (System.IO.File.Exists(path))
                {
                    VerifyAuthenticodeSignature(path, expectedSigner);
                    return;
                }
            }
            // Thrown only when no PATH directory holds the file, so the caller sees it as an
            // exception, not as a recorded issue.
            throw new DllNotFoundException($"DLL '{dllname}' not found");
        }

        /// <summary>
        /// Both fields stay null until InitLog finds the root directory. Until then Log writes
        /// nothing.
        /// </summary>
        static string codeSignLogFileFullPath = null;
        static string codeSignLogPrefix = null;
        /// <summary>
        /// Must run before any Log call for that call to reach the file.
        /// </summary>
        static void InitLog(string logPrefix)
        {
            if (Directory.Exists(TELEVIS_DIR_PATH))
            {

                codeSignLogFileFullPath = Path.Combine(TELEVIS_DIR_PATH, LOG_FILE_NAME);
                codeSignLogPrefix = logPrefix;
            }
        }
        static void Log(string msg)
        {
            if (!string.IsNullOrEmpty(codeSignLogFileFullPath))
            {
                // Each line gets a sortable local timestamp and the appType prefix.
                File.AppendAllText(codeSignLogFileFullPath, $"[{DateTime.Now:s}] [{codeSignLogPrefix}] {msg}\n");
            }
        }

        /// <summary>
        /// This is the entry point. Every exception is caught, logged and reported like an issue,
        /// so a failure here never stops startup but takes the site offline.
        /// </summary>
        public static void VerifyLoadedDll(Assembly mainAssembly, string appType)
        {
            // This runs outside the try block, so every later Log call in the method, including
            // the one in the catch, can reach the file.
            InitLog(appType);
            try
            {
                // Minimum allowed versions keyed by simple assembly name. An assembly below its
                // entry is reported as rolled back.
                Dictionary<String, Version> PEVersions = new Dictionary<String, Version>
                {
                    { "BouncyCastle.Crypto", new Version(1, 8, 9, 0) },
                    { "Owin", new Version(1, 0, 0, 0) },
                    { "Swashbuckle.Core", new Version(1, 0, 0, 0) },
                    { "log4net", new Version(1, 2, 0, 0) },
                    { "RestSharp", new Version(108, 0, 3, 0) },
                    { "RestSharp.Serializers.NewtonsoftJson", new Version(108, 0, 3, 0) },
                    { "NLog", new Version(4, 0, 0, 0) },
                    { "Microsoft.Web.Administration", new Version(7, 0, 0, 0) },
                    { "WebActivatorEx", new Version(2, 0, 0, 0) },
                    { "React.Core", new Version(5, 2, 0, 0) },
                    { "React.Web.Mvc4", new Version(5, 2, 0, 0) },
                    { "JavaScriptEngineSwitcher.Core", new Version(3, 3, 0, 0) },
                    { "JavaScriptEngineSwitcher.V8", new Version(3, 18, 1, 0) },
                    { "AdvancedStringBuilder", new Version(0, 1, 0, 0) },
                    { "JSPool", new Version(4, 0, 0, 0) },
                    { "JsonFlatFileDataStore", new Version(2, 2, 3, 0) },
                    { "QuestPDF", new Version(2002, 12, 6, 0) },
                    { "System.Text.Json", new Version(7, 0, 0, 2) }
                };

                // No signer map is passed, so signatures are accepted from any valid signer.
                VerifyMainAssembly(mainAssembly, null, PEVersions);

                if (SecurityIssues.Any())
                {
                    Log("---------------------------");
                    Log("There are security issues  ");
                    Log("---------------------------");
                    var logMessage = GetLogMessage(SecurityIssues);
                    Log(logMessage);
                    LogResult(logMessage);
                }
                else
                {
                    // With no issues, a previously written offline page is removed so the site
                    // serves normally again.
                    var appOfflineFile = Path.Combine(TELEVIS_DIR_PATH, @"www", APP_OFFLINE_FILE_NAME);
                    if (File.Exists(appOfflineFile))
                    {
                        File.Delete(appOfflineFile);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended to whatever issues were collected before the
                // walk stopped. LogResult then runs as for ordinary issues, which takes the site
                // offline.
                var logMessage = GetLogMessage(SecurityIssues) + "Verification error: " + ex.Message;
                Log(logMessage);
                LogResult(logMessage);
            }
        }
        /// <summary>
        /// Uses the indexer rather than Add, so a repeated path overwrites and never throws.
        /// </summary>
        private static void AddSecurityIssue(String filePath, String message)
        {
            SecurityIssues[filePath] = message;
        }

        /// <summary>
        /// Builds a header line with a timestamp, then one line per path and message, in dictionary
        /// enumeration order.
        /// </summary>
        private static String GetLogMessage(Dictionary<String, String> notVerified)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine($" TELEVIS GO APPLICATION SECURITY ISSUE {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
            sb.AppendLine("");
            foreach (var sc in notVerified)
            {
                sb.AppendLine("Dll Path " + sc.Key + " issue:" + sc.Value + " ");
            }
            var msg = sb.ToString();
            sb.Clear();

            return msg;
        }

        /// <summary>
        /// Each of the three outputs has its own try block, so one failing output does not stop the
        /// others. A failure is only written to the log file.
        /// </summary>
        private static void LogResult(string logMessage)
        {

            try
            {
                EventLog eventLog = new EventLog("TelevisGo");
                eventLog.Source = "TelevisGo";
                // The event log is set to overwrite old entries as needed, so repeated reports do
                // not fill it up.
                eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, eventLog.MinimumRetentionDays);
                eventLog.WriteEntry(logMessage);

            }
            catch (Exception ex)
            {
                Log("Error writing to EventLog " + ex.Message);
            }

            try
            {
                string fileName = Path.Combine(DESKTOP_DIR_PATH, DESKTOP_MESSAGE_FILE_NAME);
                // The desktop file is appended rather than replaced, so reports from repeated
                // startups build up in it.
                File.AppendAllText(fileName, logMessage);

            }
            catch (Exception ex)
            {
                Log("Error writing text file to desktop " + ex.Message);
            }

            try
            {
                var televisWwwPath = Path.Combine(TELEVIS_DIR_PATH, @"www");
                var appOfflineTemplatePath = Path.Combine(televisWwwPath, APP_OFFLINE_TEMPLATE_FILE_NAME);
                var appOfflinePath = Path.Combine(televisWwwPath , APP_OFFLINE_FILE_NAME);
                Log("[APPOFFLINE] Finding the app offline template file: "+ appOfflineTemplatePath);
                // Without the template no offline page is written, and the site is not taken
                // offline.
                if (File.Exists(appOfflineTemplatePath))
                {
                    Log("[APPOFFLINE] Template file found, reading app offline file template...");
                    if (!_isDebug)
                    {
                        string txt = File.ReadAllText(appOfflineTemplatePath);
                        Log("[APPOFFLINE] Replacing content inside Template.");
                        // The report is inserted as raw text in place of {{body}}.
                        txt = txt.Replace("{{body}}", logMessage);
                        Log("[APPOFFLINE] writing app offline file " + appOfflinePath);
                        // When a file named app_offline.htm sits in an ASP.NET application's root,
                        // the runtime serves it in place of the application.
                        File.WriteAllText(appOfflinePath, txt);
                    }
                    else
                    {
                        // In debug mode any existing offline page is deleted as well, so a debug
                        // run is never left offline.
                        Log("[APPOFFLINE] offline file generation skipped because of DEBUG mode.");
                        if (File.Exists(appOfflinePath))
                        {
                            File.Delete(appOfflinePath);
                        }
                    }

                }
                else
                {
                    Log("[APPOFFLINE] Template file NOT FOUND.");
                }
            }
            catch (Exception ex)
            {
                Log("[APPOFFLINE][ERROR] writing app offline file" + ex.Message);
            }
        }

        [Conditional("DEBUG")]
        private static void CheckDebug()
        {
            _isDebug = true;

        }
       
        #region utils
        /// <summary>
        /// Moves a path's message from SecurityIssues to SecurityIssuesRedeemed. A path with no
        /// issue is ignored.
        /// </summary>
        private static void RedeemSecurityIssue(String filePath)
        {
            if (SecurityIssues.ContainsKey(filePath))
            {
                var message = SecurityIssues[filePath];
                SecurityIssuesRedeemed[filePath] = message;
                SecurityIssues.Remove(filePath);
            }
        }
        #endregion
    }
}
