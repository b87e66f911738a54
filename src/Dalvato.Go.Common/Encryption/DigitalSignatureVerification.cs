using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Dalvato.Go.Common.Encryption
{
    /// <summary>
    /// Checks that a file (an upgrade package, or an executable in it) carries a valid Authenticode
    /// signature of the maker: the file's signature is verified by the system (WinVerifyTrust) and
    /// its signer must be the maker. Where the system can't verify signatures the file is refused.
    /// </summary>
    public static class DigitalSignatureVerification
    {
        private const string MakerName = "Zallanex Electric";

        /// <summary>
        /// Whether an upgrade package's own executables and libraries must be signed by the maker too
        /// (the upgrade page checks them after the package itself).
        /// </summary>
        public static bool AlsoCheckExeAndDllSignaturesDuringUpgrade = true;

        private static readonly Guid GenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        public static bool VerifyWithX509ZallanexElectricOnly(string filePath, Action<string> trace = null)
        {
            try
            {
                uint result = VerifyTrust(filePath);
                if (result != 0)
                {
                    trace?.Invoke($"{filePath}: signature not trusted (0x{result:X8}).");
                    return false;
                }

                var signer = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                if (signer.Subject.IndexOf(MakerName, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    trace?.Invoke($"{filePath}: signed by {signer.Subject}, not by the maker.");
                    return false;
                }

                return true;
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException || e is CryptographicException)
            {
                trace?.Invoke($"{filePath}: the signature can't be verified: {e.Message}");
                return false;
            }
        }

        private static uint VerifyTrust(string filePath)
        {
            var fileInfo = new WinTrustFileInfo
            {
                StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo)),
                FilePath = filePath,
            };
            IntPtr fileInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            IntPtr dataPtr = IntPtr.Zero;
            bool fileInfoSet = false;
            try
            {
                Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);
                fileInfoSet = true;
                var data = new WinTrustData
                {
                    StructSize = (uint)Marshal.SizeOf(typeof(WinTrustData)),
                    UIChoice = 2,          // WTD_UI_NONE
                    RevocationChecks = 0,  // WTD_REVOKE_NONE
                    UnionChoice = 1,       // WTD_CHOICE_FILE
                    FileInfo = fileInfoPtr,
                    StateAction = 0,       // WTD_STATEACTION_IGNORE
                };
                dataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData)));
                Marshal.StructureToPtr(data, dataPtr, false);
                Guid action = GenericVerifyV2;
                return WinVerifyTrust(new IntPtr(-1), ref action, dataPtr);
            }
            finally
            {
                if (fileInfoSet)
                    Marshal.DestroyStructure(fileInfoPtr, typeof(WinTrustFileInfo));
                Marshal.FreeHGlobal(fileInfoPtr);
                if (dataPtr != IntPtr.Zero)
                    Marshal.FreeHGlobal(dataPtr);
            }
        }

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern uint WinVerifyTrust(IntPtr hwnd, ref Guid actionId, IntPtr data);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public uint StructSize;
            [MarshalAs(UnmanagedType.LPWStr)] public string FilePath;
            public IntPtr File;
            public IntPtr KnownSubject;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustData
        {
            public uint StructSize;
            public IntPtr PolicyCallbackData;
            public IntPtr SIPClientData;
            public uint UIChoice;
            public uint RevocationChecks;
            public uint UnionChoice;
            public IntPtr FileInfo;
            public uint StateAction;
            public IntPtr StateData;
            [MarshalAs(UnmanagedType.LPWStr)] public string URLReference;
            public uint ProvFlags;
            public uint UIContext;
        }
    }
}
