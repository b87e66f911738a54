/*
 * Returns the uppercase hexadecimal SHA-1 digest of a string's UTF-8 bytes, keeping one hasher per
 * thread.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Dalvato.Go.Common
{
    public static class Security
    {
        /// <summary>
        /// Each thread lazily gets its own instance, so concurrent callers never share a hasher.
        /// </summary>
        [ThreadStatic]
        private static SHA1Managed _hasher;
        private static SHA1Managed Hasher
        {
            get
            {
                if (_hasher == null)
                {
                    _hasher = new SHA1Managed();
                }

                return _hasher;
            }
        }
        public static String Hashing(String text)
        {
            // Null and empty both return an empty string, not the digest of zero bytes.
            if (String.IsNullOrEmpty(text))
                return String.Empty;

            byte[] textBytes = Encoding.UTF8.GetBytes(text);
            byte[] hash = Hasher.ComputeHash(textBytes);

            String result = String.Empty;
            for (int i = 0; i < hash.Length; i++)
            {
                // Each byte becomes two uppercase hex digits (10 gives "0A"), so the 20-byte
                // digest yields 40 characters.
                result += String.Format("{0:X2}", hash[i]);
            }
            return result;
        }
    }
}
