using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Represents the demand to auto acquire resources and commands for a device.
	/// </summary>
	public interface INewDaDemandDeviceAutoAcquisition
	{
		/// <summary>
		/// Resources to acquire automatically.
		/// Use <see cref="ResourceIdUtils.GetAllResourceIds" /> if you want to auto acquire all the resources.
		/// Empty to auto acquire no resource.
		/// </summary>
		IReadOnlyCollection<ResourceId> Resources { get; }

		/// <summary>
		/// Commands to acquire automatically.
		/// Use <see cref="ResourceIdUtils.GetAllResourceIds" /> if you want to auto acquire all the commands.
		/// Empty to auto acquire no command.
		/// </summary>
		IReadOnlyCollection<ResourceId> Commands { get; }
	}
}
