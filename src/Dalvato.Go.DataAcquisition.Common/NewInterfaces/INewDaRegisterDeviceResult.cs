namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Result of registering a device with the DataAcquisition API.
	/// </summary>
	public interface INewDaRegisterDeviceResult : INewDaResultBase
	{
	}
}
