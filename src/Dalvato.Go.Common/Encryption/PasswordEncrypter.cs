using System;
using System.Security.Cryptography;
using System.Text;

namespace Dalvato.Go.Common.Encryption
{
    /// <summary>
    /// Encrypts the passwords the settings store, with the machine's data protection (DPAPI,
    /// machine scope), as Base64 text. Text that does not decrypt gives null.
    /// </summary>
    public static class PasswordEncrypter
    {
        public static string EncryptPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return password;
            }
            var cipher = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.LocalMachine);
            return Convert.ToBase64String(cipher);
        }

        public static string DecriptPassword(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
            {
                return encrypted;
            }
            try
            {
                var plain = ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.LocalMachine);
                return Encoding.UTF8.GetString(plain);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }
    }
}
