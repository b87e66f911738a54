using System;
using System.Net;

namespace Dalvato.Go.BusinessObjects.Settings
{
    /// <summary>
    /// The address and the two UDP ports of a LAN adapter.
    /// </summary>
    [Serializable]
    public class UDPSettings
    {
        public static readonly byte[] DefaultIpAddress = { 127, 0, 0, 1 };
        public static readonly byte[] DefaultLocalhostAddress = { 127, 0, 0, 1 };

        public UDPSettings()
        {
            IpAddress = new IPAddress(DefaultIpAddress);
        }

        public IPAddress IpAddress { get; set; }

        public byte[] IpAddressBytes
        {
            get { return IpAddress.GetAddressBytes(); }
            set { IpAddress = new IPAddress(value); }
        }

        public ushort TelevisPort { get; set; }

        public ushort TransparentPort { get; set; }
    }
}
