using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using MapDevice = Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.ModbusDevice;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Main;
using Dalvato.Go.Supervisor.Modbus;
using Dalvato.Go.Trace;
using Dalvato.Utils.Modbus.Device;
using Dalvato.Utils.Modbus.TGO;
using Xunit;

namespace Dalvato.Tests
{
    public class ModbusTests : IDisposable
    {
        private static readonly ElementCoordinates Temperature = ResourceCoordinates.Parse("1.1:2.T1");

        private readonly string _mapFile = Path.Combine(Path.GetTempPath(), "ModbusTcpMap-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly TcpClient _master = new TcpClient();

        // SimpleInitialization.StartModbusTcpListener's steps, in its order, on a map file written as the
        // configurator writes it and on 127.0.0.1. No supervisor runs here, so the map's Fetcher (the
        // supervisor's current values) is stood in for after the cartographer loads the map.
        public ModbusTests()
        {
            var network = new TelevisGoModbusTcpNetwork();
            network.ModbusDevices.Add(new MapDevice { Address = 1, Resources =
            {
                new Resource { ModbusRegistry = 100, Format = SlaveRegisterFormat.SignedInt, Type = ResourceType.SingleResource, SubType = ResourceSubType.AnalogInput, TelevisResourceCoordinates = { "1.1:2.T1" } },
                new Resource { ModbusRegistry = 101, Format = SlaveRegisterFormat.IEEE754, Type = ResourceType.SingleResource, SubType = ResourceSubType.AnalogInput, TelevisResourceCoordinates = { "1.1:2.H1" } },
            } });
            File.WriteAllText(_mapFile, GenericSerializerXml.Serialize(network));

            ModbusMap map = ModbusCartographer.LoadFromFile(_mapFile);
            map.Fetcher = coordinates => coordinates.Distinct().ToDictionary(c => c, c => new ValueAccessFeedback(c == Temperature ? 215m : 21.5m));
            ModbusTcpDataProvider.Instance.Initialize(map, Tracer.Instance);

            _listener.Start();
            ModbusTcpSlave slave = ModbusTcpSlave.CreateTcp(1, _listener, Tracer.Instance);
            slave.SlaveDatastoreProviderGeneralBehaviour = SlaveDatastoreProviderBehaviour.GeneralAllDevices;
            slave.EnabledFunctionCodes = ModbusFunctionCodeClasses.FunctionCodeClasses.Read;
            slave.Listen();

            _master.Connect(IPAddress.Loopback, ((IPEndPoint)_listener.LocalEndpoint).Port);
        }

        public void Dispose()
        {
            _master.Close();
            _listener.Stop();
            File.Delete(_mapFile);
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

        /// <summary>The service's own StartModbusTcpListener, with the port setting at 500: it traces its refusal and stops.</summary>
        [Fact]
        public void PortOf500OrBelowIsRefused()
        {
            var lines = new List<string>();
            LineTracedEventHandler listener = lines.Add;
            int port = GenericSettings.ModbusSlaveServiceTcpPort.Value;
            GenericSettings.ModbusSlaveServiceTcpPort.Value = 500;
            Tracer.LineTraced += listener;
            try
            {
                typeof(MainService).Assembly.GetType("Dalvato.Go.Main.SimpleInitialization")
                    .GetMethod("StartModbusTcpListener", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            }
            finally
            {
                Tracer.LineTraced -= listener;
                GenericSettings.ModbusSlaveServiceTcpPort.Value = port;
            }
            Assert.Contains(lines, line => line.EndsWith("Modbus Slave Service Tcp Port is not correct: 500"));
        }
    }
}
