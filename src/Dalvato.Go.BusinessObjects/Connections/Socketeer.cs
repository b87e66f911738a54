namespace Dalvato.Go.BusinessObjects.Connections
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    /// Socket calls bounded in time: an asynchronous connect or send waited for up to a timeout.
    /// </summary>
    public static class Socketeer
    {
        private const int DEFAULT_TIMEOUT_MS = 5000;

        /// <summary>
        /// Connects within the timeout; false when it fails or times out.
        /// </summary>
        public static bool ManagedAsyncConnect(Socket socket, EndPoint endPoint)
        {
            try
            {
                IAsyncResult result = socket.BeginConnect(endPoint, null, null);
                if (!result.AsyncWaitHandle.WaitOne(DEFAULT_TIMEOUT_MS))
                {
                    socket.Close();
                    return false;
                }

                socket.EndConnect(result);
                return socket.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the whole buffer within the timeout; false when it fails or times out.
        /// </summary>
        public static bool ManagedAsyncSend(Socket socket, byte[] buffer)
        {
            try
            {
                IAsyncResult result = socket.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, null, null);
                if (!result.AsyncWaitHandle.WaitOne(DEFAULT_TIMEOUT_MS))
                {
                    return false;
                }

                return socket.EndSend(result) == buffer.Length;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
