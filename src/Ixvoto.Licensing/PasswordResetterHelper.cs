/*
 * Generates a random 20-byte code and derives a matching password from it, both turned into text
 * by scrambling the bytes with HashScrambler and Base32-encoding the result. GetPassword reverses
 * that encoding, checks the decoded length and hashes the recovered bytes with SHA-1. A single
 * static random generator is shared by all callers.
 */
using System.Security.Cryptography;
using System.Text;

using Ixvoto.Common;

namespace Ixvoto.Licensing
{
	public class PasswordResetterHelper
	{
		private static RandomNumberGenerator randomGenerator;
		private const int magicCodeLength = 20;

		static PasswordResetterHelper()
		{
			randomGenerator = RandomNumberGenerator.Create();
		}

		public static string GetMagicCode()
		{
			byte[] magicCodeBuffer = new byte[magicCodeLength];
			// Calls on the shared generator are serialized by locking on the instance itself.
			lock (randomGenerator)
			{
				randomGenerator.GetBytes(magicCodeBuffer);
			}
            
			string magicCode = BufferToMagicCode(magicCodeBuffer);
			return magicCode;
		}

		public static string GetPassword(string magicCode)
		{
			byte[] magicCodeBuffer = MagicCodeToBuffer(magicCode, magicCodeLength);
			if (magicCodeBuffer != null)
			{
				SHA1 sha1 = SHA1.Create();
				byte[] hashBuffer = sha1.ComputeHash(magicCodeBuffer, 0, magicCodeBuffer.Length);
				// The SHA-1 digest is also 20 bytes, so the password text has the same length and
				// form as a magic code.
				string password = BufferToMagicCode(hashBuffer);
				return password;
			}

			// Null means the code did not decode or had the wrong length.
			return null;
		}

		private static string BufferToMagicCode(byte[] sourceBuffer)
		{
			byte[] scrambledBuffer = HashScrambler.Scramble(sourceBuffer, true);
			byte[] codedBuffer = Base32Codec.ToBase32(scrambledBuffer);
			string magicCode = StringHelper.FillStringFromASCII(codedBuffer, codedBuffer.Length);

			return magicCode;
		}

		private static byte[] MagicCodeToBuffer(string magicCode, int encodedBufferLength)
		{
			byte[] encodedBuffer = Base32Codec.FromBase32(magicCode);
			// The length is checked on the Base32-decoded bytes, before descrambling.
			if (encodedBuffer != null && encodedBuffer.Length == encodedBufferLength)
			{
				byte[] decodedBuffer = HashScrambler.Descramble(encodedBuffer, true);
				if (decodedBuffer != null)
				{
					return decodedBuffer;
				}
			}

			return null;
		}
	}
}
