namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// This enum has to contain only types related to the objects that are present within a DAB definition file.
	/// These tyes are related both to "root childs" and to "childs childs" (e.g. a memory address)
	/// </summary>
	public enum ParamManagerMapType {
		CR, AC
	}
}
