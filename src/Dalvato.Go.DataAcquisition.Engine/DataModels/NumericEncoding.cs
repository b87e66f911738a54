namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
	using System;
	using Dalvato.Go.DataAcquisition.Engine.Binarization;

	/// <summary>
	/// Identifies the rule for encoding a number as a contiguous series of bits.
	/// </summary>
	[Serializable, ArchiveType(9010U)]
	public enum NumericEncoding {
		TwosComplement, IEEE754, SignAndMantissa
	}
}
