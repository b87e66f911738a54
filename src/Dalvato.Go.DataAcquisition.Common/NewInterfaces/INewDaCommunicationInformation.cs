using System.IO.Ports;

using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Contains all the TCP/IP and COM parameters (especially the protocol).
	/// </summary>
	public interface INewDaCommunicationInformation
	{
		/// <summary>
		/// Gets the protocol.
		/// </summary>
		DeviceProtocol Protocol { get; }

		/// <summary>
		/// Gets the baud rate.
		/// </summary>
		int BaudRate { get; }

		/// <summary>
		/// Gets the parity.
		/// </summary>
		Parity Parity { get; }

		/// <summary>
		/// Gets the stop bits.
		/// </summary>
		StopBits StopBits { get; }

		/// <summary>
		/// Gets the data bits.
		/// </summary>
		int DataBits { get; }
	}
}
