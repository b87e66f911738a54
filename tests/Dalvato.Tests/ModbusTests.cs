using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.Trace;
using Dalvato.Utils.Modbus.Device;
using Dalvato.Utils.Modbus.TGO;
using Xunit;

namespace Dalvato.Tests
{
    public class ModbusTests : IDisposable
    {
        private static readonly ElementCoordinates Temperature = ResourceCoordinates.Parse("1.1:2.T1");
        private static readonly ElementCoordinates Humidity = ResourceCoordinates.Parse("1.1:2.H1");

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly TcpClient _master = new TcpClient();
        private ValueAccessFeedback _humidity = new ValueAccessFeedback(21.5m);

        // The map as ModbusCartographer builds it, its Fetcher standing for the supervisor's
        // values, and the slave started as SimpleInitialization.StartModbusTcpListener starts it.
        public ModbusTests()
        {
            var map = new ModbusMap();
            map.AddRange(new[]
            {
                new SlaveResource { SlaveAddress = 1, RegisterAddress = 100, RegisterContentFormat = SlaveRegisterFormat.SignedInt, Coordinates = new[] { Temperature } },
                new SlaveResource { SlaveAddress = 1, RegisterAddress = 101, RegisterContentFormat = SlaveRegisterFormat.IEEE754, Coordinates = new[] { Humidity } },
            });
            map.Fetcher = coordinates => coordinates.Distinct().ToDictionary(c => c, c => c == Temperature ? new ValueAccessFeedback(215m) : _humidity);
            ModbusTcpDataProvider.Instance.Initialize(map, Tracer.Instance);

            _listener.Start();
            ModbusTcpSlave slave = ModbusTcpSlave.CreateTcp(1, _listener, Tracer.Instance);
            slave.SlaveDatastoreProviderGeneralBehaviour = SlaveDatastoreProviderBehaviour.GeneralAllDevices;
            slave.EnabledFunctionCodes = ModbusFunctionCodeClasses.FunctionCodeClasses.Read;
            slave.Listen();

            int port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Assert.True(port > 500);
            _master.Connect(IPAddress.Loopback, port);
        }

        public void Dispose()
        {
            _master.Close();
            _listener.Stop();
        }

        // Sends one MBAP frame to unit 1 and returns the answer's PDU.
        private byte[] Request(params byte[] pdu)
        {
            byte[] frame = new byte[] { 0, 9, 0, 0, 0, (byte)(pdu.Length + 1), 1 }.Concat(pdu).ToArray();
            NetworkStream stream = _master.GetStream();
            stream.Write(frame, 0, frame.Length);
            var answer = new byte[260];
            int read = stream.Read(answer, 0, answer.Length);
            Assert.Equal(new byte[] { 0, 9, 0, 0, 0, (byte)(read - 6), 1 }, answer.Take(7));
            return answer.Skip(7).Take(read - 7).ToArray();
        }

        [Fact]
        public void ReadHoldingRegistersAnswersTheMappedValues()
        {
            // 215 as a signed int, then 21.5 as an IEEE 754 float (0x41AC0000).
            Assert.Equal(new byte[] { 3, 6, 0x00, 0xD7, 0x41, 0xAC, 0x00, 0x00 }, Request(3, 0, 100, 0, 3));
        }

        [Fact]
        public void WriteIsRefusedAsIllegalFunction()
        {
            Assert.Equal(new byte[] { 0x86, 1 }, Request(6, 0, 100, 0, 1));
        }

        [Fact]
        public void UnmappedAddressIsRefusedAsIllegalDataAddress()
        {
            Assert.Equal(new byte[] { 0x83, 2 }, Request(3, 0, 99, 0, 2));
        }

        [Fact]
        public void ValueNotAvailableIsRefusedAsDeviceFailure()
        {
            _humidity = new ValueAccessFeedback(ValueAccessOutcome.Offline);
            Assert.Equal(new byte[] { 0x83, 4 }, Request(3, 0, 100, 0, 3));
        }
    }
}
