using System.Security.Cryptography;

namespace Dalvato.Go.Common.Encryption
{
    /// <summary>
    /// Scrambles and descrambles the program's built-in secrets. Its key material is not part of
    /// this build, so both calls fail as they do where the key is absent, and callers take their
    /// error paths; nothing is decoded.
    /// </summary>
    public static class HashScrambler
    {
        public static byte[] Scramble(byte[] buffer, bool salted)
        {
            throw new CryptographicException("The scrambler's key is not available.");
        }

        public static byte[] Descramble(byte[] buffer, bool salted)
        {
            throw new CryptographicException("The scrambler's key is not available.");
        }
    }
}
