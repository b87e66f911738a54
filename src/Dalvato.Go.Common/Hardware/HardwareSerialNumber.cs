/*
 * Holds a hardware serial in the same byte form as a MAC address, built by
 * GetHardDriveSerialNumber.
 */
using System.Security.Cryptography;
using Dalvato.Go.Common.Encryption;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.Hardware
{
	#region Types
	public class HardwareSerialNumber : MACAddress
	{
		public HardwareSerialNumber(byte[] bytes, int addressLength)
			: base(bytes, addressLength)
		{ }
	}
	#endregion
}
