using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using static Dalvato.Go.Main.CodeSignVerifier.NativeMethods;

namespace Dalvato.Go.Main.CodeSignVerifier
{
    /// <summary>
    /// P/Invoke declarations for WinTrust and crypt32 used by the signature check.
    /// </summary>
    internal static class NativeMethods
    {
        // enum SIGNATURE_INFO_FLAGS => https://docs.microsoft.com/en-us/windows/win32/api/wintrust/ne-wintrust-signature_info_flags
        internal enum SIGNATURE_INFO_FLAGS
        {
            SIF_NONE = 0x00000000,
            SIF_AUTHENTICODE_SIGNED = 0x00000001,                       // The file has an embedded signature. On return from WTGetSignatureInfo, this flag indicates that the file has an embedded digital signature.
            SIF_CATALOG_SIGNED = 0x00000002,                            // The file is listed in a signed catalog. On return from WTGetSignatureInfo, this flag indicates that the file is listed in a catalog specified in psiginfo->pCatalog->wszCatalogPath.
            SIF_VERSION_INFO = 0x00000004,                              // The file contains version information.
            SIF_CHECK_OS_BINARY = 0x00000800,                           // Windows 8: Used by the security catalog to check if the signature is valid. Indicates that the binary has to have an OS signature to be considered valid.
            SIF_BASE_VERIFICATION = 0x00001000,                         // Windows 8: Used by the security catalog to check if the signature is valid. Obsolete file signing methods, such as MD2, MD4, MD5, and SHA1 are accepted as proof of previous authenticity. Use this flag unless the date of countersignature needs to be verified.
            SIF_CATALOG_FIRST = 0x00002000,                             // Windows 7: Used when the file is signed and cataloged. Causes the WinVerifyTrust function to verify that the catalog contains the file and then use the catalog information to verify the file. If this flag is set and the catalog fails the certificate chain checks, WinVerifyTrust attempts to verify using only the embedded signature. This means that a revoked certificate will not be detected if this flag is set and only the catalog is revoked.
            SIF_MOTW = 0x00004000                                       // Internet Explorer 9: Windows SmartScreen filter and Mark-of-the-Web handling.
        }

        // enum SIGNATURE_STATE => https://docs.microsoft.com/en-us/windows/win32/securecrypto/wintrust-data
        internal enum SIGNATURE_STATE
        {
            SIGNATURE_STATE_UNSIGNED_MISSING = 0,                       // There is no signature. The file specified by pwszFilePath is not signed.
            SIGNATURE_STATE_UNSIGNED_UNSUPPORTED = 1,                   // Not current used: The file specified by pwszFilePath is signed, but the signature format is not recognized by the trust provider.
            SIGNATURE_STATE_UNSIGNED_POLICY = 2,                        // Not current used: The file specified by pwszFilePath has a signature format that is recognized by the trust provider, but the signature was made using cryptographic features not allowed by policy.
            SIGNATURE_STATE_INVALID_CORRUPT = 3,                        // The file is corrupt. For example, the hash may not match the hash for the file, or the certificate signing the file may be corrupt.
            SIGNATURE_STATE_INVALID_POLICY = 4,                         // The file has a valid signature but it doesn’t comply with the trust policy configured on the machine. For example, the file specified by pwszFilePath may have a valid signature but the signing certificate does not chain to a trusted root.
            SIGNATURE_STATE_VALID = 5,                                  // The file has a valid signature and the signature chains to a trusted root certificate.
            SIGNATURE_STATE_TRUSTED = 6,                                // Windows 7 or later: The program file has a valid signature from a trusted publisher. This could be an Authenticode certificate where the publisher is in the TrustedPublisher certificate store or a security catalog reference for a package signed by the publisher.
            SIGNATURE_STATE_UNTRUSTED = 7                               // The file shows positive signs of corruption. For example, a check of the header of the file in question shows that the header is corrupted in some way. It's unclear whether the header fields were intentionally mangled, or whether they were corrupted as the file moved from one platform to the next.
        }

        /// <summary>
        /// These values are plain selectors and not combinable bits, despite the Flags attribute.
        /// </summary>
        [Flags]
        internal enum WintrustUnionChoice
        {
            WTD_CHOICE_FILE = 1,
            WTD_CHOICE_BLOB = 3
        }

