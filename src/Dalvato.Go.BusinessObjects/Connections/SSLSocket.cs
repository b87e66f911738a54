/*
 * A TCP socket over IPv4 that owns an SSL helper created for the given server name; DoSSLHandshake
 * runs the helper's handshake on this socket, and Dispose releases the helper before the socket
 * itself.
 */
using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

using Dalvato.Go.Trace;

namespace Dalvato.Go.BusinessObjects.Connections
{
	public class SSLSocket : Socket
	{
		private readonly SSLHelper _sslhelper;

		public SSLSocket(string serverName) : base(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
		{
			try
			{
				_sslhelper = new SSLHelper(this, serverName, true);
			}
			catch
			{
				Tracer.Trace(TraceLevel.Minimal, "SSL Constructor Exception");
			}
		}

		public void DoSSLHandshake()
		{
			try
			{
				_sslhelper.DoHandshake(this);
			}
			catch
			{
				Tracer.Trace(new TraceScope(TraceLevel.Minimal), "SSL Handshake Exception");
				// A failed handshake closes the socket instead of throwing, so the caller gets no
				// exception from this method.
				Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				_sslhelper.Dispose();
			}
			catch
			{
				Tracer.Trace(TraceLevel.Minimal, "SSL Dispose Exception");
			}
			base.Dispose(disposing);
		}
	}
}
