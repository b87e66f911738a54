using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Operations;
using Dalvato.Go.DataAcquisition.Engine.Proxies;
using Xunit;
using ModbusStandIn = ModbusDevice.ModbusDevice;

namespace Dalvato.Tests
{
    public class DataAcquisitionTests : IDisposable
    {
        private const uint Mask = 1234;
        private const uint Poly = 56;

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "dalvato-daq-" + Guid.NewGuid().ToString("N"));

        public DataAcquisitionTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        // A driver as 023 builds it: two numeric resources on holding registers 100 and 101, a
        // writable numeric parameter on register 200, for model 1234/56 over Modbus.
        internal static Driver BuildDriver()
        {
            var driver = new Driver
            {
                Anagraphics = new Anagraphics
                {
                    MaskNumber = Mask,
                    Models = new IdentityCode[] { new ASCIIIdentityCode(Poly, IdentityCodeClass.AsModelCode | IdentityCodeClass.AsPolyCode) },
                    NetworkProtocol = NetworkProtocol.Modbus,
                    OriginalFilename = "1234.bin",
                },
                AutoAcquisitionBody = new AutoAcquisitionBody(),
                ParametersBody = new ParametersBody(),
                RVDBody = new RVDBody(),
                AuxiliaryBody = new AuxiliaryBody(),
                RVDImagesBody = new RVDImagesBody(),
            };
            driver.AutoAcquisitionBody.Resources.Add(1, new NumericResourceSpecification { Id = 1, Label = "T1", ResourceId = new ResourceIdProxy(new ResourceId("TMP00001")), ResourceType = ResourceType.AnalogInput, ValueAccessCoordinates = Register(100) });
            driver.AutoAcquisitionBody.Resources.Add(2, new NumericResourceSpecification { Id = 2, Label = "H1", ResourceId = new ResourceIdProxy(new ResourceId("HUM00001")), ResourceType = ResourceType.AnalogInput, ValueAccessCoordinates = Register(101) });
            driver.ParametersBody.Parameters.Add(1, new NumericParameterSpecification { Id = 1, Label = "SET", ResourceId = new ResourceIdProxy(new ResourceId("PAR00001")), ValueAccessCoordinates = Register(200), Properties = ParameterProperties.IsReadable | ParameterProperties.IsWritable });
            return driver;
        }

        private static AccessCoordinates Register(ushort address)
        {
            return new AccessCoordinates { MemoryAddress = new ModbusRegisterAddress_H06H03(address, 1), BitCount = 16, IsSigned = true };
        }

        private static List<string> Addresses(Action<MemoryAddressCollection> fill)
        {
            var addresses = new MemoryAddressCollection();
            fill(addresses);
            return addresses.SelectMany(pair => pair.SecondItem).Select(address => address.ToString()).ToList();
        }

        [Fact]
        public void DriverSavedAndLoadedBackGivesTheSameResourcesParametersAndDetectionAddresses()
        {
            Driver built = BuildDriver();
            string file = Path.Combine(_folder, "1234.bin");
            built.SaveBinary(file);

            (Driver loaded, bool success) = Driver.TryCreateFromFile(new FileInfo(file));
            Assert.True(success);
            Assert.True(loaded.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody | DriverParts.ParametersBody));

