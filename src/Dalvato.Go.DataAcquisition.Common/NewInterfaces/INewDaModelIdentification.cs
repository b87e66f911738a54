namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Identifies a model (especially between model name and mask/poly IDs).
	/// </summary>
	public interface INewDaModelIdentification
	{
		/// <summary>
		/// Gets the (unique) mask ID.
		/// </summary>
		ushort MaskId { get; }

		/// <summary>
		/// Gets the poly ID.
		/// </summary>
		ushort PolyId { get; }

		/// <summary>
		/// Gets the model name.
		/// </summary>
		string ModelName { get; }
	}
}
