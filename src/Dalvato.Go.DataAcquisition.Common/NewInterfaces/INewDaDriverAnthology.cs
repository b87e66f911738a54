using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// DataAcquisition driver anthology.
	/// It gathers the processing which does not take place in the DataAcquisition.
	/// </summary>
	public interface INewDaDriverAnthology
	{
		/// <summary>
		/// Gets the supported driver list.
		/// Returns an empty list if there is a problem with the DataAcquisition.
		/// </summary>
		/// <returns>The supported driver list</returns>
		List<INewDaModelToDriverStatus> GetSupportedDriverList();

		/// <summary>
		/// Gets the colliding driver list.
		/// Returns an empty list if there is a problem with the DataAcquisition.
		/// </summary>
		/// <returns>The colliding driver list</returns>
		List<INewDaModelToDriverStatus> GetCollidingDriverList();

		/// <summary>
		/// Gets the abandoned driver list.
		/// Returns an empty list if there is a problem with the DataAcquisition.
		/// </summary>
		/// <returns>The abandoned driver list</returns>
		List<INewDaModelToDriverStatus> GetAbandonedDriverList();

		/// <summary>
		/// Thanks to a supported model identification (ushort MaskId, ushort PolyId),
		/// the DataAcquisition tells you the related parameter IDs.
		/// Returns an empty list if the model is not supported by the DataAcquisition at all.
		/// </summary>
		/// <param name="supportedModelId">identification of the model</param>
		/// <returns>A list of parameter IDs.</returns>
		List<ResourceId> GetParameterIDs(INewDaModelIdentification supportedModelId);

		/// <summary>
		/// Thanks to a supported model identification (ushort MaskId, ushort PolyId),
		/// the DataAcquisition tells you the related client IDs.
		/// Returns an empty list if the model is not supported by the DataAcquisition at all.
		/// </summary>
		/// <param name="iSupportedModelId">identification of the model</param>
		/// <returns>A list of client IDs.</returns>
		List<ResourceId> GetClientIDs(INewDaModelIdentification iSupportedModelId);

		/// <summary>
		/// Thanks to a supported model identification (ushort MaskId, ushort PolyId),
		/// the DataAcquisition tells you the related command IDs.
		/// Returns an empty list if the model is not supported by the DataAcquisition at all.
		/// </summary>
		/// <param name="iSupportedModelId">identification of the model</param>
		/// <returns>A list of command IDs.</returns>
		List<ResourceId> GetCommandIDs(INewDaModelIdentification iSupportedModelId);
	}
}