            Assert.Equal(new ModelID(Mask, Poly), loaded.Anagraphics.GetSupportedModelIDs().Single());
            Assert.Equal(built.AutoAcquisitionBody.Resources.Values.Select(r => r.ResourceId.ResourceId.ToString() + "@" + r.ValueAccessCoordinates.MemoryAddress), loaded.AutoAcquisitionBody.Resources.Values.Select(r => r.ResourceId.ResourceId.ToString() + "@" + r.ValueAccessCoordinates.MemoryAddress));
            Assert.Equal(built.ParametersBody.Parameters.Values.Select(p => p.Label + "@" + p.ValueAccessCoordinates.MemoryAddress), loaded.GetParameters().Values.Select(p => p.Label + "@" + p.ValueAccessCoordinates.MemoryAddress));
            Assert.Equal(Addresses(built.GetResourceDetectionAddresses), Addresses(loaded.GetResourceDetectionAddresses));
            Assert.Equal(2, Addresses(loaded.GetResourceDetectionAddresses).Count);
        }

        [Fact]
        public void TruncatedDriverFileIsRefused()
        {
            string file = Path.Combine(_folder, "1234.bin");
            BuildDriver().SaveBinary(file);
            byte[] content = File.ReadAllBytes(file);
            File.WriteAllBytes(file, content.Take(content.Length / 10).ToArray());

            (Driver driver, bool success) = Driver.TryCreateFromFile(new FileInfo(file));

            Assert.False(success);
            Assert.Null(driver);
        }

        // Holding registers 100..109 and 105..304 merge into one read of 125 registers (a 256-byte
        // buffer) and a rest that starts after it with the registers still left, 225..304.
        [Fact]
        public void MergedHoldingRegistersLeaveTheRestWithItsOwnCount()
        {
            var first = new ModbusRegisterAddress_H06H03(100, 10);
            MemoryAddress rest = first.Merge(new ModbusRegisterAddress_H06H03(105, 200), OperationType.Reading, 256, 256);

            Assert.Equal("ModbusRegisterAddress_H06H03100:125", first.ToString());
            Assert.Equal("ModbusRegisterAddress_H06H03225:80", rest.ToString());
        }

        // A value built from a 4-bit field 0xF and a 3-bit field 0b111 is 0x7F: the last byte of
        // the second field keeps only its 3 bits.
        [Fact]
        public void MergedBitFieldsKeepOnlyTheirOwnBits()
        {
            BitField merged = BitConversions.MergeBitFields(new List<BitField> { new BitField(new byte[] { 0x0F }, 0, 4), new BitField(new byte[] { 0xFF }, 0, 3) });

            Assert.Equal(new byte[] { 0x7F }, merged.Data);
            Assert.Equal(7, merged.Size);
        }

        // The module as DataAcquisitionInitializationProxy creates it, an interface on the Modbus
        // device stand-in as LeanRuntime creates it, a device registered through the new data
        // acquisition with the resources the supervisor demands: they stand on the blackboard with
        // the device's no-link alarm; a second device at the same address is refused, and so is
        // one whose model no driver matches. Frames tunnelled through the engine read and write the stand-in's registers, and get nothing
        // once it stops. (The acquisition loop itself stops at its first request: the request
        // descriptions come from the absent EmbeddedStringTable.)
        [Fact]
        public void ModuleRegistersADeviceAndTunnelsFramesToTheStandIn()
        {
            BuildDriver().SaveBinary(Path.Combine(TestDam.Drivers, "1234.bin"));

            using (var device = new ModbusStandIn())
            {
                device.HoldingRegisters[100] = 215;
                device.HoldingRegisters[101] = 60;
                device.HoldingRegisters[200] = 5;
                (IDataAcquisitionModule module, INewDataAcquisition newDam) = TestDam.Get();
                // The drivers folder changed (the module may have read it already), as the supervisor tells it.
                module.MarkDriverChange();
                module.PreLoadDrivers();
                IDaNetworkInterface networkInterface = module.CreateInterface(1, "TCP", new InterfaceSettings(new ModbusTcpIpInterface(new IPEndPoint(IPAddress.Loopback, device.Port)), NetworkProtocol.Modbus, new ListOfPortSettings()), new FieldbusPolicy(300, 0, 0, 1));
                networkInterface.Start();
                try
                {
                    Assert.Equal(NetworkInterfaceStatus.SystemOK, networkInterface.NetworkInterfaceStatus);

                    var coordinates = new DeviceCoordinates(1, new DeviceId(1));
                    Assert.True(newDam.RegisterDevice(coordinates, new ModelID(Mask, Poly), null, true).Success);
                    Assert.True(newDam.DemandDeviceDataAcquisition(coordinates, new Demand(new ResourceId("TMP00001"), new ResourceId("HUM00001"))).Success);

                    var onBlackboard = module.Blackboard.GetResourceValues().Keys.Select(c => c.ResourceId.TypeCode).OrderBy(c => c);
                    Assert.Equal(new[] { "ALM00300", "HUM00001", "TMP00001" }, onBlackboard);

                    INewDaRegisterDeviceResult again = newDam.RegisterDevice(coordinates, new ModelID(Mask, Poly), null, true);
                    Assert.False(again.Success);
                    Assert.Contains(NewDaAPIResultDetails.RegistrationAddressAlreadyIn, again.Details);

                    // A model no driver matches, with no communication settings to fall back on.
                    INewDaRegisterDeviceResult unknown = newDam.RegisterDevice(new DeviceCoordinates(1, new DeviceId(2)), new ModelID(Mask, Poly + 1), null, true);
                    Assert.False(unknown.Success);
                    Assert.Contains(NewDaAPIResultDetails.DriverNotFoundForThisModel, unknown.Details);

                    // Frames tunnelled through the interface's engine and field bus, as the Modbus
                    // TCP slave's cartographer does: the two registers read, the set point written.
                    Assert.Equal(new byte[] { 1, 3, 4, 0, 215, 0, 60 }, Tunnel(networkInterface, 1, 3, 0, 100, 0, 2).Take(7));
                    Assert.NotNull(Tunnel(networkInterface, 1, 6, 0, 200, 0, 42));
                    Assert.Equal((ushort)42, device.HoldingRegisters[200]);

                    device.Dispose();
                    Assert.Null(Tunnel(networkInterface, 1, 3, 0, 100, 0, 2));
                }
                finally
                {
                    module.DestroyAllInterfaces();
                }
            }
        }

        // A slot over drivers refuses a text and a null without calling back.
        [Fact]
        public void CallbackSlotRefusesAValueOfAnotherTypeWithoutCallingBack()
        {
            var calls = new List<Driver>();
            Type slotType = typeof(Driver).Assembly.GetType("Conversion.CallbackSlot`1").MakeGenericType(typeof(Driver));
            object slot = Activator.CreateInstance(slotType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { DriverParts.Anagraphics, 0, new Action<Driver>(calls.Add) }, null);
            MethodInfo accepts = slotType.GetMethod("Accepts");

            Assert.False((bool)accepts.Invoke(slot, new object[] { "1234.bin" }));
            Assert.False((bool)accepts.Invoke(slot, new object[] { null }));
            Assert.Empty(calls);
        }

        private static byte[] Tunnel(IDaNetworkInterface networkInterface, params byte[] frame)
        {
            byte[] withCrc = new byte[frame.Length + 2];
            Array.Copy(frame, withCrc, frame.Length);
            ModbusHelper.AddCRC(withCrc, frame.Length);
            var used = new ManualResetEvent(false);
            byte[] response = null;
            var tunnel = new TunnelModbusTcpHandler(networkInterface, withCrc);
            tunnel.TunnelUsed += (sender, e) =>
            {
                response = e.IsAlive ? e.TunnelResponseBytes : null;
                used.Set();
            };
            tunnel.UseTunnel();
            Assert.True(used.WaitOne(TimeSpan.FromSeconds(10)));
            return response;
        }

        private class Demand : INewDaDemandDeviceAutoAcquisition
        {
            public Demand(params ResourceId[] resources)
            {
                Resources = resources;
            }

            public IReadOnlyCollection<ResourceId> Resources { get; }

            public IReadOnlyCollection<ResourceId> Commands { get; } = new ResourceId[0];
        }
    }
}
