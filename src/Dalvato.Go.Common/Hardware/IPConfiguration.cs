using System;
using System.Net;

namespace Dalvato.Go.Common.Hardware
{
    /// <summary>
    /// The machine's IPv4 configuration as the settings store it:
    /// "dhcp|address|mask|gateway|automatic DNS|primary DNS|secondary DNS".
    /// </summary>
    public sealed class IPConfiguration
    {
        private const char Separator = '|';

        public bool UseDhcp { get; set; }
        public IPAddress Address { get; set; }
        public IPAddress SubnetMask { get; set; }
        public IPAddress Gateway { get; set; }
        public bool UseAutomaticDns { get; set; }
        public IPAddress PrimaryDns { get; set; }
        public IPAddress SecondaryDns { get; set; }

        public static IPConfiguration Deserialize(string text)
        {
            string[] fields = text.Split(Separator);
            if (fields.Length != 7)
                throw new FormatException($"'{text}' is not an IP configuration.");
            return new IPConfiguration
            {
                UseDhcp = bool.Parse(fields[0]),
                Address = IPAddress.Parse(fields[1]),
                SubnetMask = IPAddress.Parse(fields[2]),
                Gateway = IPAddress.Parse(fields[3]),
                UseAutomaticDns = bool.Parse(fields[4]),
                PrimaryDns = IPAddress.Parse(fields[5]),
                SecondaryDns = IPAddress.Parse(fields[6])
            };
        }

        public static string Serialize(IPConfiguration configuration)
        {
            return string.Join(Separator.ToString(), configuration.UseDhcp, configuration.Address, configuration.SubnetMask,
                configuration.Gateway, configuration.UseAutomaticDns, configuration.PrimaryDns, configuration.SecondaryDns);
        }
    }
}
