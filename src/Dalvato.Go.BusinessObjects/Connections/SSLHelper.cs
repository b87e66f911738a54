using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace Dalvato.Go.BusinessObjects.Connections
{
    /// <summary>
    /// The TLS client stream of a connected socket, authenticated against a server name.
    /// </summary>
    public sealed class SSLHelper : IDisposable
    {
        private readonly string _serverName;
        private readonly bool _validateCertificate;
        private SslStream _stream;

        public SSLHelper(Socket socket, string serverName, bool validateCertificate)
        {
            _serverName = serverName;
            _validateCertificate = validateCertificate;
        }

        /// <summary>The TLS stream, once the handshake is done.</summary>
        public SslStream Stream => _stream;

        /// <summary>Runs the client side of the TLS handshake over the connected socket.</summary>
        public void DoHandshake(Socket socket)
        {
            _stream = new SslStream(new NetworkStream(socket, false), false, ValidateServerCertificate);
            _stream.AuthenticateAsClient(_serverName);
        }

        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return !_validateCertificate || errors == SslPolicyErrors.None;
        }

        public void Dispose()
        {
            _stream?.Dispose();
        }
    }
}
