using Dalvato.Go.Common.Encryption;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// Class that encrypt and decrypt the password.
    /// </summary>
    public class PasswordSerializer
    {
        /// <summary>
        /// Callers always get a non-null string, since a null from the encrypter is replaced by an
        /// empty one.
        /// </summary>
        private static readonly string NullReplacement = string.Empty;

        /// <summary>
        /// Function decrypts a password.
        /// </summary>
        /// <param name="serialized">The encrypted password.</param>
        /// <returns>The decrypted password</returns>
        public static string Deserialize(string serialized)
        {
            // Decryption that yields null is reported as an empty password.
            return PasswordEncrypter.DecriptPassword(serialized) ?? NullReplacement;
        }

        /// <summary>
        /// Function encrypts a password.
        /// </summary>
        /// <param name="deserialized">The non encrypted password.</param>
        /// <returns>The encrypted password</returns>
        public static string Serialize(string deserialized)
        {
            // Encryption that yields null is stored as an empty string.
            return PasswordEncrypter.EncryptPassword(deserialized) ?? NullReplacement;
        }
    }
}
