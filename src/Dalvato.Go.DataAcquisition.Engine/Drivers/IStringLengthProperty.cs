namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// An interface that supports a string length property
	/// </summary>
	public interface IStringLengthProperty {
		int StringLength { get; set; }
	}
}
