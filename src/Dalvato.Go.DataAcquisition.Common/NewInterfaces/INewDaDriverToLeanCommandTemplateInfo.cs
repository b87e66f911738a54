using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Information about a command.
	/// </summary>
	public interface INewDaDriverToLeanCommandTemplateInfo
	{
		/// <summary>
		/// Gets the ID.
		/// </summary>
		ResourceId Id { get; }
	}
}
