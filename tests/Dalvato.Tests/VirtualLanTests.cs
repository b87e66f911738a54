using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Remotization;
using Dalvato.Go.Services.Common;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>
    /// The virtual-LAN protocol (019) on the services server as ServicesInitializationProxy
    /// starts it, on 127.0.0.1: remote commands framed by their own ToServicePacket run on the
    /// data acquisition module, and the reply comes back through DamRemoteHelpers.Decoder.
    /// </summary>
    public class VirtualLanTests
    {
        [Fact]
        public void RemoteCommandRunsOnTheModuleAndItsResultComesBack()
        {
            IDataAcquisitionModule module = TestDam.Get().module;
            module.CreateInterface(7, "Boiler room", new InterfaceSettings(new ModbusTcpIpInterface(new IPEndPoint(IPAddress.Loopback, 1502)), NetworkProtocol.Modbus, new ListOfPortSettings()), new FieldbusPolicy(300, 0, 0, 1));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            try
            {
                using (var server = new Server(port, 120) { AcceptOnlyFromLocalAddress = true })
                using (var client = new TcpClient())
                {
                    server.Start();
                    for (int i = 0; i < 100 && !client.Connected; i++)
                    {
                        try { client.Connect(IPAddress.Loopback, port); } catch (SocketException) { System.Threading.Thread.Sleep(100); }
                    }
                    client.ReceiveTimeout = 10000;

                    byte[] packet = new RCGetInterfaceInfo().ToServicePacket();
                    client.GetStream().Write(packet, 0, packet.Length);
                    var received = new ChainOfArrays<byte>();
                    byte[] reply = null;
                    while (reply == null)
                    {
                        byte[] buffer = new byte[4096];
                        int count = client.GetStream().Read(buffer, 0, buffer.Length);
                        Assert.True(count > 0, "connection closed");
                        received.Add(buffer.Take(count).ToArray());
                        reply = DamRemoteHelpers.Decoder(received);
                    }

                    var interfaces = (Dictionary<uint, NetworkInterfaceConfigurationArguments>)BinarizationHelpers.BinaryDeserialize(reply);
                    Assert.Equal("Boiler room", interfaces[7].Description);
                    Assert.Equal(NetworkProtocol.Modbus, interfaces[7].NetworkProtocol);
                }
            }
            finally
            {
                module.DestroyInterface(7);
            }
        }
    }
}
