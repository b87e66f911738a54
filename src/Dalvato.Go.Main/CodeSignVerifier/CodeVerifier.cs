using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using WinTrust = Dalvato.Go.Main.CodeSignVerifier.NativeMethods;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Linq;

namespace Dalvato.Go.Main.CodeSignVerifier
{
    /// <summary>
    /// Signer expectations are tried in order Thumbprint, then DN, then CN; the first non-null one
    /// decides. CN defaults to a substring match.
    /// </summary>
    internal class ExpectedSigner
    {
        internal string CN = "Zallanex Electric";
        internal string DN;
        internal string Thumbprint;
    }

    /// <summary>
    /// Startup check of loaded code: Authenticode signatures and minimum assembly versions.
    /// Findings collect in SecurityIssues, keyed by file path.
    /// </summary>
    internal static class Verifier
    {
        /// <summary>
        /// Full names of assemblies that passed; used to stop the recursive walk from visiting the
        /// same assembly again.
        /// </summary>
        internal static List<string> VerifiedAssemblies { get; set; } = new List<string>();

        public static readonly string APP_TYPE_WEB = "WEB";
        public static readonly string APP_TYPE_EWS = "EWS";
        public static readonly string APP_TYPE_SERVICE = "SERVICE";

        private static readonly string TELEVIS_DIR_PATH = @"C:\Dalvato\Televis";
        private static readonly string LOG_FILE_NAME = "CodeSignVerifierLog.txt";
        private static readonly string APP_OFFLINE_TEMPLATE_FILE_NAME = "app_offline_template.htm";
        private static readonly string APP_OFFLINE_FILE_NAME = "app_offline.htm";

        private static readonly string DESKTOP_DIR_PATH = @"C:\Users\Administrator\Desktop";
        private static readonly string DESKTOP_BACKGROUND_IMAGE_FILE_NAME = "TelevisApplicationError.jpg";
        private static readonly string DESKTOP_MESSAGE_FILE_NAME = "TelevisApplicationStartupError.txt";

        private static readonly uint SPI_SETDESKWALLPAPER = 0x0014;
        private static readonly uint SPIF_UPDATEINIFILE = 0x0001;

