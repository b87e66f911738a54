namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// A generic interface denoting support for BDX Tagging
	/// </summary>
	public interface ITaggable {
		string[] Tags { get; set; }
	}
}
