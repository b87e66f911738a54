using System;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
	/// <summary>
	/// Interface defining an object which can manage tunnel connection.
	/// </summary>
	public interface ITunnelOperationHandler
	{
		/// <summary>
		/// Use the tunnel connection.
		/// WARNING: when asking to use tunnel connection, make sure that you listen to the <see cref="TunnelUsed"/> event.
		/// You also must verify that, at the end of the operation, you have no predominant command issue from a resource taged at the master.
		/// </summary>
		void UseTunnel();

		/// <summary>
		/// Event use to transmit the result of the tunnel connection.
		/// </summary>
		event EventHandler<TunnelingExecutionEventArgs> TunnelUsed;
	}
}
