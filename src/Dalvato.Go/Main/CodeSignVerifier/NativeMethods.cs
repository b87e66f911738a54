/*
 * Declares the Windows trust functions from wintrust.dll and crypt32.dll, together with the
 * constants and struct layouts they marshal. WTGetSignatureInfo reports a file's signature state
 * and type. It can also return a certificate context and a WinVerifyTrust state handle through ref
 * pointers; the caller releases these with CertFreeCertificateContext and FreeWVTStateData.
 * FreeWVTStateData builds a WINTRUST_DATA in unmanaged memory with the close state action. It
 * passes that block to WinVerifyTrust with the given state handle and frees its own allocations
 * afterwards.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace Dalvato.Go.Main.CodeSignVerifier
{
    internal static class NativeMethods
    {
        [Flags]
        internal enum WintrustUIChoice
        {
            /// <summary>
            /// These values are written into WINTRUST_DATA.dwUIChoice as a uint; FreeWVTStateData
            /// uses WTD_UI_NONE.
            /// </summary>
            WTD_UI_ALL = 1,
            WTD_UI_NONE = 2,
            WTD_UI_NOBAD = 3,
            WTD_UI_NOGOOD = 4
        }

        [Flags]
        internal enum WintrustUnionChoice
        {
            /// <summary>
            /// These values are written into WINTRUST_DATA.dwUnionChoice and select which
            /// overlapping pointer in WinTrust_Choice is meaningful.
            /// </summary>
            WTD_CHOICE_FILE = 1,
            WTD_CHOICE_BLOB = 3
        }

        [Flags]
        internal enum WintrustAction
        {
            /// <summary>
            /// The members have no explicit values, so they number 0 to 4 in order;
            /// WTD_STATEACTION_CLOSE is therefore 2, the literal that FreeWVTStateData stores in
            /// dwStateAction.
            /// </summary>
            WTD_STATEACTION_IGNORE,
            WTD_STATEACTION_VERIFY,
            WTD_STATEACTION_CLOSE,
            WTD_STATEACTION_AUTO_CACHE,
            WTD_STATEACTION_AUTO_CACHE_FLUSH
        }
        /// <summary>
        /// Every field sits at offset 0, which reproduces a C union: the struct is one pointer
        /// wide, and dwUnionChoice tells the native side how to read that pointer.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal struct WinTrust_Choice
        {
            [FieldOffset(0)]
            internal IntPtr pFile;
            [FieldOffset(0)]
            internal IntPtr pCatalog;
            [FieldOffset(0)]
            internal IntPtr pBlob;
            [FieldOffset(0)]
            internal IntPtr pSgnr;
            [FieldOffset(0)]
            internal IntPtr pCert;
        }
        /// <summary>
        /// Sequential layout by default, so the field order must match the native struct; cbStruct
        /// carries the marshaled size of this layout.
        /// </summary>
        internal struct WINTRUST_DATA
        {
            internal uint cbStruct;
            internal IntPtr pPolicyCallbackData;
            internal IntPtr pSIPClientData;
            internal uint dwUIChoice;
            internal uint fdwRevocationChecks;
            internal uint dwUnionChoice;
            internal WinTrust_Choice Choice;
            internal uint dwStateAction;
            internal IntPtr hWVTStateData;
            /// <summary>
            /// Marshaled as a pointer to a UTF-16 string.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pwszURLReference;
            internal uint dwProvFlags;
            internal uint dwUIContext;
        }

        /// <summary>
        /// Verifier switches on these values to decide whether a file is accepted, rejected, or
        /// checked further against an expected signer.
        /// </summary>
        internal enum SIGNATURE_STATE
        {
            SIGNATURE_STATE_UNSIGNED_MISSING = 0,
            SIGNATURE_STATE_UNSIGNED_UNSUPPORTED = 1,
            SIGNATURE_STATE_UNSIGNED_POLICY = 2,
            SIGNATURE_STATE_INVALID_CORRUPT = 3,
            SIGNATURE_STATE_INVALID_POLICY = 4,
            SIGNATURE_STATE_VALID = 5,
            SIGNATURE_STATE_TRUSTED = 6,
            SIGNATURE_STATE_UNTRUSTED = 7
        }

        internal enum SIGNATURE_INFO_TYPE
        {
            SIT_UNKNOWN = 0,
            SIT_AUTHENTICODE = 1,
            SIT_CATALOG = 2
        }

        /// <summary>
        /// Single-bit values meant to be combined with |; Verifier passes four of them together.
        /// </summary>
        internal enum SIGNATURE_INFO_FLAGS
        {
            SIF_NONE = 0,
            SIF_AUTHENTICODE_SIGNED = 1 << 0,
            SIF_CATALOG_SIGNED = 1 << 1,
            SIF_VERSION_INFO = 1 << 2,
            SIF_CHECK_OS_BINARY = 1 << 11,
            SIF_BASE_VERIFICATION = 1 << 12,
            SIF_CATALOG_FIRST = 1 << 13,
            SIF_MOTW = 1 << 14
        }
        /// <summary>
        /// cbSize must hold the marshaled size of this struct before the call; Verifier sets it
        /// from Marshal.SizeOf.
        /// </summary>
        internal struct SIGNATURE_INFO
        {
            internal uint cbSize;
            internal SIGNATURE_STATE nSignatureState;
            internal SIGNATURE_INFO_TYPE nSignatureType;
            internal uint dwSignatureInfoAvailability;
            internal uint dwInfoAvailability;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pszDisplayName;
            internal uint cchDisplayName;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pszPublisherName;
            internal uint cchPublisherName;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pszMoreInfoURL;
            internal uint cchMoreInfoURL;
            internal IntPtr prgbHash;
            internal uint cbHash;
            internal int fOSBinary;
        }
        /// <summary>
        /// SetLastError = true lets Marshal.GetLastWin32Error read the native error right after the
        /// call.
        /// </summary>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint WinVerifyTrust(
                             IntPtr hWndNotUsed,
                             IntPtr pgActionID,
                             IntPtr pWinTrustData);
        /// <summary>
        /// The int result is checked as success when it is zero or positive. The ref IntPtr
        /// parameters receive a certificate context and a state handle that the caller owns and
        /// must free.
        /// </summary>
        [DllImport("wintrust.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern int WTGetSignatureInfo(
            [MarshalAs(UnmanagedType.LPWStr)][In] string pszFile,
            [In] IntPtr hFile,
            SIGNATURE_INFO_FLAGS sigInfoFlags,
            ref SIGNATURE_INFO psiginfo,
            ref IntPtr ppCertContext,
            ref IntPtr phWVTStateData);

        /// <summary>
        /// The reliability contract marks the call as one that will not corrupt state, so it may be
        /// used inside constrained execution regions.
        /// </summary>
        [DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static extern Boolean CertFreeCertificateContext(IntPtr certContext);

        /// <summary>
        /// Builds the arguments in CoTaskMem because WinVerifyTrust takes raw pointers for both the
        /// action ID and the data block.
        /// </summary>
        internal static void FreeWVTStateData(
                             IntPtr phWVTStateData)
        {
            WINTRUST_DATA m_stWinTrustData;
            m_stWinTrustData = new WINTRUST_DATA();
            var wvtActionGioVerify = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");
            IntPtr actionIDPtr = IntPtr.Zero;
            IntPtr dataPtr = IntPtr.Zero;
            try
            {
                actionIDPtr = Marshal.AllocCoTaskMem(
                                  Marshal.SizeOf(wvtActionGioVerify));
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure to destroy.
                Marshal.StructureToPtr(wvtActionGioVerify, actionIDPtr, false);

                // Fill the data structure fields.
                m_stWinTrustData.cbStruct = (uint)Marshal.SizeOf(m_stWinTrustData);
                // The struct is otherwise left at its defaults, so every pointer field, including
                // Choice, stays zero.
                m_stWinTrustData.dwUIChoice = (uint)WintrustUIChoice.WTD_UI_NONE;
                m_stWinTrustData.fdwRevocationChecks = 0;
                m_stWinTrustData.dwUnionChoice = (uint)WintrustUnionChoice.WTD_CHOICE_BLOB;
                m_stWinTrustData.dwStateAction = 2; // Set to close
                // Passes the caller's state handle so that the close action applies to the state
                // WTGetSignatureInfo created.
                m_stWinTrustData.hWVTStateData = phWVTStateData;

                dataPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(m_stWinTrustData));
                Marshal.StructureToPtr(m_stWinTrustData, dataPtr, false);

                WinVerifyTrust(IntPtr.Zero, actionIDPtr, dataPtr);
            }
            finally
            {
                // DestroyStructure frees the memory marshaled for the string field before the
                // block itself is released, so the destroy must come before the free.
                Marshal.DestroyStructure(dataPtr, typeof(WINTRUST_DATA));
                Marshal.FreeCoTaskMem(dataPtr);
                Marshal.DestroyStructure(actionIDPtr, typeof(Guid));
                Marshal.FreeCoTaskMem(actionIDPtr);
            }
        }

    }
}