        [Flags]
        internal enum WintrustUIChoice
        {
            WTD_UI_ALL = 1,
            WTD_UI_NONE = 2,
            WTD_UI_NOBAD = 3,
            WTD_UI_NOGOOD = 4
        }

        [Flags]
        internal enum WintrustAction
        {
            WTD_STATEACTION_IGNORE = 0,
            WTD_STATEACTION_VERIFY = 1,
            WTD_STATEACTION_CLOSE = 2,
            WTD_STATEACTION_AUTO_CACHE = 3,
            WTD_STATEACTION_AUTO_CACHE_FLUSH = 4
        }

        // enum SIGNATURE_INFO_TYPE => https://docs.microsoft.com/en-us/windows/win32/api/wintrust/ne-wintrust-signature_info_type
        internal enum SIGNATURE_INFO_TYPE
        {
            SIT_UNKNOWN = 0,                                            // No signature is present.
            SIT_AUTHENTICODE = 1,                                       // An Authenticode signature is present.
            SIT_CATALOG = 2                                             // A catalog file is present.
        }

        // struct SIGNATURE_INFO => https://docs.microsoft.com/en-us/windows/win32/api/wintrust/ns-wintrust-signature_info
        internal struct SIGNATURE_INFO
        {
            internal uint cbSize;                                       // Size of the structure.
            internal SIGNATURE_STATE nSignatureState;                   // Signature state. See SIGNATURE_STATE enum.
            internal SIGNATURE_INFO_TYPE nSignatureType;                // Signature type. See the remarks section below.
            internal uint dwSignatureInfoAvailability;                  // Signature information availability
            internal uint dwInfoAvailability;                           // Signature information availability
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pszDisplayName;                             // The display name of the program that made the signature.
            internal uint cchDisplayName;                               // The count of characters in pszDisplayName.
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pszPublisherName;                           // The display name of the program publisher that made the signature.
            internal uint cchPublisherName;                             // The count of characters in pszPublisherName.
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pszMoreInfoURL;                             // Uniform Resource Locator (URL) link provided by the signer program, for more information about the signer.
            internal uint cchMoreInfoURL;                               // The count of characters in pszMoreInfoURL.
            internal IntPtr prgbHash;                                   // A pointer to the hash valie buffer.
            internal uint cbHash;                                       // The size, in bytes, of the hash value (prgbHash).
            internal int fOSBinary;                                     // TRUE if the object's image is an operating system binary. FALSE otherwise.
        }
        // struct WINTRUST_DATA => https://docs.microsoft.com/en-us/windows/win32/api/wintrust/ns-wintrust-wintrust_data
        internal struct WINTRUST_DATA
        {
            internal uint cbStruct;                                     // Size of the structure. 
            internal IntPtr pPolicyCallbackData;                        // Reserved. Must be set to NULL.
            internal IntPtr pSIPClientData;                             // Optional. Additional data that is required by specific subject interface package (SIP) providers. The WINTRUST_DATA structure is submitted to the trust provider when pSIPClientData is not NULL. If pSIPClientData is NULL, then the data in the WINTRUST_DATA structure is assumed to be correct.
            internal uint dwUIChoice;                                   // Optional. Determines the user interface to display while the trust provider is verifying data. See the WintrustUIChoice enum.
            internal uint fdwRevocationChecks;                          // Optional. Specifies the revocation checking action to perform. Use the WintrustAction enum, WTD_STATEACTION_IGNORE for default.
            internal uint dwUnionChoice;                                // Optional. Action to perform. See the WintrustUnionChoice enum.
            internal WinTrust_Choice Choice;                            // Data structure based on the specific action, action verb, or subject for the data. For example, for a file, structure is WINTRUST_FILE_INFO.
            internal uint dwStateAction;                                // Optional. Defines how the WinVerifyTrust function uses the provider specified by the UnionChoice member. See the WintrustAction enum for details.
            internal IntPtr hWVTStateData;                              // Optional. Handle to WinVerifyTrust state data.
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pwszURLReference;                           // Type of UI information to use. Optional. This member supports a private provider that specializes in using URL references inside dynamic data.
            internal uint dwProvFlags;                                  // Optional. Flags to use when verifying trust. See the WINTRUST_DATA_PROVIDER_FLAGS enum. 
            internal uint dwUIContext;                                  // Optional. Determines the type of user interface to display while the trust provider is verifying data. See the WINTRUST_DATA_UICONTEXT enum.
        }

