using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// Generic interface for translatable resources with a single memory address
	/// </summary>
	public interface IValueAccessCoordinatesProperty {
		AccessCoordinates ValueAccessCoordinates { get; set; }
	}
}
