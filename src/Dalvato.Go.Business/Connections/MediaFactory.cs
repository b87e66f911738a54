using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Routing.Common.ATModems;

namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// Finds the media of this machine: its running network adapters, and the AT modems that
    /// answer on the given serial ports.
    /// </summary>
    public class MediaFactory
    {
        readonly string[] _ports;

        public MediaFactory(string[] ports)
        {
            _ports = ports ?? new string[0];
        }

        /// <summary>
        /// The serial ports of this machine.
        /// </summary>
        public static string[] DefaultPorts => SerialPort.GetPortNames();

        public event EventHandler MediaDetected;

        public List<Medium> Detect()
        {
            var media = new List<Medium>();
            PollNetworkAdapters(media);
            PollAtModems(media);
            MediaDetected?.Invoke(this, EventArgs.Empty);
            return media;
        }

        public void PollNetworkAdapters(List<Medium> media)
        {
            media.AddRange(NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => new EthernetMedium(n.Name) { Compatibility = MediumCompatibility.NativeEthernet, IsDetected = true }));
        }

        /// <summary>
        /// A modem that reports a field strength is a GSM one, the others are taken as PSTN modems.
        /// Each modem gives one medium per mode it serves.
        /// </summary>
        public void PollAtModems(List<Medium> media)
        {
            foreach (var port in _ports)
            {
                var settings = new FullSerialPortSettings(115200, Parity.None, 8, StopBits.One);
                var modem = new ATModemHandler(port);
                if (modem.Start(settings))
                {
                    var modes = modem.ProbeFieldStrength() > 0
                        ? new[] { MediumCompatibility.DialUpGSM, MediumCompatibility.GPRS, MediumCompatibility.SMS, MediumCompatibility.PhoneGSM }
                        : new[] { MediumCompatibility.DialUpPSTN, MediumCompatibility.PhonePSTN };
                    // One medium per mode: connections are made for one compatibility each.
                    media.AddRange(modes.Select(mode => new ATModemMedium(port)
                    {
                        ComName = port, PortSettings = settings, RASName = port, IsDetected = true, Compatibility = mode
                    }));
                }
                modem.DiscardModem();
            }
        }
    }
}
