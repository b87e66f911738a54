using System;
using System.Configuration;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dalvato.Go.Business.Helpers
{
    using Dalvato.Go.Common.DataTypes;

    /// <summary>
    /// The serial ports of this machine, read once at start. Where the system's port names are
    /// not COM names (Linux: /dev/ttyS0, ...), the list comes from the "SerialPorts" application
    /// setting instead, names separated by ';' (device paths, or a pty standing in for a port).
    /// Every group draws from this one list.
    /// </summary>
    public static class SerialPortSet
    {
        private const string SERIAL_PORTS_SETTING = "SerialPorts";
        private static readonly Regex ComName = new Regex(@"^COM\d+$", RegexOptions.IgnoreCase);
        private static readonly object Sync = new object();
        private static Set<string> _ports = new Set<string>();

        public static void Initialize()
        {
            string[] names;
            try
            {
                names = SerialPort.GetPortNames();
            }
            catch (Exception)
            {
                names = new string[0];
            }

            if (names.Length == 0 || !names.All(ComName.IsMatch))
            {
                string setting = ConfigurationManager.AppSettings[SERIAL_PORTS_SETTING] ?? string.Empty;
                names = setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(name => name.Trim()).ToArray();
            }

            var ports = new Set<string>();
            foreach (string name in names)
            {
                ports.Add(name);
            }

            lock (Sync)
            {
                _ports = ports;
            }
        }

        /// <summary>
        /// A copy of the port list for the given group.
        /// </summary>
        public static Set<string> Get(ComSet comSet)
        {
            lock (Sync)
            {
                var copy = new Set<string>();
                foreach (string port in _ports)
                {
                    copy.Add(port);
                }

                return copy;
            }
        }
    }
}
