namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// This interface allows to query a driver status.
	/// </summary>
	public interface INewDaModelToDriverStatus
	{
		/// <summary>
		/// Gets the EOFDF driver file name (not the full path).
		/// </summary>
		string FileName { get; }

		/// <summary>
		/// Gets the model identification.
		/// </summary>
		INewDaModelIdentification Model { get; }

		/// <summary>
		/// Gets a value indicating whether this driver is in an unresolved collision state.
		/// </summary>
		bool IsColliding { get; }

		/// <summary>
		/// Gets a value indicating whether this driver is a driver kept loaded because at least one connected device involves it.
		/// </summary>
		bool IsAbandoned { get; }
	}
}
