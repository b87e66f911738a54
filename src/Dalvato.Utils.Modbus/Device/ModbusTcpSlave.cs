using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Dalvato.Go.Trace;
using Dalvato.Utils.Modbus.Utility;
using FunctionCodeClasses = Dalvato.Utils.Modbus.Device.ModbusFunctionCodeClasses.FunctionCodeClasses;

namespace Dalvato.Utils.Modbus.Device
{
    /// <summary>
    /// Modbus TCP slave: accepts masters on a started TcpListener and answers each MBAP framed
    /// request from the general datastore provider (<see cref="SlaveDatastoreProvider.General"/>).
    /// </summary>
    public class ModbusTcpSlave
    {
        private const int MbapHeaderLength = 7;
        private const int MaximumRegistersPerRead = 125;

        private readonly TcpListener _tcpListener;
        private readonly ITracer _tracer;

        private ModbusTcpSlave(byte unitId, TcpListener tcpListener, ITracer tracer)
        {
            UnitId = unitId;
            _tcpListener = tcpListener;
            _tracer = tracer;
        }

        public static ModbusTcpSlave CreateTcp(byte unitId, TcpListener tcpListener, ITracer tracer)
        {
            return new ModbusTcpSlave(unitId, tcpListener, tracer);
        }

        public byte UnitId { get; }

        public SlaveDatastoreProviderBehaviour SlaveDatastoreProviderGeneralBehaviour { get; set; }

        public FunctionCodeClasses EnabledFunctionCodes { get; set; } = FunctionCodeClasses.All;

        /// <summary>
        /// Accepts masters on a background thread and returns at once. The listener must be
        /// started; stopping it ends the accepting.
        /// </summary>
        public void Listen()
        {
            new Thread(AcceptMasters) { Name = "ModbusTCP slave", IsBackground = true }.Start();
        }

        private void AcceptMasters()
        {
            while (true)
            {
                TcpClient master;
                try
                {
                    master = _tcpListener.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    _tracer.Info("ModbusTCP slave stopped listening.");
                    return;
                }

                _tracer.DebugFormat("ModbusTCP master connected from {0}", master.Client.RemoteEndPoint);
                new Thread(() => ServeMaster(master)) { Name = "ModbusTCP master", IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Answers one request after another until the master closes the connection.
        /// </summary>
        private void ServeMaster(TcpClient master)
        {
            try
            {
                using (master)
                {
                    NetworkStream stream = master.GetStream();
                    var header = new byte[MbapHeaderLength];

                    while (ReadFully(stream, header))
                    {
                        // The length counts the unit id and the PDU.
                        int pduLength = ((header[4] << 8) | header[5]) - 1;
                        if (pduLength < 1)
                        {
                            break;
                        }

                        var pdu = new byte[pduLength];
                        if (!ReadFully(stream, pdu))
                        {
                            break;
                        }

                        byte[] response = ApplyRequest(header[6], pdu);

                        // The answer repeats the transaction id, protocol id and unit id.
                        var frame = new byte[MbapHeaderLength + response.Length];
                        Array.Copy(header, frame, MbapHeaderLength);
                        frame[4] = (byte)((response.Length + 1) >> 8);
                        frame[5] = (byte)(response.Length + 1);
                        Array.Copy(response, 0, frame, MbapHeaderLength, response.Length);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
            }
            catch (IOException ex)
            {
                _tracer.Error("ModbusTCP master connection lost.", ex);
            }
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int count = stream.Read(buffer, read, buffer.Length - read);
                if (count == 0)
                {
                    return false;
                }
                read += count;
            }
            return true;
        }

        /// <summary>
        /// The response PDU for a request PDU: the answer, or the function code with 0x80 set and
        /// the exception code.
        /// </summary>
        private byte[] ApplyRequest(byte unitId, byte[] pdu)
        {
            byte functionCode = pdu[0];
            try
            {
                FunctionCodeClasses functionCodeClass = ModbusFunctionCodeClasses.ClassOf(functionCode);
                if (functionCodeClass == FunctionCodeClasses.None || (EnabledFunctionCodes & functionCodeClass) == 0)
                {
                    throw new SlaveException(SlaveExceptionCode.IllegalFunction, string.Format("Function code {0} is not enabled.", functionCode));
                }

                if (SlaveDatastoreProviderGeneralBehaviour == SlaveDatastoreProviderBehaviour.GeneralOwnUnitOnly && unitId != UnitId)
                {
                    throw new SlaveException(SlaveExceptionCode.GatewayPathUnavailable, string.Format("Unit {0} is not served.", unitId));
                }

                ISlaveDatastoreProvider provider = SlaveDatastoreProvider.General;
                if (provider == null)
                {
                    throw new SlaveException(SlaveExceptionCode.SlaveDeviceFailure, "No datastore provider.");
                }

                ushort startAddress = GetUInt16(pdu, 1);
                switch (functionCode)
                {
                    case ModbusFunctionCodeClasses.WriteSingleRegister:
                        provider.WriteRegisters(unitId, startAddress, new[] { pdu[3], pdu[4] });
                        return pdu;

                    case ModbusFunctionCodeClasses.WriteMultipleRegisters:
                        var registers = new byte[pdu[5]];
                        Array.Copy(pdu, 6, registers, 0, registers.Length);
                        provider.WriteRegisters(unitId, startAddress, registers);
                        return new[] { functionCode, pdu[1], pdu[2], pdu[3], pdu[4] };

                    default:
                        ushort numberOfRegisters = GetUInt16(pdu, 3);
                        if (numberOfRegisters < 1 || numberOfRegisters > MaximumRegistersPerRead)
                        {
                            throw new SlaveException(SlaveExceptionCode.IllegalDataValue, string.Format("{0} registers cannot be read at once.", numberOfRegisters));
                        }

                        byte[] data = provider.ReadRegisters(unitId, startAddress, numberOfRegisters);
                        var response = new byte[2 + data.Length];
                        response[0] = functionCode;
                        response[1] = (byte)data.Length;
                        Array.Copy(data, 0, response, 2, data.Length);
                        return response;
                }
            }
            catch (SlaveException ex)
            {
                _tracer.DebugFormat("ModbusTCP request {0} to unit {1} refused: {2}", functionCode, unitId, ex.Message);
                return new[] { (byte)(functionCode | 0x80), (byte)ex.Code };
            }
            catch (Exception ex)
            {
                _tracer.Error(string.Format("ModbusTCP request {0} to unit {1} failed.", functionCode, unitId), ex);
                return new[] { (byte)(functionCode | 0x80), (byte)SlaveExceptionCode.SlaveDeviceFailure };
            }
        }

        private static ushort GetUInt16(byte[] bytes, int index)
        {
            return (ushort)((bytes[index] << 8) | bytes[index + 1]);
        }
    }
}
