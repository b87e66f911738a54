/*
 * Runs socket exchanges for a typed socket router. Connect opens a socket through
 * ConnectionHelper, stores it in Socket and reads the server's first reply. Later calls to
 * SendAndReceive reuse that stored Socket, so Connect must come first. SendAndReceive writes a
 * request and then polls the socket until replies stop arriving or the timeout is reached. The
 * protected SslStreamS property and the two AutoResetEvents hold shared state for asynchronous SSL
 * writes and reads, whose callbacks signal completion.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Net.Security;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using Dalvato.Go.Common.DataTypes;


namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// Socket router manager class.
    /// </summary>
    public abstract class SocketRouterManager<T> : SpecializedRouterManager<SocketRouter<T>> where T : RouterData
    {
        /// <summary>
        /// Polling step while waiting for a response.
        /// </summary>
        private const int MILLISECONDS_PER_STEP = 20;

        /// <summary>
        /// Extra delay granted after each reception.
        /// </summary>
        private const int SETTLING_TIME = 1000;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SocketRouterManager(SocketRouter<T> router) : base(router)
        {
        }

        #region RouterManager

        /// <summary>
        /// SpecializedAbortSending.
        /// </summary>
        public override void SpecializedAbortSending()
        {
            // Aborting a send is done by closing the current socket, so any exchange still using
            // it fails and is traced by SendAndReceive.
            CloseSocket();
        }

        /// <summary>
        /// SpecializedEstablishConnection.
        /// </summary>
        protected override bool SpecializedEstablishConnection(IConnection connection)
        {
            // A corrupted connection is first disconnected without the flag used by release, so
            // that Connect starts from a fresh state.
            if (connection.IsCorrupted)
            {
                connection.Disconnect(false);
            }

            connection.Connect();

            // Success is judged by the connection's state after Connect, not by what Connect
            // returns.
            return connection.IsConnected;
        }

        /// <summary>
        /// SpecializedReleaseConnection.
        /// </summary>
        protected override bool SpecializedReleaseConnection(IConnection connection)
        {
            return connection.Disconnect(true);
        }

        #endregion

        #region Connexion, exchange and disconnexion
        /// <summary>
        /// SslStreamS
        /// </summary>
        protected SslStream SslStreamS
        {
            get;
            set;
        }


        /// <summary>
        /// This protected method connects a socket toward a remote server, then waits for a response and receives it.
        /// </summary>
        protected int? Connect(byte[] receivingBuffer, string serverName, int serverPort, int timeout, bool bound=true)
        {
            // The socket is created through the current connection; bound is passed through
            // unchanged.
            Socket socket = ConnectionHelper.CreateConnectedSocket(CurrentConnection, serverName, serverPort, bound);
            
            if (socket != null)
            {
                Tracer.Trace(TraceLevel.DEBUG, string.Format("Socket toward {0} ({1}) has been created.", serverName, serverPort));
                Socket = socket;

                // A null sending buffer skips the send part, so this only waits for and reads the
                // server's opening reply.
                return SendAndReceive(null, receivingBuffer, timeout);
            }
            else
            {
                Tracer.Trace(TraceLevel.DEBUG, string.Format("Socket toward {0} ({1}) couldn't be created.", serverName, serverPort));
                // Null here means no socket; SendAndReceive also returns null when nothing
                // arrived.
                return null;
            }
        }

        /// <summary>
        /// SendAndReceive
        /// </summary>
        protected int? SendAndReceive(byte[] sendingBuffer, byte[] receivingBuffer, int timeout)
        {
            #region Sending
            if (sendingBuffer != null)
            {
                string deCloakedString;

                // When the buffer can be de-cloaked, that text is traced instead of the raw ASCII
                // rendering of the bytes.
                if (RouterTracerCloaker.DeCloak(ref sendingBuffer, out deCloakedString))
                {
                    Router.Tracer.Enqueue(deCloakedString);
                }
                else
                {
                    Router.Tracer.Enqueue(StringHelper.FillStringFromASCII(sendingBuffer, sendingBuffer.Length));
                }

                try
                {
                    // Reading RemoteEndPoint inside the try means any exception it throws on a
                    // closed socket ends in the catch below.
                    _ = Socket.RemoteEndPoint;

                    StreamAsyncCallbackManager manager = new StreamAsyncCallbackManager(null, new Int32AsyncEnder(Socket.EndSend));

                    Socket.BeginSend(sendingBuffer, 0, sendingBuffer.Length, SocketFlags.None, manager.GetAsyncCallback, Socket);

                    // The method goes on to the receive part only after waiting on the manager
                    // that ends the asynchronous send.
                    manager.Wait();
                }
                catch (Exception e)
                {
                    Tracer.Trace(TraceLevel.ERROR, this, "SendAndReceive", e);

                    // A send failure returns 0, the same value as a finished exchange with no
                    // receiving buffer.
                    return 0;
                }
            }
            #endregion

            #region Receiving

            if (receivingBuffer != null)
            {
                int availableBytes = 0;
                int previousBytes = 0;
                TimeTicks startTicks = TimeTicks.Now;
                // Until the first byte arrives, only timeout bounds the loop; each new arrival
                // then moves this deadline.
                int bracketDelay = timeout;
                int delayFromStart = 0;

                do
                {
                    Thread.Sleep(MILLISECONDS_PER_STEP);

                    // Elapsed time since the start; the loop's check that it is not negative ends
                    // the polling if the value wraps.
                    delayFromStart = (int)(TimeTicks.Now - startTicks);

                    try
                    {
                        availableBytes = Socket.Available;
                    }
                    catch (Exception e)
                    {
                        Tracer.Trace(TraceLevel.ERROR, this, "SendAndReceive", e);

                        return 0;
                    }

                    if (previousBytes != availableBytes)
                    {
                        // For example, with timeout 5000, bytes at 300 ms set the deadline to
                        // 1300. More bytes at 800 ms push it to 1800, so polling stops near 1800
                        // ms unless more data keeps coming. Timeout still caps the loop in every
                        // case.
                        bracketDelay = delayFromStart + SETTLING_TIME;

                        string msg = string.Format("Received [{0} B] @ {1} ms delay", availableBytes - previousBytes, delayFromStart);

                        Router.Tracer.Enqueue(msg);

                        previousBytes = availableBytes;
                    }
                }
                while ((delayFromStart < timeout) && (delayFromStart < bracketDelay) && (delayFromStart >= 0));

                // Only the count from the last poll is checked; a single Receive then reads what
                // is queued, up to the buffer's length.
                if (availableBytes != 0)
                {
                    StreamAsyncCallbackManager manager = new StreamAsyncCallbackManager(null, new Int32AsyncEnder(Socket.EndSend));

                    try
                    {
                        availableBytes = Socket.Receive(receivingBuffer, 0, receivingBuffer.Length, SocketFlags.None);

                        string receivingEcho = StringHelper.FillStringFromASCII(receivingBuffer, availableBytes);

                        Router.Tracer.Enqueue(receivingEcho);

                        // The return value is the count actually received, which can differ from
                        // the last polled Available value.
                        return availableBytes;
                    }
                    catch (Exception e)
                    {
                        Tracer.Trace(TraceLevel.ERROR, this, "SendAndReceive", e);

                        return null;
                    }
                }
                else
                {
                    // Null means nothing arrived before the deadlines ended polling.
                    return null;
                }
            }
            else
            {
                // Without a receiving buffer the exchange is send-only and reports 0.
                return 0;
            }
            #endregion
        }
        #endregion

        #region Close socket
        /// <summary>
        /// Closes the socket.
        /// </summary>
        protected void CloseSocket()
        {
            try
            {
                // Closing is skipped while no socket has been set, and any error during Close is
                // traced instead of thrown.
                if (Socket != null)
                {
                    Socket.Close();
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, this, "CloseSocket", e);
            }
        }
        #endregion

        #region Protected properties
        /// <summary>
        /// Current socket.
        /// </summary>
        protected Socket Socket
        {
            get;
            set;
        }
        #endregion


        #region new for feacture of SSLStream

        /// <summary>
        /// Completes an asynchronous SSL write on SslStreamS and signals SendDone.
        /// </summary>
        void SendCallback(IAsyncResult ar)
        {
            try
            {
                byte[] buffer = (byte[])ar.AsyncState;

                SslStreamS.EndWrite(ar);

                SendDone.Set();
            }
            catch (Exception)
            {
                // SendDone is set on failure too, so a thread waiting on it is released either
                // way.
                SendDone.Set();
            }
        }

        void GetResponseCallback(IAsyncResult ar)
        {
            try
            {
                byte[] buffer = (byte[])ar.AsyncState;

                int size = SslStreamS.EndRead(ar);

                // Records the byte count read so the thread released by GetResponseDone can read
                // it.
                _sizeResponse = size;

                GetResponseDone.Set();
            }
            catch (Exception)
            {
                // On failure the event is still set, but _sizeResponse keeps its previous value.
                GetResponseDone.Set();
            }
        }

        private int _sizeResponse;

        /// <summary>
        /// AutoResetEvent releases one waiter per Set and then resets itself, so each completion
        /// signals one wait.
        /// </summary>
        private AutoResetEvent _SendDone = new AutoResetEvent(false);
        private AutoResetEvent _GetResponseDone = new AutoResetEvent(false);

        protected AutoResetEvent SendDone
        {
            get
            {
                return _SendDone;
            }
        }

        protected AutoResetEvent GetResponseDone
        {
            get
            {
                return _GetResponseDone;
            }
        }

        #endregion
    }
}
