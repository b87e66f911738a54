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
		/// A socket connected to server:port, through the socks proxy set for the connection (see
		/// <see cref="SocksActivator"/>) when there is one, or null when it can't be connected.
		/// With bound, the socket leaves from the connection's own address.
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

				SocksConfiguration socks = SocksActivator.GetSocks(connection);
				IPEndPointShapeshifter destination = new IPEndPointShapeshifter(server, port);

				bool viaProxy = socks != null
					&& !(socks.IgnoreProxyForLocalDomains && !destination.IsDomain && IsLocal(destination.Address, connection));

				bool connected;
				if (!viaProxy)
				{
					socket.Connect(Resolve(destination), port);
					connected = socket.Connected;
				}
				else
				{
					ESocksHandler handler = socks.GetHandler(new IPEndPoint(Resolve(socks), socks.Port));
					connected = handler != null && (destination.IsDomain && socks.DomainSurfingPolicy == DomainResolutionPolicy.ViaProxy
						? handler.ConnectToSocksXProxy(socket, server, port)
						: handler.ConnectToSocksXProxy(socket, new IPEndPoint(Resolve(destination), port)));
				}

				if (connected)
					return socket;

				Tracer.Trace(TraceLevel.Warning.Scope(Tags), string.Format("Connection to {0}:{1} failed.", server, port));
			}
			catch (Exception ex)
			{
				Tracer.Trace(TraceLevel.Warning.Scope(Tags), string.Format("Connection to {0}:{1} failed.", server, port), ex);
			}

			socket?.Close();
			return null;
		}

		private static IPAddress Resolve(IPEndPointShapeshifter endPoint)
		{
			return endPoint.IsDomain
				? Dns.GetHostAddresses(endPoint.Domain).First(a => a.AddressFamily == AddressFamily.InterNetwork)
				: endPoint.Address;
		}

		private static bool IsLocal(IPAddress address, IConnection connection)
		{
			return IPAddress.IsLoopback(address) || (connection?.IPs != null && connection.IPs.IsInTheSameSubnet(address));
		}
	}
}
