/*
 * A NetworkStream that reports the state of its underlying socket: how many bytes are waiting,
 * whether any bytes are waiting, and a poll-based check that the connection is still alive.
 * CompactStream calls PollSocket before it tests for available data.
 */
using System.Net.Sockets;

namespace System.Web
{
    public class CompactNetworkStream : NetworkStream
    {

        public CompactNetworkStream(Socket socket) : base(socket)
        {
        }

        public int AmountOfDataAvailable
        {
            get
            {
                return Socket.Available;
            }
        }


        public bool IsDataAvailable
        {
            get { return Socket.Available == 0 ? false : true;  }
        }

        public bool IsSocketConnected
        {
            get
            {
                return PollSocket();
            }
        }

        /// <summary>
        /// Poll waits up to 1,000,000 µs (one second) for readability. The result is false only
        /// when the socket is readable and has 0 bytes available, which for a socket means the peer
        /// has closed; a timeout or pending data both give true.
        /// </summary>
        public bool PollSocket()
        {
            bool part1 = Socket.Poll(1000000, SelectMode.SelectRead);
            bool part2 =  Socket.Available == 0;
            return (!part1 || !part2) ? true : false;       
        }

        private bool CanCommunicate
        {
            get
            {
                return ((Readable == true) && (Writeable == true)) ? true : false;
            }
        }

        private bool IsConnected
        {
            get
            {
                return Socket.Connected;
            }
        }

        private bool WaitDataAvailable
        {
            get
            {
                return ((Readable == true) && (Socket.Connected == true)) ? true : false;
            }
        }
    }
}
