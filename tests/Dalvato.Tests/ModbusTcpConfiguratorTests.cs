using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.Supervisor.Modbus;
using Dalvato.Tools.ModbusTcpConfigurator.Controls;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>
    /// The Modbus TCP configurator (040) in console mode, run as its own process, and its network tree.
    /// </summary>
    public class ModbusTcpConfiguratorTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "mbcfg-" + Guid.NewGuid().ToString("N"));

        public ModbusTcpConfiguratorTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dalvato.Tools.ModbusTcpConfigurator.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = _folder,
            };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }

        [Fact]
        public void ConsoleModeWritesTheMapTheSlaveLoads()
        {
            var network = Path.Combine(_folder, "network.xml");
            File.WriteAllText(network, @"<siteDescriptor><interface id=""1"" name=""Line 1"">
  <device address=""00:01"" name=""Cold room"" isOnline=""true"">
    <resource id=""INP40000"" name=""Temperature"" type=""analog"" isOnline=""true"" />
    <resource id=""ALM40001"" name=""High temperature"" type=""alarm"" isOnline=""true"" />
  </device>
  <device address=""00:02"" name=""Freezer"" isOnline=""true"">
    <resource id=""INP40000"" name=""Temperature"" type=""analog"" isOnline=""true"" />
  </device>
</interface></siteDescriptor>");
            var mapFile = Path.Combine(_folder, "ModbusTcpMap.xml");

            Assert.Contains("Modbus TCP map exported.", Run(network, mapFile));

            Assert.Equal(4, File.ReadAllLines(Path.Combine(_folder, "ModbusTcpMap.csv")).Length);
            // The service's Modbus slave loads it.
            ModbusMap map = ModbusCartographer.LoadFromFile(mapFile);
            Assert.True(map.IsOk);
            Assert.Equal(new[] { "1:1:1.00:01.INP40000", "1:2:1.00:01.ALM40001", "2:1:1.00:02.INP40000" },
                map.Select(r => $"{r.SlaveAddress}:{r.RegisterAddress}:{r.Coordinates.Single()}").ToArray());
        }

        [Fact]
        public void MissingInputFileIsRefused()
        {
            var mapFile = Path.Combine(_folder, "ModbusTcpMap.xml");
            Assert.Contains("Invalid input file.", Run(Path.Combine(_folder, "absent.xml"), mapFile));
            Assert.False(File.Exists(mapFile));
        }

        private string WriteNetwork(string name, string deviceName)
        {
            var network = Path.Combine(_folder, name);
            File.WriteAllText(network, @"<siteDescriptor><interface id=""1"" name=""Line 1"">
  <device address=""00:01"" name=""" + deviceName + @""" isOnline=""true"">
    <resource id=""INP40000"" name=""Temperature"" type=""analog"" isOnline=""true"" />
    <resource id=""INP40001"" name=""Humidity"" type=""analog"" isOnline=""true"" />
  </device>
</interface></siteDescriptor>");
            return network;
        }

        [Fact]
        public void LoadingAnotherNetworkDropsTheItemsCheckedInTheFormerOne()
        {
            var tree = new NetworkDescriptorControl();
            tree.LoadNetworkDescription(WriteNetwork("first.xml", "Cold room"));
            tree.CheckTelevisItems(new List<string> { "1.00:01.INP40000" });
            Assert.Single(tree.CheckedTelevisItems);

            tree.LoadNetworkDescription(WriteNetwork("second.xml", "Freezer"));

            Assert.Empty(tree.CheckedTelevisItems);
        }

        [Fact]
        public void CheckingItemsWhileASearchHidesOthersReplacesTheFormerChecks()
        {
            var tree = new NetworkDescriptorControl();
            tree.LoadNetworkDescription(WriteNetwork("network.xml", "Cold room"));
            // The user searches, so Humidity is hidden, then picks one registry and another.
            typeof(NetworkDescriptorControl).GetMethod("DoSearch", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { "Temperature" });
            tree.CheckTelevisItems(new List<string> { "1.00:01.INP40001" });
            tree.CheckTelevisItems(new List<string> { "1.00:01.INP40000" });

            Assert.Equal(new[] { "1.00:01.INP40000" }, tree.CheckedTelevisItems.Select(t => t.Id).ToArray());
        }

        [Fact]
        public void SavingKeepsTheDevicesCustomNames()
        {
            var network = new Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.TelevisGoModbusTcpNetwork();
            network.ModbusDevices.Add(new Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.ModbusDevice { Address = 3, Name = "Modbus Device 3" });
            var control = new ModbusInterfaceControl();
            control.LoadData(network, new List<Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.DeviceLogicalName> { new Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.DeviceLogicalName { Address = 3, Name = "Boiler" } });

            control.GetData(out var names);

            Assert.Equal(new[] { "3:Boiler" }, names.Select(n => n.Address + ":" + n.Name).ToArray());
        }
    }
}
