namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// Interface for data models that bear an identifier and a label
	/// </summary>
	public interface IDataModelCommonProperties {
		uint Id { get; set; }
		string Label { get; set; }
	}
}
