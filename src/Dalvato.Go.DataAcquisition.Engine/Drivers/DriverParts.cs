using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	[Flags]
	public enum DriverParts {
		None = 0,
		Anagraphics = 1,
		AutoAcquisitionBody = 2,
		ParametersBody = 4,
		RVD = 8,
		Auxiliary = 16,
		RVDImages = 32,
		/// <summary>
		/// Combined masks are built from the single-bit parts, so a new part must be added to each
		/// mask that should include it.
		/// </summary>
		ClientDetection = Anagraphics | RVD,
		NotAnagraphic = ParametersBody | RVD | Auxiliary | RVDImages,
		TemplateGeneration = ParametersBody | RVD | Auxiliary,
		// The parts the lean templates of all the driver's models are built from.
		AllModels = Anagraphics | AutoAcquisitionBody | ParametersBody,
		All = Anagraphics | AutoAcquisitionBody | ParametersBody | RVD | Auxiliary | RVDImages,
		// The parts of a device application (algorithm) driver; the files of this engine hold no
		// records for them, so asking for them loads nothing.
		DevApplParameter = 64,
		DevApplMetadata = 128,
		MenuPage = 256,
		DesignerCfg = 512,
		// The network commands live in the auto acquisition body; the anagraphics name the driver.
		Commands = Anagraphics | AutoAcquisitionBody
	}
}
