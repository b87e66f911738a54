namespace Dalvato.Go.DataAcquisition.Engine.DataModels {
	/// <summary>
	/// Encapsulates the signature of a method that tests a DataValue
	/// </summary>
	public delegate bool DataValueComparisonFunction(DataValue item);
}
