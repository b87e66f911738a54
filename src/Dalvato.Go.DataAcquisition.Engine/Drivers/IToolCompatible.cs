using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// Interface for objects that state which tool they are compatible with
	/// </summary>
	public interface IToolCompatible {
		Tool CompatibleWith { get; set; }
	}
}
