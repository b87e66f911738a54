namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
	using Dalvato.Go.DataAcquisition.Engine.Binarization;

	/// <summary>
	/// Specifies the amount of bytes written on record when binarizing a
	/// NumericDataValue.
	/// </summary>
	[ArchiveType(9009U)]
	public enum NumericDataValueBinarySize {
		/// <summary>
		/// Default has the same value as Four (4), so both names refer to a four-byte size.
		/// </summary>
		Default = 4,
		One = 1,
		Two = 2,
		Four = 4,
		Eight = 8
	}
}
