using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// This interface allows to change between old and new paradigms.
	/// </summary>
	public interface INewDaParadigmChanger
	{
		/// <summary>
		/// Gets the new template info corresponding to an old driver.
		/// </summary>
		/// <param name="deviceCoordinates">Coordinates of the (old) device</param>
		/// <param name="iNewTemplateInfo">The new paradigm template, null result makes no sense if function returns false</param>
		/// <returns>True if and only if there was no issue.</returns>
		bool GetLegacyDeviceTemplateInfo(DeviceCoordinates deviceCoordinates, out INewDaDriverToLeanDeviceTemplateInfo iNewTemplateInfo);

		/// <summary>
		/// Converts an old device driver template parameter to a new device driver template in the new paradigm.
		/// </summary>
		/// <param name="deviceCoordinates">Coordinates of the (old) device</param>
		/// <param name="iNewTemplateInfo">The new paradigm template, null result makes no sense if function returns false</param>
		/// <returns>True if and only if there was no issue.</returns>
		bool ConvertLegacyDeviceToNewParadigm(DeviceCoordinates deviceCoordinates, out INewDaDriverToLeanDeviceTemplateInfo iNewTemplateInfo);
	}
}