        // struct WinTrust_Choice => https://stackoverflow.com/questions/3103328/c-sharp-structlayoutlayoutkind-explicit-giving-weird-results (implements a union-type structure)
        [StructLayout(LayoutKind.Explicit)]
        internal struct WinTrust_Choice
        {
            [FieldOffset(0)]                                            // All these IntPtr are structures actually, they have been implemented as IntPtr for just convenience
            internal IntPtr pFile;                                      // struct WINTRUST_FILE_INFO or WINTRUST_CERT_INFO used when calling the WinVerifyTrust function
            [FieldOffset(0)]
            internal IntPtr pCatalog;                                   // struct WINTRUST_CATALOG_INFO used when calling the WinVerifyTrust function
            [FieldOffset(0)]
            internal IntPtr pBlob;                                      // struct WINTRUST_BLOB_INFO used when calling the WinVerifyTrust function
            [FieldOffset(0)]
            internal IntPtr pSgnr;                                      // struct WINTRUST_SGNR_INFO used when calling the WintTrustSignatureSettings function
            [FieldOffset(0)]
            internal IntPtr pCert;                                      // struct WINTRUST_CERT_INFO used when calling the WintTrustSignatureSettings function
        }

        // Releases a certificate context
        [DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CertFreeCertificateContext")]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static extern bool CertFreeCertificateContext(IntPtr certContext);

        // function prototype => https://docs.microsoft.com/en-us/windows/win32/api/wintrust/nf-wintrust-winverifytrust
        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern UInt32 WinVerifyTrust(IntPtr hWndNotUsed, IntPtr pgActionID, IntPtr pWinTrustData);

        // function prototype => https://docs.microsoft.com/en-us/windows/win32/api/wintrust/nf-wintrust-wtgetsignatureinfo
        [DllImport("wintrust.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern int WTGetSignatureInfo([MarshalAs(UnmanagedType.LPWStr), In] string pszFile, [In] IntPtr hFile, SIGNATURE_INFO_FLAGS sigInfoFlags, ref SIGNATURE_INFO psiginfo, ref IntPtr ppCertContext, ref IntPtr phWVTStateData);

        /// <summary>
        /// Releases the state handle returned by WTGetSignatureInfo by calling WinVerifyTrust with
        /// a close action on the same handle.
        /// </summary>
        internal static void FreeWVTStateData(IntPtr phStateData)
        {
            WINTRUST_DATA trustData = new WINTRUST_DATA();
            IntPtr pGuidAction = IntPtr.Zero;
            IntPtr pWinTrustData = IntPtr.Zero;

            // Action GUID passed to WinVerifyTrust.
            Guid guidAction = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

            try
            {
                /* Create a pointer needed to call the WinVerifyTrust API */
                /* It's used to identify the type of verification required */
                pGuidAction = Marshal.AllocCoTaskMem(Marshal.SizeOf(guidAction));

                Marshal.StructureToPtr(guidAction, pGuidAction, false);

                /* Zero Trust_Data object */
                trustData.cbStruct = (uint)Marshal.SizeOf(trustData);
                trustData.dwUIChoice = (uint)WintrustUIChoice.WTD_UI_NONE;
                trustData.fdwRevocationChecks = (uint)WintrustAction.WTD_STATEACTION_IGNORE;
                trustData.dwUnionChoice = (uint)WintrustUnionChoice.WTD_CHOICE_BLOB;
                // The close action makes WinVerifyTrust free the state data rather than verify
                // anything.
                trustData.dwStateAction = (uint)WintrustAction.WTD_STATEACTION_CLOSE;
                trustData.hWVTStateData = phStateData;

                /* Create pointer to trust_data_object */
                pWinTrustData = Marshal.AllocCoTaskMem(Marshal.SizeOf(trustData));

                Marshal.StructureToPtr(trustData, pWinTrustData, false);

                WinVerifyTrust(IntPtr.Zero, pGuidAction, pWinTrustData);
            }
            finally
            {
                // Runs even when allocation failed; DestroyStructure and FreeCoTaskMem then get a
                // zero pointer.
                Marshal.DestroyStructure(pWinTrustData, typeof(WINTRUST_DATA));
                Marshal.FreeCoTaskMem(pWinTrustData);
                Marshal.DestroyStructure(pGuidAction, typeof(Guid));
                Marshal.FreeCoTaskMem(pGuidAction);
            }
        }
    }
}
