using System;
using System.Runtime.InteropServices;

namespace Dalvato.Go.Common.Hardware
{
    // The iphlpapi.dll records HardwareAccess reads, in their native layout, with the fields it uses
    // and those that come before them.

    public enum IpAdapterType
    {
        Unknown,
        Ethernet,
        FDDI,
        Loopback,
        PPP,
        Slip,
        TokenRing
    }

    /// <summary>
    /// IF_OPER_STATUS; Undefined stands for an adapter that was not found.
    /// </summary>
    public enum IfOperStatus
    {
        Undefined = 0,
        IfOperStatusUp = 1,
        IfOperStatusDown = 2,
        IfOperStatusTesting = 3,
        IfOperStatusUnknown = 4,
        IfOperStatusDormant = 5,
        IfOperStatusNotPresent = 6,
        IfOperStatusLowerLayerDown = 7
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IP_ADDRESS_STRING
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Address;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IP_ADDR_STRING
    {
        public IntPtr Next;
        public IP_ADDRESS_STRING IpAddress;
        public IP_ADDRESS_STRING IpMask;
        public uint Context;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IP_ADAPTER_INFO
    {
        public IntPtr Next;
        public int ComboIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
        public byte[] AdapterName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 132)]
        public byte[] AdapterDescription;
        public uint AddressLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Address;
        public int Index;
        public int Type;
        public uint DhcpEnabled;
        public IntPtr CurrentIpAddress;
        public IP_ADDR_STRING IpAddressList;
        public IP_ADDR_STRING GatewayList;
        public IP_ADDR_STRING DhcpServer;
        public bool HaveWins;
        public IP_ADDR_STRING PrimaryWinsServer;
        public IP_ADDR_STRING SecondaryWinsServer;
        public long LeaseObtained;
        public long LeaseExpires;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SOCKET_ADDRESS
    {
        public IntPtr lpSockaddr;
        public int iSockaddrLength;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SOCKADDR
    {
        public ushort sa_family;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] sa_data;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IP_ADAPTER_DNS_SERVER_ADDRESS
    {
        public uint Length;
        public uint Reserved;
        public IntPtr Next;
        public SOCKET_ADDRESS Address;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IP_ADAPTER_ADDRESSES
    {
        public uint Length;
        public uint IfIndex;
        public IntPtr Next;
        public IntPtr AdapterName;
        public IntPtr FirstUnicastAddress;
        public IntPtr FirstAnycastAddress;
        public IntPtr FirstMulticastAddress;
        public IntPtr FirstDnsServerAddress;
        public IntPtr DnsSuffix;
        public IntPtr Description;
        public IntPtr FriendlyName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] PhysicalAddress;
        public uint PhysicalAddressLength;
        public uint Flags;
        public uint Mtu;
        public uint IfType;
        public uint OperStatus;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MIB_IPFORWARDROW
    {
        public uint dwForwardDest;
        public uint dwForwardMask;
        public uint dwForwardPolicy;
        public uint dwForwardNextHop;
        public uint dwForwardIfIndex;
        public uint dwForwardType;
        public uint dwForwardProto;
        public uint dwForwardAge;
        public uint dwForwardNextHopAS;
        public uint dwForwardMetric1;
        public uint dwForwardMetric2;
        public uint dwForwardMetric3;
        public uint dwForwardMetric4;
        public uint dwForwardMetric5;
    }
}
