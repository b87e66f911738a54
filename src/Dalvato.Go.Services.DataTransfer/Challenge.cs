using System;
using System.Security.Cryptography;

namespace Dalvato.Go.Services.DataTransfer
{
	/// <summary>
	/// Challenges are between 20 and 39 bytes long, because Random.Next excludes its upper bound,
	/// so a length of 40 is never produced.
	/// </summary>
	public static class Challenge
	{
		/// <summary>
		/// Minimum size.
		/// </summary>
		private const int Min = 20;
		
		/// <summary>
		/// Maximum size (not included).
		/// </summary>
		private const int Max = 40;

		/// <summary>
		/// Random number generator.
		/// </summary>
		private static readonly Random Alea;

		/// <summary>
		/// Cryptographic random number generator for the challenge content.
		/// </summary>
		private static readonly RandomNumberGenerator SecureAlea = RandomNumberGenerator.Create();

		/// <summary>
		/// Generates a random series of bytes.
		/// </summary>
		/// <returns>A random challenge made of random values.</returns>
		public static byte[] Generate()
		{
			// Alea only picks the length; SecureAlea fills every byte of the content.
			var challenge = new byte[Alea.Next(Min,Max)];
			SecureAlea.GetBytes(challenge);
			return challenge;
		}

		/// <summary>
		/// Static Constructor. Initializes the random number generator.
		/// </summary>
		static Challenge()
		{
			Alea = new Random((int) DateTime.Now.Ticks);
		}
	}
}
