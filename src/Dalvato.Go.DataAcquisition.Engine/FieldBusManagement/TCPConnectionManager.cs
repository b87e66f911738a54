namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using Dalvato.Go.BusinessObjects.Connections;

    /// <summary>
    /// Keeps the one TCP connection of a bus: the socket is connected on first use and again
    /// after it was lost.
    /// </summary>
    public class TCPConnectionManager
    {
        private const int CONNECT_TIMEOUT_MS = 2000;

        private readonly object _sync = new object();
        private Socket _socket;
        private IPEndPoint _endPoint;

        /// <summary>
        /// The connected socket to the given end point, connecting it when needed; null when the
        /// end point does not answer.
        /// </summary>
        public Socket GetConnectedSocketOrCreateOneIfNeeded(IPEndPoint endPoint)
        {
            lock (_sync)
            {
                if (endPoint != null && !endPoint.Equals(_endPoint))
                {
                    CloseSocket();
                    _endPoint = endPoint;
                }

                return GetConnectedSocketOrCreateOneIfNeeded();
            }
        }

        /// <summary>
        /// The connected socket to the last end point, connecting it when needed.
        /// </summary>
        public Socket GetConnectedSocketOrCreateOneIfNeeded()
        {
            lock (_sync)
            {
                if (_socket != null && _socket.Connected)
                {
                    return _socket;
                }

                EstablishNewSocket();
                return _socket;
            }
        }

        /// <summary>
        /// Drops the current socket and connects a new one to the last end point.
        /// </summary>
        public void EstablishNewSocket()
        {
            lock (_sync)
            {
                CloseSocket();
                if (_endPoint == null)
                {
                    return;
                }

                var socket = new Socket(_endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                socket.ReceiveTimeout = CONNECT_TIMEOUT_MS;
                socket.SendTimeout = CONNECT_TIMEOUT_MS;
                if (Socketeer.ManagedAsyncConnect(socket, _endPoint) && socket.Connected)
                {
                    _socket = socket;
                }
                else
                {
                    socket.Close();
                }
            }
        }

        public void Destroy()
        {
            lock (_sync)
            {
                CloseSocket();
                _endPoint = null;
            }
        }

        private void CloseSocket()
        {
            if (_socket == null)
            {
                return;
            }

            try
            {
                _socket.Close();
            }
            catch (Exception)
            {
            }

            _socket = null;
        }
    }
}
