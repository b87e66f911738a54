using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    /// <summary>
    /// The field bus on a serial port: each access is sent with the serial handler of its
    /// protocol (which also sets the port up for the protocol's settings), and its reply is read
    /// until the handler finds a whole valid frame or the access times out.
    /// </summary>
    public class SerialBus : FieldBus
    {
        private const int MS_TICK = 5;

        private readonly string _portName;
        private readonly ListOfPortSettings _portSettings;
        private SerialPort _serialPort;

        public SerialBus(string portName, ListOfPortSettings portSettings)
        {
            _portName = portName;
            _portSettings = portSettings;
        }

        /// <summary>
        /// Opens the port; false when it can't be opened (it is tried again at the next access).
        /// </summary>
        public bool Open()
        {
            try
            {
                var serialPort = new SerialPort(_portName);
                serialPort.Open();
                _serialPort = serialPort;
                return true;
            }
            catch (Exception e)
            {
                EngineLog.AddMessage(EngineLogClass.Error, new string[] { _portName, e.Message });
                _serialPort = null;
                return false;
            }
        }

        public override void Send(FieldBusAccess streamToBeSent)
        {
            SerialHandler handler = streamToBeSent.Codec.RoutingClass == NetworkProtocol.Micronet
                ? (SerialHandler)MicronetSerialHandler.Instance
                : ModbusSerialHandler.Instance;

            if (_serialPort == null && !Open())
            {
                streamToBeSent.TimeOut.Start();
                streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasUnsuccessful;
                return;
            }

            try
            {
                SerialPortSettings settings = streamToBeSent.SerialSettings;
                if (settings == null && _portSettings != null)
                {
                    _portSettings.TryGetValue(streamToBeSent.Codec.RoutingClass, out settings);
                }

                handler.ConfigureSerial(_serialPort, settings);
                _serialPort.DiscardInBuffer();
                handler.FieldSender(_serialPort, streamToBeSent.SentBytes);
                streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.SentWasSuccessfull;
                streamToBeSent.TimeOut.Start();

                byte[] preload = handler.ReceivePreload ?? new byte[0];
                var received = new List<byte>(preload);
                while (!streamToBeSent.TimeOut.IsElapsed())
                {
                    int available = _serialPort.BytesToRead;
                    if (available <= 0)
                    {
                        Thread.Sleep(MS_TICK);
                        continue;
                    }

                    byte[] chunk = new byte[available];
                    int read = _serialPort.Read(chunk, 0, available);
                    received.AddRange(chunk.Take(read));

                    byte[] stream = received.ToArray();
                    int length = stream.Length;
                    if (handler.StreamValidator(stream, ref length))
                    {
                        streamToBeSent.ReceivedBytes = stream.Skip(preload.Length).Take(length - preload.Length).ToArray();
                        streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasSuccessful;
                        return;
                    }
                }

                streamToBeSent.ReceivedBytes = null;
            }
            catch (Exception e)
            {
                // The port is closed so the next access opens it again.
                EngineLog.AddMessage(EngineLogClass.Error, new string[] { _portName, e.Message });
                Destroy();
                streamToBeSent.TimeOut.Start();
                streamToBeSent.Status.CoreStatus = FieldBusAccess.NetworkStatus.ReceiveWasUnsuccessful;
            }
        }

        public override void AsynchronousReceive(List<FieldBusAccess> listOfAwaitingStreams)
        {
        }

        public override bool PatchedSetup()
        {
            return true;
        }

        public override void Destroy()
        {
            try
            {
                _serialPort?.Close();
            }
            catch (Exception)
            {
            }

            _serialPort = null;
        }

        /// <summary>
        /// The worst case is one full reply timeout plus one polling interval.
        /// </summary>
        public override uint WorstCaseTimeExtimation(uint timeout, uint pollingTime)
        {
            return timeout + pollingTime;
        }

        internal override void ResetInternalState()
        {
            _serialPort?.DiscardInBuffer();
        }

        internal override TimingPolicy SynchronizationPolicy => TimingPolicy.InstrumentWins;

        internal override uint ProcessingOverhead => 0;
    }
}
