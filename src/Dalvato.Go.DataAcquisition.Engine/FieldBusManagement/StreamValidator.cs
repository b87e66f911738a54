namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement {
	/// <summary>
	/// Encapsulates the signature of a method accepting a byte[] and returning a bool
	/// </summary>
	public delegate bool StreamValidator(byte[] inputStream, ref int length);
}
