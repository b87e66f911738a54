using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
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
        private static Driver BuildDriver()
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

        // The module as DataAcquisitionInitializationProxy creates it, an interface on the Modbus
        // device stand-in as LeanRuntime creates it, a device registered through the new data
        // acquisition: its resources are read, its parameter written, and no-link reported once
        // the stand-in stops.
        [Fact(Skip = "DAQ3WIP")]
        public void ModuleReadsResourcesWritesAParameterAndReportsNoLink()
        {
            string drivers = Path.Combine(_folder, "NewDrivers");
            Directory.CreateDirectory(drivers);
            BuildDriver().SaveBinary(Path.Combine(drivers, "1234.bin"));

            var device = new ModbusStandIn();
            device.HoldingRegisters[100] = 215;
            device.HoldingRegisters[101] = 60;
            device.HoldingRegisters[200] = 5;

            (IDataAcquisitionModule module, INewDataAcquisition newDam) = TheOneAndOnlyDam.Initialize(new DriverKeeper(drivers, Path.Combine(_folder, "NewDriversOffline")));
            module.PreLoadDrivers();
            IDaNetworkInterface networkInterface = module.CreateInterface(1, "TCP", new InterfaceSettings(new ModbusTcpIpInterface(new IPEndPoint(IPAddress.Loopback, device.Port)), NetworkProtocol.Modbus, new ListOfPortSettings()), new FieldbusPolicy(300, 0, 0, 1));
            networkInterface.Start();
            try
            {
                var coordinates = new DeviceCoordinates(1, new DeviceId(1));
                Assert.True(newDam.RegisterDevice(coordinates, new ModelID(Mask, Poly), null, true).Success);
                newDam.DemandDeviceDataAcquisition(coordinates, new Demand(new ResourceId("TMP00001"), new ResourceId("HUM00001")));
                networkInterface.StartAutoAcquisition();

                IResourceDataValue temperature = null, humidity = null;
                Assert.True(Wait(() =>
                {
                    temperature = module.Blackboard.GetResourceValue(new ResourceCoordinates(coordinates, new ResourceId("TMP00001")));
                    humidity = module.Blackboard.GetResourceValue(new ResourceCoordinates(coordinates, new ResourceId("HUM00001")));
                    return temperature?.GetValue<decimal>() == 215m && humidity?.GetValue<decimal>() == 60m;
                }));

                IParameterOperationHandler parameters = newDam.GetParameterOperationHandler(coordinates, 0, 0, 7);
                IDictionary<uint, bool> written = null;
                parameters.WritingTerminated += (sender, e) => written = e.WritingOperationsStatus;
                IDataValue setPoint = parameters.GetParameters(null).Single().GetEmptyDataValue();
                setPoint.SetValue(42m);
                parameters.StartValuesWriting(new Dictionary<uint, IDataValue> { { 1, setPoint } });
                Assert.True(Wait(() => written != null));
                Assert.True(written[1]);
                Assert.Equal((ushort)42, device.HoldingRegisters[200]);

                device.Dispose();
                var noLink = new ResourceCoordinates(coordinates, ResourceId.NoLink);
                Assert.True(Wait(() => module.Blackboard.GetResourceValue(noLink)?.GetValue<bool>() == true));
            }
            finally
            {
                device.Dispose();
                module.DestroyAllInterfaces();
            }
        }

        private static bool Wait(Func<bool> condition)
        {
            DateTime limit = DateTime.UtcNow.AddSeconds(20);
            while (DateTime.UtcNow < limit)
            {
                if (condition())
                {
                    return true;
                }

                Thread.Sleep(100);
            }

            return false;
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
