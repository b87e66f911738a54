using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// Interface for objects with a condition to express whether they are to be used
	/// </summary>
	public interface IExistenceCondition {
		ECondition ExistenceCondition { get; set; }
	}
}
