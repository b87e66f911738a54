using System.Collections.Generic;

using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Information to instantiate a Business device (place holder).
	/// </summary>
	public interface INewDaDriverToLeanDeviceTemplateInfo
	{
		/// <summary>
		/// Gets the mask ID.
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

		/// <summary>
		/// Gets the protocol.
		/// </summary>
		DeviceProtocol Protocol { get; }

		/// <summary>
		/// Gets a value indicating whether the driver is invalid.
		/// </summary>
		bool IsInvalid { get; }

		/// <summary>
		/// Gets communication information.
		/// </summary>
		INewDaDriverToLeanCommunicationTemplateInfo CommunicationInfo { get; }

		/// <summary>
		/// Gets resources listing.
		/// </summary>
		IEnumerable<INewDaDriverToLeanResourceTemplateInfo> Resources { get; }

		/// <summary>
		/// Gets commands listing.
		/// </summary>
		IEnumerable<INewDaDriverToLeanCommandTemplateInfo> Commands { get; }
	}
}
