using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    public class ModbusTCPBus : FieldBus
    {
        private IPEndPoint _ipEndPoint; 
        private TCPConnectionManager _connectionManager; // Wraps connection management for Islands inside the Bus

        public ModbusTCPBus()
        {
           _connectionManager = new TCPConnectionManager();
        }

        /// <summary>
        /// Performs some connection "tests" on the given address and establishes the connection as reference for any subsequent communications. May fail
        /// </summary>
        /// <param name="ipEndPoint">The remote address to contact</param>
        /// <returns>True if the setup was considered to be successful. Failing a setup means failing any subsequent communications until a proper setup happens, no matter how many times you call the Send methods</returns>
        public bool SetupConnection(IPEndPoint ipEndPoint)
        {
            try
            {
                var socket=_connectionManager.GetConnectedSocketOrCreateOneIfNeeded(ipEndPoint);
                IpEndPoint = ipEndPoint;
                return socket != null;
            }
            catch (Exception )
            {
                return false;
            }
        }

        private static object S_LOCK = new object();
        private const int MS_SEGMENT_SLICE = 50;
        private const int MS_TICK = 5;
        private const int MS_RECEIVING_TIMEOUT = 1000;
        private byte[] TemporaryStreamStorage = new byte[2048];
        /// <summary>
        /// Drains whatever the socket already holds, one Available-sized read at a time, until
        /// nothing is left.
        /// </summary>
        private void ClearSocketReceivedBuffer()
        {
            Socket socket = _connectionManager.GetConnectedSocketOrCreateOneIfNeeded();
            while (socket.Available > 0)
            {
                byte[] buffer = new byte[socket.Available];
                try
                {

                    var dimension = socket.Receive(buffer);
                    
                    //Write Log
                    EngineLog.AddMessage(EngineLogClass.Communication,
                        new string[] { Strings.BytesReceivedAndDiscarded });

                }
                catch (Exception e)
                {

                    EngineLog.AddMessage(
                        EngineLogClass.Error,
                        new string[]{ Strings.SocketReceiveException, e.Message });
                }
            }
        }

        public override void Send(FieldBusAccess streamToBeSent)
        {
            try
            {
                Socket socket = _connectionManager.GetConnectedSocketOrCreateOneIfNeeded(IpEndPoint);

                if (socket == null)
                {
                    streamToBeSent.TimeOut.Start();
                    streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasUnsuccessful;
                    return;
                }

                byte[] tempStream = streamToBeSent.SentBytes;

                // The first two frame bytes are read but not used further; the frame must hold at
                // least 2 bytes or the length below goes negative.
                var addr1 = tempStream[0];
                var addr2 = tempStream[1];

                // The serial frame ends in a two-byte CRC16 that Modbus TCP does not carry, so the
                // packet is the 6-byte header plus the frame minus 2; a 6-byte serial request
                // gives a 10-byte packet.
                byte[] sentPackage = new byte[6 + tempStream.Length - 2];
                //Write transaction id  identifier
                sentPackage[0] = 0;
                sentPackage[1] = 0;
                //Write protocol id identifier
                sentPackage[2] = 0;
                sentPackage[3] = 0;
                //Write length
                sentPackage[4] = 0;
                //Function + data lenght
                sentPackage[5] = Convert.ToByte(tempStream.Length - 2);
                //Copy the data in sent package but we don't need the CRC16
                Array.Copy(tempStream, 0, sentPackage, 6, tempStream.Length - 2);

                streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.SentWasSuccessfull;

                var partialStream = SendRecv(socket, sentPackage, streamToBeSent.TimeOut);
                if (partialStream != null && partialStream.Length > 0)
                {
                    streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasSuccessful;

                    // The reply is assumed to start with the same 6-byte header; stripping it and
                    // adding 2 bytes back gives a serial-shaped frame, so a 12-byte reply becomes
                    // 8 bytes with the CRC filled in.
                    int dataLength = partialStream.Length - (6);
                    byte[] dataBuffer = new byte[dataLength + 2 /*CRC16 it'll be written after*/];
                    Array.Copy(partialStream, (6), dataBuffer, 0, dataLength);

                    //Add CRC16
                    bool succ = ModbusHelper.AddCRC(dataBuffer, dataLength);
                    streamToBeSent.ReceivedBytes = dataBuffer;
                }
                else
                {
                    // A silent or empty reply is reported as sent but not received, with
                    // ReceivedBytes cleared so callers see no stale data.
                    streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.SentWasSuccessfull;
                    streamToBeSent.ReceivedBytes = null;
                }

            }
            catch (Exception e)
            {
                // The timeout is started here so the caller's wait covers the failed attempt as
                // well.
                streamToBeSent.TimeOut.Start();
                streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasUnsuccessful;

                string log = e.Message;
                return;
            }


        }

        /// <summary>
        /// Polls the socket until the timeout elapses, merging every chunk that arrives; returns an
        /// empty array when the socket is not connected.
        /// </summary>
        private byte[] SendRecv(Socket socket, byte[] frameToBeSent, TimeOut usingTimeOut)
        {
            //If we have no valid TimeOut, just create a default one
            if (usingTimeOut == null)
            {
                usingTimeOut = new TimeOut(MS_RECEIVING_TIMEOUT);
            }

            //Firstly we check if socket is valid
            if (socket == null || !socket.Connected)
            {
                // A fresh socket is prepared for the next call, but nothing is sent on this one.
                ConnectionManager.EstablishNewSocket();

                //If we don't have valid connection we return an empty array, without sending anything
                //Diciamo che viene restituito qualcosa di vuoto
                return new byte[0];
            }

            //First we clear the socket buffer discarding unwanted bytes last stream
            ClearSocketReceivedBuffer();
            //Then if the socket is valid we do asynchronus without timeout
            var asyncResult = Socketeer.ManagedAsyncSend(socket, frameToBeSent);
            // The timeout starts after the send is issued, so it bounds only the wait for the
            // reply.
            usingTimeOut.Start();
            ChainOfArrays<byte> chainOfBytesExpectedToBeReceived = new ChainOfArrays<byte>();
            bool atLeastOneByteReceivedCompletely = false,
                receivedCompletely = false;
            do
            {
                receivedCompletely = false;

                try
                {
                    //Data could be available now, if not totally a partial read is performed
                    int available = socket.Available;
                    if (available > 0)
                    {
                        byte[] receivedData = new byte[available];
                        
                        //Receive is blocking, we're just sure no Exception is thrown because of a lack of data

                        int numberOfBytesReceived = socket.Receive(receivedData);

                        // Receive may return fewer bytes than Available reported; the buffer is
                        // trimmed so no trailing zeros reach the merged result.
                        if (numberOfBytesReceived < available)
                        {
                            //Resize byte array
                            byte[] tempData = new byte[numberOfBytesReceived];
                            Array.Copy(receivedData, tempData, numberOfBytesReceived);
                            receivedData = tempData;
                        }

                        chainOfBytesExpectedToBeReceived.Add(receivedData);

                        atLeastOneByteReceivedCompletely = true;
                        receivedCompletely = true;
                    }
                }
                catch (Exception )
                {
                    Socket tempSocket = _connectionManager.GetConnectedSocketOrCreateOneIfNeeded();
                    break;
                }

                //if we have already received at least one frame completely and we haven't 
                if (atLeastOneByteReceivedCompletely == true && receivedCompletely == false)
                {
                    break;
                }

                // Before any byte arrives the loop polls every 50 ms; after that, every 5 ms, so
                // the gap that ends a reply is short.
                if (!atLeastOneByteReceivedCompletely)
                {
                    Thread.Sleep(MS_SEGMENT_SLICE);
                }
                else
                {
                    Thread.Sleep(MS_TICK);
                }
            } while (!usingTimeOut.IsElapsed() == true);

            return chainOfBytesExpectedToBeReceived.MergeAll();
        }


        public override void AsynchronousReceive(System.Collections.Generic.List<FieldBusAccess> listOfAwaitingStreams)
        {
        }

        public override bool PatchedSetup()
        {
            return true;
        }

        public override void Destroy()
        {
            _connectionManager.Destroy();
        }

        private void OnModbusSentCompleted(IAsyncResult sender)
        {
            if (!sender.IsCompleted)
            {
                OnExceptionArisen(null);
            }
        }

        #region ASYNC_HANDLING
        private void ReceiveArrivedAtModbus(IAsyncResult sender)
        {
            if (!sender.IsCompleted)
            {
                OnExceptionArisen(null);
            }

            //Get Modbus header
            var transactionId = BitConverter.ToUInt16(TemporaryStreamStorage, 0);
            var functionCode = TemporaryStreamStorage[7];
        }

        private void OnExceptionArisen(Exception e)
        {
            //Empty
        }
        
        #endregion

        #region Overrides

        /// <summary>
        /// The worst case is one full reply timeout plus one polling interval.
        /// </summary>
        public override uint WorstCaseTimeExtimation(uint timeout, uint pollingTime)
        {
            return timeout + pollingTime;
        }

        internal override void ResetInternalState()
        {
            //Empty
        }

        internal override TimingPolicy SynchronizationPolicy
        {
            get
            {
                return TimingPolicy.InstrumentWins;
            }
        }
        internal override uint ProcessingOverhead
        {
            get
            {
                return 0;
            }
        }

        #endregion

        #region Properties

        private IPEndPoint IpEndPoint
        {
            get
            {
                return _ipEndPoint;
            }

            set
            {
                _ipEndPoint = value;
            }
        }

        private TCPConnectionManager ConnectionManager
        {
            get
            {
                return _connectionManager;
            }

            set
            {
                _connectionManager = value;
            }
        }

        #endregion

    }
}
