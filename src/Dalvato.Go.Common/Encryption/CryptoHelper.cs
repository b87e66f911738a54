using System;
using System.Text;

namespace Dalvato.Go.Common.Encryption
{
    /// <summary>
    /// Reads the machine's licence repository, the store the licensing tool keeps outside this
    /// product. That store is not part of this product and is not present on this machine, so the
    /// repository reads as empty: no entry, no certificate, nothing to decrypt. The licence checks
    /// that rely on it therefore take their no-repository path.
    /// </summary>
    public static class CryptoHelper
    {
        private static string _repositoryEntry;

        /// <summary>
        /// Loads the repository certificate; false when there is none.
        /// </summary>
        public static bool SetRepository()
        {
            _repositoryEntry = null;
            return false;
        }

        /// <summary>
        /// The entry of the loaded repository, or null when none is loaded.
        /// </summary>
        public static string GetRepositoryEntry()
        {
            return _repositoryEntry;
        }

        public static bool GetLocalizationFromRepository(string repository, out string localization)
        {
            localization = string.Empty;
            return false;
        }

        public static string Decrypt(string cipherText, string key)
        {
            throw new InvalidOperationException("No licence repository is loaded.");
        }

        /// <summary>
        /// Turns each pair of hex digits into the character with that code, e.g. "4142" into "AB".
        /// </summary>
        public static string ConvertHexString2String(string hex)
        {
            StringBuilder result = new StringBuilder(hex.Length / 2);
            for (int index = 0; index + 1 < hex.Length; index += 2)
                result.Append((char)Convert.ToByte(hex.Substring(index, 2), 16));
            return result.ToString();
        }
    }
}
