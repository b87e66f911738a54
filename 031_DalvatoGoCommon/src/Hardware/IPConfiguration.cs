using System;
using System.Globalization;
using System.Net;

namespace Dalvato.Go.Common.Hardware
{
    /// <summary>
    /// A network adapter's IP configuration, in the text form the settings keep:
    /// "dhcp|address|mask|gateway|automatic dns|primary dns|secondary dns".
    /// </summary>
    [Serializable]
    public sealed class IPConfiguration
    {
        public bool UseDhcp { get; set; }

        public IPAddress Address { get; set; }

        public IPAddress SubnetMask { get; set; }

        public IPAddress Gateway { get; set; }

        public bool AutomaticDns { get; set; }

        public IPAddress PrimaryDns { get; set; }

        public IPAddress SecondaryDns { get; set; }

        public static IPConfiguration Deserialize(string text)
        {
            var fields = text.Split('|');
            if (fields.Length != 7)
            {
                throw new FormatException("An IP configuration has seven '|' separated fields: " + text);
            }
            return new IPConfiguration
            {
                UseDhcp = bool.Parse(fields[0]),
                Address = IPAddress.Parse(fields[1]),
                SubnetMask = IPAddress.Parse(fields[2]),
                Gateway = IPAddress.Parse(fields[3]),
                AutomaticDns = bool.Parse(fields[4]),
                PrimaryDns = IPAddress.Parse(fields[5]),
                SecondaryDns = IPAddress.Parse(fields[6])
            };
        }

        public static string Serialize(IPConfiguration configuration)
        {
            return string.Join("|", configuration.UseDhcp.ToString(CultureInfo.InvariantCulture), configuration.Address, configuration.SubnetMask,
                configuration.Gateway, configuration.AutomaticDns.ToString(CultureInfo.InvariantCulture), configuration.PrimaryDns, configuration.SecondaryDns);
        }
    }
}