        [DllImport("user32.dll", EntryPoint="SystemParametersInfo", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(uint uiAction, uint uiParam, string pvParam, uint fWinIni);

        /// <summary>
        /// One entry per file path; a later finding for the same file overwrites the earlier
        /// message.
        /// </summary>
        internal static Dictionary<string, string> SecurityIssues { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Issues cleared by a later successful version check are moved here instead of being
        /// discarded.
        /// </summary>
        internal static Dictionary<string, string> SecurityIssuesRedeemed { get; set; } = new Dictionary<string, string>();

        private static void VerifyAuthenticodeSignature(string providedFilePath, ExpectedSigner expectedSigner)
        {
            // The full path is used as the issue key, so two spellings of the same file do not
            // produce two entries.
            string filePath = Path.GetFullPath(providedFilePath); // Avoids considering different paths for the same file
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"Code '{providedFilePath}' not found");

            using (FileStream fs = File.OpenRead(filePath))
            {
                IntPtr phStateData = IntPtr.Zero;
                IntPtr pCertContext = IntPtr.Zero;

                try
                {
                    NativeMethods.SIGNATURE_INFO sigInfo = new NativeMethods.SIGNATURE_INFO();
                    // WTGetSignatureInfo needs cbSize set to the managed struct size before the
                    // call.
                    sigInfo.cbSize = (uint)Marshal.SizeOf<NativeMethods.SIGNATURE_INFO>(sigInfo);

                    int rc = NativeMethods.WTGetSignatureInfo(
                        filePath,
                        fs.SafeFileHandle.DangerousGetHandle(),
                        NativeMethods.SIGNATURE_INFO_FLAGS.SIF_AUTHENTICODE_SIGNED | NativeMethods.SIGNATURE_INFO_FLAGS.SIF_CATALOG_SIGNED | NativeMethods.SIGNATURE_INFO_FLAGS.SIF_CHECK_OS_BINARY | NativeMethods.SIGNATURE_INFO_FLAGS.SIF_BASE_VERIFICATION, 
                        ref sigInfo,
                        ref pCertContext,
                        ref phStateData);

                    // A negative HRESULT skips every case and falls through to the "can't be
                    // determined" issue after the using block.
                    if (rc >= 0)
                    {
                        switch (sigInfo.nSignatureState)
                        {
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_VALID:
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_TRUSTED:

                                // Without a certificate context, a valid state still leads to the
                                // "can't be determined" issue at the end.
                                if (pCertContext != IntPtr.Zero)
                                {
                                    switch (sigInfo.nSignatureType)
                                    {
                                        case NativeMethods.SIGNATURE_INFO_TYPE.SIT_AUTHENTICODE:
                                            X509Certificate2 pCert = new X509Certificate2(pCertContext);

                                            // A null expectedSigner accepts any valid Authenticode
                                            // signature.
                                            if (expectedSigner != null)
                                            {
                                                if (expectedSigner.Thumbprint != null)
                                                {
                                                    if (!pCert.Thumbprint.Equals(expectedSigner.Thumbprint, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        string msg = $"Code '{providedFilePath}' not authentified by expected signer thumberprint (actual: '{pCert.Thumbprint}')";
                                                        AddSecurityIssue(providedFilePath, msg);
                                                    }
                                                }
                                                else if (expectedSigner.DN != null)
                                                {
                                                    // Exact, case-sensitive comparison of the whole
                                                    // subject string.
                                                    if (!pCert.Subject.Equals(expectedSigner.DN))
                                                    {
                                                        string msg = $"Code '{providedFilePath}' not authentified by expected signer Subject (actual: '{pCert.Subject}')";
                                                        AddSecurityIssue(providedFilePath, msg);
                                                    }
                                                }
                                                else if (expectedSigner.CN != null)
                                                {
                                                    // Contains comparison
                                                    if (pCert.Subject.IndexOf(expectedSigner.CN, StringComparison.OrdinalIgnoreCase) == -1)
                                                    {
                                                        string msg = $"Code '{providedFilePath}' not authentified by expected signer Subject (actual: '{pCert.Subject}')";
                                                        AddSecurityIssue(providedFilePath, msg);
                                                    }
                                                }
                                            }

                                            // Every accepted or flagged Authenticode path returns
                                            // here so the trailing "can't be determined" issue is
                                            // not added as well.
                                            return;
                                        case NativeMethods.SIGNATURE_INFO_TYPE.SIT_CATALOG: // The provided file path refers to a security catalog not to a code, no need check CN here
                                            return;
                                    }
                                }

                                break;
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_MISSING:
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_UNSUPPORTED:
                                {
                                    string msg = $"Code '{providedFilePath}' is not signed ({sigInfo.nSignatureState.ToString()})";
                                    AddSecurityIssue(providedFilePath, msg);
                                    break;
                                }
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_INVALID_CORRUPT:
                                {
                                    string msg = $"Code '{providedFilePath}' has been corrupted ({sigInfo.nSignatureState.ToString()})";
                                    AddSecurityIssue(providedFilePath, msg);
                                    break;
                                }
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_UNSIGNED_POLICY:
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_INVALID_POLICY:
                            case NativeMethods.SIGNATURE_STATE.SIGNATURE_STATE_UNTRUSTED:
                                // On Win 10 for some reason WTGetSignatureInfo says that the cert used to sign some Microsoft Binaries, used by our app, (i.e. Wintrust.dll for Microsoft.Web.Administration assembly) is not trusted
                                // so the certificate is accepted when its thumbprint matches the expected signer
                                if (pCertContext != IntPtr.Zero && sigInfo.nSignatureType == NativeMethods.SIGNATURE_INFO_TYPE.SIT_AUTHENTICODE)
                                {
                                    X509Certificate2 pCert = new X509Certificate2(pCertContext);

                                    // Only a thumbprint match can override an untrusted state; the
                                    // DN and CN expectations are not tried on this path.
                                    if (expectedSigner != null && expectedSigner.Thumbprint != null)
                                    {
                                        if (pCert.Thumbprint.Equals(expectedSigner.Thumbprint, StringComparison.OrdinalIgnoreCase))
                                        {
                                            return;
                                        }
                                    }
                                }

                                // Reached when there is no certificate, the signature is not
                                // Authenticode, or the thumbprint does not match.
                                string untrustmsg = $"Code '{providedFilePath}' certificate is not trusted ({sigInfo.nSignatureState.ToString()})";
                                AddSecurityIssue(providedFilePath, untrustmsg);
                                break;
                        }
                    }
                } 
                catch (TypeLoadException)         /* Running Windows 7 or lower Wtin32 module doesn't exist (No signature check implemented) */
                {
                } 
                finally
                {
                    // Both native handles are released even when the switch returns early or an
                    // exception is thrown.
                    if (phStateData != IntPtr.Zero)
                    {
                        NativeMethods.FreeWVTStateData(phStateData);
                    }
                    if (pCertContext != IntPtr.Zero)
                    {
                        NativeMethods.CertFreeCertificateContext(pCertContext);
                    }
                }
            }

            // Reached for any outcome that did not return above, including a TypeLoadException on
            // older Windows, so such files are still reported.
            string msg2 = $"Code signature '{providedFilePath}' can't be determined!";
            AddSecurityIssue(providedFilePath, msg2);
        }

        /* Used to avoid anomalous direct use of this class, just use the public methods below */
        private static void VerifyReferencedAssembly(Assembly assm, Dictionary<string, ExpectedSigner> PESigners, Dictionary<string, Version> PEVersions)
        {
            /* First verify main assembly or any referenced (library) assembly */
            if (PESigners != null && PESigners.TryGetValue(assm.GetName().Name, out ExpectedSigner expectedSigner))
            {
                // A per-assembly signer is used only when one is listed by simple name; otherwise
                // any valid signature is accepted.
                VerifyAuthenticodeSignature(assm.ManifestModule.FullyQualifiedName, expectedSigner);
            }
            else
            {
                VerifyAuthenticodeSignature(assm.ManifestModule.FullyQualifiedName, null);
            }

            /* Then verify that the assembly is not a rolled back assembly (i.e. signed but old and already vulnerable version) */
            if (PEVersions != null && PEVersions.TryGetValue(assm.GetName().Name, out Version minVersion))
            {
                // An assembly with a null version compares lower than minVersion and is reported
                // as rolled back.
                if (assm.GetName().Version < minVersion)
                {
                    string msg = $"Assembly '{assm.FullName}' rollbacked to {assm.GetName().Version?.ToString()}";
                    AddSecurityIssue(assm.ManifestModule.FullyQualifiedName, msg);
                }
                else if (SecurityIssues.TryGetValue(assm.ManifestModule.FullyQualifiedName, out string priorIssue)
                    && priorIssue.Contains("' rollbacked to "))
                {
                    // It may happens for example that we have at first checked an old assembly version then updated the assembly and rechecked it now it's the right version
                    // so if all is fine for the assembly we remove the rollback issue notified before (a signature issue stays)
                    RedeemSecurityIssue(assm.ManifestModule.FullyQualifiedName);
                }
            }
            
            // Only assemblies without an issue are added to VerifiedAssemblies; a file with an
            // issue is kept from being checked again by the SecurityIssues lookup below.
            if (!SecurityIssues.ContainsKey(assm.ManifestModule.FullyQualifiedName)) {
                VerifiedAssemblies.Add(assm.FullName);
            }

            /* If no security issues can verify the referenced assemblies */
            foreach (AssemblyName refAssmName in assm.GetReferencedAssemblies())
            {
                // Loads each referenced assembly so its file can be checked; a reference that
                // cannot be loaded or checked is recorded as an issue and the walk goes on.
                try
                {
                    Assembly refAssm = Assembly.Load(refAssmName);
                    if (!(VerifiedAssemblies.Contains(refAssm.FullName) || SecurityIssues.ContainsKey(refAssm.ManifestModule.FullyQualifiedName)))
                    {
                        // Recursion ends because each assembly is added either to VerifiedAssemblies
                        // or to SecurityIssues before its references are walked.
                        VerifyReferencedAssembly(refAssm, PESigners, PEVersions); // recursive call
                    }
                }
                catch (Exception ex)
                {
                    AddSecurityIssue(refAssmName.FullName, $"Assembly '{refAssmName.FullName}' could not be verified ({ex.Message})");
                }
            }

        }

        /* Call to verify assemblies (main/library) at first level calls */
        /* Second level assemblies (referenced assemblies) are verified recursively */
        internal static void VerifyMainAssembly (Assembly execAssm, Dictionary<string, ExpectedSigner> PESigners = null, Dictionary<string, Version> PEVersions = null)
        {
            VerifyReferencedAssembly(execAssm,PESigners,PEVersions);
        }

        internal static void VerifyDLL(string dllpath, ExpectedSigner expectedSigner = null)
        {
            if (!File.Exists(dllpath))
                throw new FileNotFoundException(dllpath);

            VerifyAuthenticodeSignature(dllpath, expectedSigner);
        }

        /// <summary>
        /// Alternative check by file hash; expectedDigest must be lowercase hex, because the
        /// comparison is ordinal and the computed digest is written with x2.
        /// </summary>
        internal static void VerifyDLL(string dllpath, string expectedDigest)
        {
            if (!File.Exists(dllpath))
                throw new FileNotFoundException(dllpath);

            HashAlgorithm hAlg = HashAlgorithm.Create(HashAlgorithmName.SHA256.Name);

            using (FileStream fs = File.OpenRead(dllpath))
            {
                byte[] fileDigest = hAlg.ComputeHash(fs);
                StringBuilder sfileDigest = new StringBuilder();
                foreach (byte by in fileDigest)
                    sfileDigest.Append(string.Format("{0:x2}", by));

                if (!expectedDigest.Equals(sfileDigest.ToString()))
                {
                    string msg = "Digest of '" + dllpath + "' not verified (actual: '" + sfileDigest + "')";
                    AddSecurityIssue(dllpath, msg);
                }
            }
        }

        /// <summary>
        /// Takes the first PATH directory that holds the file, which is the first match in PATH
        /// order.
        /// </summary>
        internal static void VerifyImportedDLL(string dllname, ExpectedSigner expectedSigner = null)
        {
            char[] sepA = {Path.PathSeparator};
            // Expands each PATH entry so that entries such as %SystemRoot% resolve before the file
            // is looked up.
            string[] paths = Environment.GetEnvironmentVariable("PATH").Split(sepA);
            foreach (string path in paths)
            {
                string fullPathVariable = Environment.ExpandEnvironmentVariables(path);
                string dllpath = fullPathVariable + Path.DirectorySeparatorChar + dllname;
                if (File.Exists(dllpath))
                {
                    VerifyAuthenticodeSignature(dllpath, expectedSigner);
                    return;
                }
            }
            throw new DllNotFoundException("DLL '" + dllname + "' not found");
        }

        private static string codeSignLogFileFullPath = null;
        private static string codeSignLogPrefix = null;

        // it is important that only one method is able to write codeSignLogFileFullPath and codeSignLogPrefix
        // because multiple calls of InitLog from different apps can overwite those variables and create security issue
        private static void InitLog(string logPrefix)
        {
            // Logging stays off if the directory is missing; Log then writes nothing.
            if (Directory.Exists(TELEVIS_DIR_PATH))
            {
                codeSignLogFileFullPath = Path.Combine(TELEVIS_DIR_PATH, LOG_FILE_NAME);
                codeSignLogPrefix = logPrefix;
            }
        }

        private static void Log(string msg)
        {
            if (!String.IsNullOrEmpty(codeSignLogFileFullPath))
            {
                File.AppendAllText(codeSignLogFileFullPath, $"[{DateTime.Now:s}] [{codeSignLogPrefix}] {msg}\n");
            }
        }

        /// <summary>
        /// Entry point for each application type; appType becomes the log line prefix. Only minimum
        /// versions are enforced here, so signers are not pinned.
        /// </summary>
        public static void VerifyLoadedDll(Assembly mainAssembly, string appType)
        {
            InitLog(appType);

            try
            {
                // Minimum versions by assembly simple name; anything older counts as rolled back.
                Dictionary<string, Version> minPEVersions = new Dictionary<string, Version>()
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

                VerifyMainAssembly(mainAssembly, null, minPEVersions);

                // Any issue leads to a notice in the log, the event log, the desktop and the
                // offline page.
                if (SecurityIssues.Any()) {
                    Log("---------------------------");
                    Log("There are security issues  ");
                    Log("---------------------------");
                    string logMessage = GetLogMessage(SecurityIssues);
                    Log(logMessage);
                    LogResult(logMessage);
                }
                else
                {
                    // If it was a verification issue before we must remove the app_offline asp.net file created during first application run
                    // avoid it is very important because it would impact next reloads e.g. after user killed the application in an uncontrolled way 
                    // or if the user clicked OK on the popup created by the app_offline file, or any other thing created by this method (like pictures for the desktop change) 
                    string appOfflineFilePath = Path.Combine(TELEVIS_DIR_PATH, "www", APP_OFFLINE_FILE_NAME);
                    // Deleting the offline page on a clean run brings the web site back after an
                    // earlier failed check.
                    if (File.Exists(appOfflineFilePath))
                    {
                        File.Delete(appOfflineFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors during verification are logged and reported like security issues.
                string logMessage = GetLogMessage(SecurityIssues) + "Verification error: " + ex.Message;
                Log(logMessage);
                LogResult(logMessage);
            }
        }

        private static void AddSecurityIssue(string filePath, string message)
        {
            // The indexer overwrites, so repeated findings for one file do not throw.
            SecurityIssues[filePath] = message;
        }

        private static string GetLogMessage(Dictionary<string, string> notVerified)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine($" TELEVIS GO APPLICATION SECURITY ISSUE {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
            sb.AppendLine("");

            foreach (KeyValuePair<string, string> t in notVerified)
                sb.AppendLine("Dll Path " + t.Key + " issue:" + t.Value + " ");
            
            string message = sb.ToString();
            sb.Clear();

            return message;
        }

        // The second time the user runs the app setup, some issues can be solved, generally it should be all resolved
        // with info coming from user inputs (the user gives his consent to trust some publishers, or to fix an older publisher assembly version with a newer version, etc.)
        // The following methods must be able to remove the result of the first app run
        private static void LogResult(string logMessage)
        {
            try
            {
                // Display a message if there was some failure, but at the same time try to continue the launch of the application
                // This is done to fix errors, inconsistencies, false failures and check if the launch can be finally completed
                // if all can be fixed, the setup, or launch, can start after all, otherwise the error message will be displayed
                // after the setup execution is finished so that the customer can make useful considerations about what happened
                // The event viewer entry
                EventLog eventLog = new EventLog("TelevisGo") { Source = "TelevisGo" };
                // Lets old entries be overwritten so a full log does not stop the write.
                eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, eventLog.MinimumRetentionDays);
                eventLog.WriteEntry(logMessage);
            }
            catch (Exception ex)
            {
                Log("Error writing to EventLog " + ex.Message);
            }
            try
            {
                // A second message inserted into the desktop folder
                File.AppendAllText(Path.Combine(DESKTOP_DIR_PATH, DESKTOP_MESSAGE_FILE_NAME), logMessage);
            }
            catch (Exception ex)
            {
                Log("Error writing text file to desktop " + ex.Message);
            }
            try
            {
                // Create the "app_offline.htm" file in order to:
                // Stop restarting the app every time an anomalous connection index is detected
                // Stop processing all requests (actually only requests are rejected, not the socket connection attempts)
                // Display a message to the users connecting to the app web site
                string appOfflinePath = Path.Combine(TELEVIS_DIR_PATH, "www");
                string appOfflineTemplateFilePath = Path.Combine(appOfflinePath, APP_OFFLINE_TEMPLATE_FILE_NAME);
                string appOfflineFilePath = Path.Combine(appOfflinePath, APP_OFFLINE_FILE_NAME);

                Log("[APPOFFLINE] Finding the app offline template file: " + appOfflineTemplateFilePath);

                if (File.Exists(appOfflineTemplateFilePath))
                {
                    Log("[APPOFFLINE] Template file found, reading app offline file template...");
                    // _isDebug becomes true only when CheckDebug runs in a DEBUG build.
                    if (!_isDebug)
                    {
                        string htmAppOfflineContent = File.ReadAllText(appOfflineTemplateFilePath);
                        Log("[APPOFFLINE] Replacing content inside Template.");
                        // The issue text replaces the {{body}} placeholder of the template as it
                        // is, with no HTML encoding.
                        string htmAppOfflineReplaced = htmAppOfflineContent.Replace("{{body}}", logMessage);
                        Log("[APPOFFLINE] writing app offline file " + appOfflineFilePath);
                        File.WriteAllText(appOfflineFilePath, htmAppOfflineReplaced);
                    }
                    else
                    {
                        Log("[APPOFFLINE] offline file generation skipped because of DEBUG mode.");
                        // just make sure you don't have generated the file beforehand
                        if (File.Exists(appOfflineFilePath))
                        {
                            File.Delete(appOfflineFilePath);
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

        /// <summary>
        /// Calls to this method are removed by the compiler unless DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckDebug()
        {
            _isDebug = true;
        }

        private static bool _isDebug = false;

        private static void RedeemSecurityIssue(string filePath)
        {
            // No-op for paths that have no recorded issue.
            if (!SecurityIssues.ContainsKey(filePath))
                return;

            string msg = SecurityIssues[filePath];
            SecurityIssuesRedeemed[filePath] = msg;
            SecurityIssues.Remove(filePath);
        }

    }
}
