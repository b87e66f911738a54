using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

using Dalvato.Go.Trace;

namespace Dalvato.Go.BusinessObjects.Connections
{
	/// <summary>
	/// Opens TCP sockets toward remote servers for the routers and the data-transfer clients.
	/// </summary>
	public static class ConnectionHelper
	{
		private static readonly string[] Tags = { "Connections" };

		/// <summary>
		/// A socket connected to server:port (an address or a host name), or null when it can't be
		/// connected. With bound, the socket leaves from the connection's own address.
		/// </summary>
		public static Socket CreateConnectedSocket(IConnection connection, string server, int port, bool bound)
		{
			Socket socket = null;
			try
			{
				socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

				IPAddress localAddress = connection?.IPs?.Address;
				if (bound && localAddress != null)
					socket.Bind(new IPEndPoint(localAddress, 0));

				socket.Connect(Resolve(server), port);
				return socket;
			}
			catch (Exception ex)
			{
				Tracer.Trace(TraceLevel.Warning.Scope(Tags), string.Format("Connection to {0}:{1} failed.", server, port), ex);
			}

			socket?.Close();
			return null;
		}

		private static IPAddress Resolve(string server)
		{
			IPAddress address;
			return IPAddress.TryParse(server, out address)
				? address
				: Dns.GetHostAddresses(server).First(a => a.AddressFamily == AddressFamily.InterNetwork);
		}
	}
}
