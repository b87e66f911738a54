namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// Interface for objects that expose a key under which they are stored
	/// </summary>
	public interface ICompilable {
		string KeyForStorage { get; }
	}
}
