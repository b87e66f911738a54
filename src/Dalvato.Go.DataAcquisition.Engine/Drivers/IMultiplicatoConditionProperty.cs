using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// An interface that supports a memory address multiplicator expression
	/// which says how many memory locations to actually use
	/// </summary>
	public interface IMultiplicatoConditionProperty {
		ECondition MultiplicatorCondition { get; set; }
	}
}
