namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// Generic interface for specifications of domain-independent dictionary translated objects.
	/// </summary>
	public interface ITranslatableSpecification : IDictionaryLinked {
		DictionaryEntry Description { get; set; }
	}
}
