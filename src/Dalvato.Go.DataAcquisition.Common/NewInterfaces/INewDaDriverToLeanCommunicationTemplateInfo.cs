using System.IO.Ports;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Information about communication (place holder).
	/// </summary>
	public interface INewDaDriverToLeanCommunicationTemplateInfo
	{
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

		/// <summary>
		/// Gets a value indicating whether this communication info is defined in the driver.
		/// </summary>
		bool IsDefinedInDriver { get; }
	}
}
