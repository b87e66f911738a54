using System;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
	/// <summary>
	/// Enum of flags which define the possibles properties for a single (variation) parameter
	/// </summary>
	[Flags]
	public enum ParameterProperties
	{
		/// <summary>
		/// Bit set if the parameter can be read
		/// </summary>
		IsReadable = 0x01,

		/// <summary>
		/// Bit set if the parameter can be written
		/// </summary>
		IsWritable = 0x02,

		/// <summary>
		/// Bit set if the parameter is an address
		/// </summary>
		IsAddress = 0x04,

		/// <summary>
		/// Bit set if the parameter is reserved for password management
		/// </summary>
		IsPassword = 0x08,

		/// <summary>
		/// Defines all possibles properties: all bits set
		/// </summary>
		All = 0x0F
	}
}
