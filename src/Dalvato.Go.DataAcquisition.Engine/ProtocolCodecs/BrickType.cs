using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs {
	/// <summary>
	/// Allows to specify which kind of brick has to be built in a CustomPattern
	/// </summary>
	[Flags]
	public enum BrickType {
		DataPatternRequired = 1,
		ValidationPatternRequired = 2,
		DataExtractionRequired = 4,
		AllPatterns = DataPatternRequired | ValidationPatternRequired
	}
}
