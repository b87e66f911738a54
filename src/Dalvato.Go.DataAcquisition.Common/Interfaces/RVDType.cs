namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
	/// <summary>
	/// This enum describe all possible RemoteViewDesigner Type (cf Debug hierarchy file)
	/// </summary>
	public enum RVDType
	{
		/// <summary>
		/// BackGrounds
		/// </summary>
		Background,

		/// <summary>
		/// GraphicItems
		/// </summary>
		GraphicItem,

		/// <summary>
		/// Buttons
		/// </summary>
		Button,

		/// <summary>
		/// GeneralInfos
		/// </summary>
		GeneralInfo,

		/// <summary>
		/// Buttons pressed by the engine, not shown
		/// </summary>
		VirtualButton
	}
}
