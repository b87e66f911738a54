using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using JetBrains.Annotations;

namespace Dalvato.Go.Business.Lean
{
	/// <summary>
	/// Inputs for creating and adding devices. Only DeviceIds is marked as possibly null; metadata
	/// is not kept on replacement unless MaintainMetadataOnReplacement is set.
	/// </summary>
	public class CreateAndAddDevicesArguments
	{
		/// <summary>
		/// When providing at least one the device id will be overridden if needed by this and the image assigned to it,
		/// if present
		/// </summary>
		[CanBeNull]
		public RangeSet<DeviceId> DeviceIds { get; set; }

		public InterfaceCoordinates InterfaceCoordinates { get; set; }

		/// <summary>
		/// Keep metadata when replacing `toolId`
		/// </summary>
		public bool MaintainMetadataOnReplacement { get; set; } = false;

		public CommunicationInformation OverriddenCommunication { get; set; }

		public LeanDeviceTemplate SourceTemplate { get; set; }
	}
}
