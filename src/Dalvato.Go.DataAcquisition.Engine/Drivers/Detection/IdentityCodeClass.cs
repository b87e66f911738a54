namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
	using System;

	using Dalvato.Go.DataAcquisition.Engine.Binarization;

	/// <summary>
	/// Lists the possible classes of identity codes
	/// </summary>
	[Flags, ArchiveType(20111U)]
	public enum IdentityCodeClass {
		/// <summary>
		/// Each class has its own bit, so one code can belong to several classes at once.
		/// </summary>
		NotAnIdentityCode		= 0,
		AsModelCode				= 1,
		AsFamilyCode			= 2,
		AsRevisionCode			= 4,
		AsPolyCode				= 8,
		AsPCHCode				= 16,
		AsCustomCode			= 32
	}
}
