namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
	/// <summary>
	/// States whether access to fields is allowed
	/// </summary>
	public enum AllowFieldAccess {
		No,
		Yes
	}
}
