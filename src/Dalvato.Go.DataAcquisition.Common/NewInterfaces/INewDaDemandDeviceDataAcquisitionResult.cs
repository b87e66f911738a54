namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Result of demanding the data acquisition of a device from the DataAcquisition API.
	/// </summary>
	public interface INewDaDemandDeviceDataAcquisitionResult : INewDaResultBase
	{
	}
}
