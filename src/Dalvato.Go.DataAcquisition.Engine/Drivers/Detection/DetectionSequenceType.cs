namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
	using System;

	using Dalvato.Go.DataAcquisition.Engine.Binarization;

	/// <summary>
	/// Defines how the operators in a DetectionSequence are to be applied over
	/// the result of their enclosed DetectionRules
	/// </summary>
	[Serializable, ArchiveType(20150U)] public enum DetectionSequenceType {
		/// <summary>
		/// Or is 0 and is therefore the default for an uninitialised value.
		/// </summary>
		Or, And
	}
}
