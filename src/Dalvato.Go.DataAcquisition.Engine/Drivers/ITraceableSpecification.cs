using Dalvato.Go.DataAcquisition.Engine.Proxies;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// A generic interface for specifications that need to bear a ResourceId that
	/// identifies the Trace resource record associated to this object and that
	/// specifies the way to localize its Description text
	/// </summary>
	public interface ITraceableSpecification : IDictionaryLinked {
		ResourceIdProxy ResourceId { get; set; }
	}
}
