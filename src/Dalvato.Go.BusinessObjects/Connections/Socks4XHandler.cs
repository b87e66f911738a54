/*
 * Shared exchange for SOCKS4-style proxies: connect to the proxy, send a request built by the
 * caller's delegate, read the reply, and keep the socket open only when the proxy grants it.
 */
using System;
using System.Net;
using System.Net.Sockets;

using Dalvato.Go.Trace;

namespace Dalvato.Go.BusinessObjects.Connections
{
	public abstract class Socks4XHandler : ESocksHandler
	{
		public Socks4XHandler(IPEndPoint proxyEP, string username, string password) : base(proxyEP, username, password) { }

		public bool ConnectToSocks4XProxy(Socket socket, Socks4ConnectRequestProvider requestProvider)
		{
			try
			{
				if (!Socketeer.ManagedAsyncConnect(socket, ProxyEP))
				{
					Tracer.Trace(TraceLevel.Verbose.Scope(TagSocksHandler), this, "  Can't connect to Proxy");
					return false;
				}
				Tracer.Trace(TraceLevel.Verbose.Scope(TagSocksHandler), this, "  Connected to Proxy");

				Tracer.Trace(TraceLevel.Verbose.Scope(TagSocksHandler), this, "Preparing Connect request ...");
				// The delegate supplies the request bytes, so each caller builds its own request
				// format while this method runs the exchange.
				byte[] bufferRequest = requestProvider();

				Tracer.Trace(TraceLevel.Verbose.Scope(TagSocksHandler), this, "  Sending Connect request...");
				Socketeer.ManagedAsyncSend(socket, bufferRequest);

				byte[] bufferReply = new byte[512];

				socket.Receive(bufferReply);

				// Byte 1 of the reply holds the status code; byte 0 is not checked.
				byte status = bufferReply[1];

				switch (status)
				{
					// Example: status 90 (granted) leaves the socket open and the method returns
					// true; 91, 92, 93 or any other code closes it, so the method returns false.
					case 90:
						{
							Tracer.Trace(TraceLevel.Verbose.Scope(TagSocksHandler), this, errorMsgSocks4[(short) status]);
							break;
						}
					case 91:
					case 92:
					case 93:
						{
							Tracer.Trace(TraceLevel.Verbose.Scope(TagSocksHandler), this, errorMsgSocks4[(short) status]);
							socket.Close();
							break;
						}
					default:
						{
							socket.Close();
							break;
						}
				} 
				return socket.Connected;
			}
			catch (Exception e)
			{
				Tracer.Trace(TraceLevel.Verbose.Scope(TagSocksHandler), this, "Error", e);
				return false;
			}
		}

		public override byte[] PrepareSocks5UDPDatagrams(IPEndPoint destination, byte[] data, ushort fragmentNumber)
		{
			return null;
		}
	}
}
