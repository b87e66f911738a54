/*
 * Wraps the Windows IP Helper API to list network adapters, pick one adapter by MAC, add and
 * remove single-host routes, and read adapter status and DNS servers. It also builds a hardware
 * serial number, either from a license repository entry or from the C: volume serial. Calls that
 * fill buffers use the same pattern: probe with a buffer sized for one structure, reallocate once
 * to the size the call reports, retry, then walk the native linked list and free the block.
 * GetAdapters is the hub: GetChosenMAC, GetChosenAdapter, GetMACs and LockAddressToAdapter all
 * enumerate again through it on each call. ChosenMacAddress is shared static state that overrides
 * automatic MAC selection, and RebootSystem is a replaceable callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Encryption;
using System.ComponentModel;
using System.Management;

namespace Dalvato.Go.Common.Hardware
{
	#region Types
	/// <summary>
	/// Managed copy of one GetAdaptersAddresses entry, built by
	/// ConvertFromWrappedIpAdapterAddresses; the setters are internal, so only this assembly fills
	/// it.
	/// </summary>
	public class IpAdapterAddresses
	{
		#region Private members
		private MACAddress _mac;
		/// <summary>
		/// Backing field for DnsAddresses despite its spelling.
		/// </summary>
		private List<IPAddress> _dsnAddresses;
		private IfOperStatus _operStatus;
		private uint _ifIndex;
		#endregion

		#region Public properties
		public MACAddress MAC
		{
			get { return _mac; }
			internal set { _mac = value; }
		}

		public List<IPAddress> DnsAddresses
		{
			get { return _dsnAddresses; }
			internal set { _dsnAddresses = value; }
		}

		public IfOperStatus OperStatus
		{
			get { return _operStatus; }
			internal set { _operStatus = value; }
		}

		public uint IfIndex
		{
			get { return _ifIndex; }
			internal set { _ifIndex = value; }
		}

		/// <summary>
		/// True only for the Up state; every other status, including Undefined, counts as inactive.
		/// </summary>
		public bool IsActive => (OperStatus == IfOperStatus.IfOperStatusUp);
		#endregion

		#region Public methods
		#endregion
	}

	/// <summary>
	/// Managed copy of one GetAdaptersInfo entry, filled by GetAdapters. Address, SubnetMask and
	/// Gateway stay null when the native text is empty or fails to parse.
	/// </summary>
	public class IpAdapterInfo
	{
		#region Private members
		private string _name;
		private string _description;
		private IpAdapterType _type;
		private int _index;
		private bool _dhcpEnabled;
		private IPAddress _address;
		private IPAddress _subnetMask;
		private IPAddress _gateway;
		private MACAddress _mac;
		private bool _hasWins;
		#endregion

		#region Public properties
		public string Name
		{
			get { return _name; }
			set { this._name = value; }
		}
		public string Description
		{
			get { return _description; }
			set { this._description = value; }
		}
		public IpAdapterType Type
		{
			get { return _type; }
			set { this._type = value; }
		}
		public int Index
		{
			get { return _index; }
			set { this._index = value; }
		}
		public bool DhcpEnabled
		{
			get { return _dhcpEnabled; }
			set { this._dhcpEnabled = value; }
		}
		public IPAddress Address
		{
			get { return _address; }
			set { this._address = value; }
		}
		public IPAddress SubnetMask
		{
			get { return _subnetMask; }
			set { this._subnetMask = value; }
		}
		public IPAddress Gateway
		{
			get { return _gateway; }
			set { this._gateway = value; }
		}
		public MACAddress MAC
		{
			get { return _mac; }
			set { this._mac = value; }
		}
		public bool HasWins
		{
			get { return _hasWins; }
			set { this._hasWins = value; }
		}
		#endregion
	}

	/// <summary>
	/// Groups an address with its subnet mask and gateway so that other addresses can be tested
	/// against the same subnet.
	/// </summary>
	public class IPTriad
	{
		#region Constants
		private const int ADDRESS_LENGTH = 4;
		#endregion

		#region Private members
		private IPAddress _address;
		private IPAddress _subnet;
		private IPAddress _gateway;
		#endregion

		#region Contructor
		public IPTriad(IPAddress address, IPAddress subNet, IPAddress gateway)
		{
			_address = address;
			_gateway = gateway;
			_subnet = subNet;
		}
		#endregion

		#region Public method
		public bool IsInTheSameSubnet(IPAddress other)
		{
			if (Address == null || SubNet == null || other == null)
				return false;

			byte[] adrBytes = Address.GetAddressBytes();
			byte[] subBytes = SubNet.GetAddressBytes();
			byte[] othBytes = other.GetAddressBytes();
			// Only four bytes are compared, so the method expects IPv4 addresses.
			for (int index = 0; index < ADDRESS_LENGTH; ++index)
			{
				if ((adrBytes[index] & subBytes[index]) != (othBytes[index] & subBytes[index]))
					return false;
			}
			return true;
		}
		#endregion

		#region Public properties
		public IPAddress Address { get { return _address; } set { _address = value; } }
		public IPAddress SubNet { get { return _subnet; } set { _subnet = value; } }
		public IPAddress Gateway { get { return _gateway; } set { _gateway = value; } }
		#endregion
	}
	#endregion

	public static class HardwareAccess
	{
		#region Constants
		private const short AF_INET = 2;
		private const int IPV4_SIZE = 4;
		/// <summary>
		/// In a sockaddr_in the two bytes after the family hold the port, so the IPv4 address
		/// starts at index 2 of sa_data.
		/// </summary>
		private const int SOCKADDR_IPV4_OFFSET = 2;
		/// <summary>
		/// Win32 status that GetAdaptersInfo and GetAdaptersAddresses return when the buffer is too
		/// small; they also write the size they need.
		/// </summary>
		private const int ERROR_BUFFER_OVERFLOW = 111;
		/// <summary>
		/// Win32 status that GetIpForwardTable returns when the buffer is too small, together with
		/// the size it needs.
		/// </summary>
		private const int ERROR_INSUFFICIENT_BUFFER = 122;
		/// <summary>
		/// Same value that the Safe wrappers return when the native call throws.
		/// </summary>
		private const int YES_THERE_ARE_ERRORS = 1;
		private const int NO_ERROR = 0;
		/// <summary>
		/// Values for dwForwardType; LockAddressToAdapter uses DIRECT.
		/// </summary>
		private const int MIB_IPROUTE_TYPE_INDIRECT = 4;
		private const int MIB_IPROUTE_TYPE_DIRECT = 3;
		private const int MIB_IPROUTE_TYPE_INVALID = 2;
		private const int MIB_IPROUTE_TYPE_OTHER = 1;

		/// <summary>
		/// Identifiers for the protocol that created a route, as held in dwForwardProto.
		/// </summary>
		private const int MIB_IPPROTO_OTHER = 1;
		private const int MIB_IPPROTO_LOCAL = 2;
		private const int MIB_IPPROTO_NETMGMT = 3;
		private const int MIB_IPPROTO_ICMP = 4;
		private const int MIB_IPPROTO_EGP = 5;
		private const int MIB_IPPROTO_GGP = 6;
		private const int MIB_IPPROTO_HELLO = 7;
		private const int MIB_IPPROTO_RIP = 8;
		private const int MIB_IPPROTO_IS_IS = 9;
		private const int MIB_IPPROTO_ES_IS = 10;
		private const int MIB_IPPROTO_CISCO = 11;
		private const int MIB_IPPROTO_BBN = 12;
		private const int MIB_IPPROTO_OSPF = 13;
		private const int MIB_IPPROTO_BGP = 14;
		#endregion

		#region Native functions
		[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", SetLastError = true)]
		private static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref Int64 pOutBufLen);

		[DllImport("iphlpapi.dll", EntryPoint = "CreateIpForwardEntry", SetLastError = true)]
		private static extern int CreateIpForwardEntry(IntPtr pRoute);

		[DllImport("iphlpapi.dll", EntryPoint = "DeleteIpForwardEntry", SetLastError = true)]
		private static extern int DeleteIpForwardEntry(IntPtr pRoute);

		[DllImport("iphlpapi.dll", EntryPoint = "GetIpForwardTable", SetLastError = true)]
		private static extern int GetIpForwardTable(IntPtr pIpForwardTable, ref Int64 pdwSize, bool bOrder);

		[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersAddresses", SetLastError = true)]
		private static extern int GetAdaptersAddresses(UInt32 Family, UInt32 Flags, IntPtr Reserved, IntPtr AdapterAddresses, ref int SizePointer);
		#endregion

		#region Native wrapper methods
		/// <summary>
		/// The three Safe wrappers turn any exception from the native call, such as a missing DLL
		/// or entry point, into status 1. Callers then treat it as a failure, because it is neither
		/// NO_ERROR nor a buffer-size code.
		/// </summary>
		private static int GetAdaptersInfoSafe(IntPtr pAdapterInfo, ref Int64 pOutBufLen)
		{
			try
			{
				return GetAdaptersInfo(pAdapterInfo, ref pOutBufLen);
			}
			catch (Exception) { return 1; }
		}

		private static int GetIpForwardTableSafe(IntPtr pIpForwardTable, ref Int64 pdwSize, bool bOrder)
		{
			try
			{
				return GetIpForwardTable(pIpForwardTable, ref pdwSize, bOrder);
			}
			catch (Exception) { return 1; }
		}

		private static int GetAdaptersAddressesSafe(UInt32 Family, UInt32 Flags, IntPtr Reserved, IntPtr AdapterAddresses, ref int SizePointer)
		{
			try
			{
				return GetAdaptersAddresses(Family, Flags, Reserved, AdapterAddresses, ref SizePointer);
			}
			catch (Exception) { return 1; }
		}
		#endregion
		#region Public methods
		#region For any Operative System
		/// <summary>
		/// Get the IpAdapter related with the chosen MAC address
		/// </summary>
		public static IpAdapterInfo GetChosenAdapter()
		{
			// Returns null when there is no chosen MAC or when no current adapter carries that
			// MAC.
			MACAddress mac = GetChosenMAC();
			if (mac == null)
				return null;

			var adapters = GetAdapters();
			foreach (IpAdapterInfo adapter in adapters)
			{
				// GetAdapters always sets MAC, so no null check is needed on the adapter side.
				if (adapter.MAC.Equals(mac))
					return adapter;
			}
			return null;
		}

		public static IPAddress GetChosenIPAddress()
		{
			IpAdapterInfo chosenAdapter = GetChosenAdapter();
			if (chosenAdapter != null)
				return chosenAdapter.Address;

			return IPAddress.None;
		}

		/// <summary>
		/// Returns null on every failure and puts the reason in message. When the repository path
		/// succeeds, message carries the localization string rather than staying empty.
		/// </summary>
		public static HardwareSerialNumber GetHardDriveSerialNumber(out string message)
		{
			const string DRIVE_LETTER = "C";
			const string FILLING_UNIT = "00";
			const int FULL_LENGTH = 6 * 2;
			string serialNumer = string.Empty;
			message = string.Empty;

			try
			{
				// Digerify License is stronger than Windows Serial
				string repository = CryptoHelper.GetRepositoryEntry();
				// A non-empty repository entry takes priority. The key comes from its first 23
				// characters and the ciphertext from character 36 onward, each converted from hex
				// before decryption.
				if (!string.IsNullOrEmpty(repository))
				{
					const int KEY_LENGTH = 23;
					const int IV_START = 36;

					string localization = string.Empty;
					if(!CryptoHelper.GetLocalizationFromRepository(repository, out localization))
					{
						message = "Error on License localization.";
						return null;
					}

					message = localization;
					string key = CryptoHelper.ConvertHexString2String(repository.Substring(0, KEY_LENGTH));
					serialNumer = CryptoHelper.Decrypt(CryptoHelper.ConvertHexString2String(repository.Substring(IV_START)), key);
				}
				else
				{
					// Queries WMI Win32_LogicalDisk for drive C: and reads its VolumeSerialNumber
					// as text.
					ManagementObject disk = new ManagementObject(string.Format("win32_logicaldisk.deviceid=\"{0}:\"", DRIVE_LETTER));
					disk.Get();
					serialNumer = disk["VolumeSerialNumber"].ToString();
				}
			}
			catch (Exception ex)
			{
				// Any failure in either path, WMI or decryption included, ends here with the
				// exception text as message.
				message = ex.Message;
				return null;
			}

			// The serial is read as hex pairs. Short serials are padded with leading "00" pairs up
			// to six pairs. Example: "A1B2C3D4" has 4 pairs, so two "00" pairs are added to give
			// "0000A1B2C3D4".
			int halfLength = serialNumer.Length / 2;
			if (halfLength < 6)
			{
				for (int index = 0; index < 6 - halfLength; ++index)
				{
					serialNumer = String.Format("{0}{1}", FILLING_UNIT, serialNumer);
				}
			}
			else
			{
				// Longer serials drop their first halfLength - 6 characters.
				serialNumer = serialNumer.Substring(halfLength - 6);
			}

			List<Byte> bytes = new List<Byte>();

			// The inner index++ plus the loop's own increment step two characters per pass. In the
			// example this gives bytes 00 00 A1 B2 C3 D4.
			for (int index = 0; index < serialNumer.Length; index++)
			{
				var octet = serialNumer.Substring(index, 2);
				index++;
				uint? parsed = StringConversions.FromHexToUInt32NoPreambleAllowed(octet);
				// A pair that is not hex, or is out of byte range, makes the whole result null.
				if (parsed == null || parsed >= 256)
					return null;
				bytes.Add((byte)parsed);
			}

			// FULL_LENGTH / 2 gives 6, which is passed as the address length.
			return new HardwareSerialNumber(bytes.ToArray(), FULL_LENGTH / 2);
		}

		public static MACAddress GetChosenMAC()
		{
			// When ChosenMacAddress is set, it is returned without enumerating adapters.
			if (ChosenMacAddress != null)
				return ChosenMacAddress;

			List<IpAdapterInfo> adapters = GetAdapters();

			MACAddress chosen = null;

			// Picks the Ethernet adapter with the lowest Index. Example: Ethernet adapters with
			// indexes 12 and 7 give the MAC of index 7. Because the comparison is strict, a tie
			// keeps the adapter listed first. Adapters whose type code is not in ADAPTER_TYPE_MAP
			// are Unknown and never chosen. With no Ethernet adapter the result is null, and
			// nothing is cached for the next call.
			int index = Int32.MaxValue;
			foreach (IpAdapterInfo adapter in adapters)
			{
				if (adapter.Type == IpAdapterType.Ethernet && adapter.Index < index)
				{
					chosen = adapter.MAC;
					index = adapter.Index;
				}
			}
			return chosen;
		}

		/// <summary>
		/// Returns the MAC addresses related with Ethernet network interfaces
		/// </summary>
		public static List<MACAddress> GetMACs()
		{
			// The list follows the order the native call reports and is empty when enumeration
			// fails.
			List<MACAddress> addresses = new List<MACAddress>();
			List<IpAdapterInfo> adapters = GetAdapters();
			
			foreach (IpAdapterInfo adapter in adapters)
			{
				if (adapter.Type == IpAdapterType.Ethernet)
					addresses.Add(adapter.MAC);
			}
			
			return addresses;
		}
		#endregion
		#region Only for Windows (XP/CE/W7/WIN10 non tested on vista)
		/// <summary>
		/// Not implemented/tested on Windows Vista
		/// </summary>
		public static MIB_IPFORWARDTABLE GetRouteTable()
		{
			// Uses the probe-and-retry pattern with ERROR_INSUFFICIENT_BUFFER. On failure it
			// returns a default MIB_IPFORWARDTABLE instead of throwing.
			Int64 bufferLength = (Int64)Marshal.SizeOf(typeof(MIB_IPFORWARDTABLE));
			IntPtr pBuffer = Marshal.AllocHGlobal((int)bufferLength);
			int returnedStatus = 0;

			returnedStatus = GetIpForwardTableSafe(pBuffer, ref bufferLength, false);
			if (returnedStatus == ERROR_INSUFFICIENT_BUFFER)
			{
				// ReAllocHGlobal may move the block, so pBuffer must take the returned pointer
				// before the retry.
				pBuffer = Marshal.ReAllocHGlobal(pBuffer, (IntPtr)bufferLength);
				returnedStatus = GetIpForwardTableSafe(pBuffer, ref bufferLength, false);
			}
			if (returnedStatus != NO_ERROR)
			{
				Marshal.FreeHGlobal(pBuffer);
				FileSystemHelper.PrimalTrace(String.Format("{0}.GetRouteTable() - GetAdaptersInfo failed: {1}", typeof(HardwareAccess).Name, returnedStatus));
				return new MIB_IPFORWARDTABLE();
			}

			// PtrToStructure copies the data into a managed value, so freeing the buffer
			// afterwards does not affect the result.
			MIB_IPFORWARDTABLE answer = (MIB_IPFORWARDTABLE)Marshal.PtrToStructure(pBuffer, typeof(MIB_IPFORWARDTABLE));
			Marshal.FreeHGlobal(pBuffer);
			return answer;
		}

		/// <summary>
		/// Returns the full list of adapters available
		/// </summary>
		public static List<IpAdapterInfo> GetAdapters()
		{
			// Returns an empty list on any native failure, so callers cannot tell a failure apart
			// from a machine with no adapters.
			List<IpAdapterInfo> results = new List<IpAdapterInfo>();

			Int64 bufferLength = (Int64)Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
			IntPtr pBuffer = Marshal.AllocHGlobal((int)bufferLength);
			int returnedStatus = YES_THERE_ARE_ERRORS;

			returnedStatus = GetAdaptersInfoSafe(pBuffer, ref bufferLength);
			if (returnedStatus == ERROR_BUFFER_OVERFLOW)
			{
				// Grows the buffer to the length the first call wrote, then retries once.
				pBuffer = Marshal.ReAllocHGlobal(pBuffer, (IntPtr)bufferLength);
				returnedStatus = GetAdaptersInfoSafe(pBuffer, ref bufferLength);
			}
			if (returnedStatus != NO_ERROR)
			{
				Marshal.FreeHGlobal(pBuffer);
				FileSystemHelper.PrimalTrace(String.Format("{0}.GetAdapters() - GetAdaptersInfo failed: {1}", typeof(HardwareAccess).Name, returnedStatus));
				return results;
			}

			// Every adapter node, and every Next pointer, lies inside pBuffer. That is why the
			// buffer is freed only once, after the walk ends at a zero Next.
			IntPtr adapterPtr = pBuffer;
			while (adapterPtr != IntPtr.Zero)
			{
				IP_ADAPTER_INFO adapter = (IP_ADAPTER_INFO)Marshal.PtrToStructure(adapterPtr, typeof(IP_ADAPTER_INFO));

				IpAdapterInfo result = new IpAdapterInfo();
                result.Index = adapter.Index;

                IpAdapterType resultType = IpAdapterType.Unknown;
                // Linear lookup of the native type code; codes that are not listed leave the type
                // as Unknown.
                foreach (MapItem<int, IpAdapterType> map in ADAPTER_TYPE_MAP)
                {
                    if(adapter.Type == map.APart)
                    {
                        resultType = map.BPart;
                        break;
                    }
                }
                result.Type = resultType;
				
				// The name fields are fixed-size byte arrays, converted to text and passed through
				// PurgeZeros before they are stored.
				result.Name = StringHelper.PurgeZeros(StringHelper.FillStringFromASCII(adapter.AdapterName, adapter.AdapterName.Length));
				result.Description = StringHelper.PurgeZeros(StringHelper.FillStringFromASCII(adapter.AdapterDescription, adapter.AdapterDescription.Length));
				result.DhcpEnabled = (adapter.DhcpEnabled == 1);

				// All three parses share one try. A bad mask leaves Address set but SubnetMask and
				// Gateway null, and the adapter is still added.
				try
				{
					byte[] unparsedAddress = adapter.IpAddressList.IpAddress.Address;
					int unparsedAddressLength = unparsedAddress.Length;
					string unparsedIP = StringHelper.FillStringFromASCII(unparsedAddress, unparsedAddressLength);
					unparsedIP = StringHelper.PurgeZeros(unparsedIP);
					// Empty text becomes null instead of going to Parse, which would throw.
					result.Address = String.IsNullOrEmpty(unparsedIP) ? null : IPAddress.Parse(unparsedIP);

					byte[] unparsedMask = adapter.IpAddressList.IpMask.Address;
					int unparsedMaskLength = unparsedMask.Length;
					string unparsedSubnet = StringHelper.FillStringFromASCII(unparsedMask, unparsedMaskLength);
					unparsedSubnet = StringHelper.PurgeZeros(unparsedSubnet);
					result.SubnetMask = String.IsNullOrEmpty(unparsedSubnet) ? null : IPAddress.Parse(unparsedSubnet);

					byte[] unparsedGateway = adapter.GatewayList.IpAddress.Address;
					int unparsedGatewayLength = unparsedGateway.Length;
					string unparsedDefaultGateway = StringHelper.FillStringFromASCII(unparsedGateway, unparsedGatewayLength);
					unparsedDefaultGateway = StringHelper.PurgeZeros(unparsedDefaultGateway);
					result.Gateway = String.IsNullOrEmpty(unparsedDefaultGateway) ? null : IPAddress.Parse(unparsedDefaultGateway);
				}
				catch (Exception) { }
				// The MAC uses only the byte count the native AddressLength reports.
				result.MAC = new MACAddress(adapter.Address, (int)adapter.AddressLength);
				result.HasWins = adapter.HaveWins;

				adapterPtr = adapter.Next;
				results.Add(result);
			}

			Marshal.FreeHGlobal(pBuffer);
			return results;
		}

		/// <summary>
		/// Adds a single-host route that sends address through the gateway of the adapter whose IP
		/// equals adapterAddress. It returns the RoutingCoords needed by ReleaseAddressFromAdapter,
		/// or null on any failure, logging the reason.
		/// </summary>
		public static RoutingCoords LockAddressToAdapter(IPAddress address, IPAddress adapterAddress)
		{
			FileSystemHelper.PrimalTrace(String.Format("[ROUTER] LockAddressToAdapter(address = {0}, adapterAddress={1})", address, adapterAddress));
			RoutingCoords result = null;
			IpAdapterInfo foundAdapter = GetAdapterFromAddress(adapterAddress);
			if (foundAdapter != null && foundAdapter.Gateway != null)
			{
				MIB_IPFORWARDROW row = new MIB_IPFORWARDROW();

				byte[] unparsedAddress = address.GetAddressBytes();
				Int64 value = 0;
				for (int index = unparsedAddress.Length - 1; index >= 0; --index)
				{
					value <<= 8;
					value += unparsedAddress[index];
				}
				row.dwForwardDest = (UInt32)value;
				// An all-ones mask limits the route to this single host.
				row.dwForwardMask = UInt32.MaxValue;
				row.dwForwardPolicy = 0;

				unparsedAddress = foundAdapter.Gateway.GetAddressBytes();
				value = 0;
				for (int index = unparsedAddress.Length - 1; index >= 0; --index)
				{
					value <<= 8;
					value += unparsedAddress[index];
				}
				row.dwForwardNextHop = (UInt32)value;
				row.dwForwardIfIndex = (UInt32)foundAdapter.Index;
				row.dwForwardType = MIB_IPROUTE_TYPE_DIRECT;
				row.dwForwardProto = MIB_IPROUTE_TYPE_DIRECT;
				row.dwForwardAge = 0;
				row.dwForwardNextHopAS = 0;
				// Only metric 1 is used; UInt32.MaxValue (-1) marks metrics 2 to 5 as unused.
				row.dwForwardMetric1 = 1;
				row.dwForwardMetric2 = UInt32.MaxValue;
				row.dwForwardMetric3 = UInt32.MaxValue;
				row.dwForwardMetric4 = UInt32.MaxValue;
				row.dwForwardMetric5 = UInt32.MaxValue;

				// The row goes into native memory for the call and is freed on every path, because
				// exceptions from CreateIpForwardEntry are caught.
				IntPtr pRouteRow = Marshal.AllocHGlobal((int)Marshal.SizeOf(typeof(MIB_IPFORWARDROW)));
				Marshal.StructureToPtr(row, pRouteRow, false);

				int creationResult;
				try
				{
					creationResult = CreateIpForwardEntry(pRouteRow);
				}
				catch (Exception exception)
				{
					FileSystemHelper.PrimalTrace(String.Format("[ROUTER] LockAddressToAdapter(...) ERROR!"));
					FileSystemHelper.DumpException(exception);
					creationResult = 1;
				}
				// Status 160 is accepted the same way as 0, so a RoutingCoords is returned for it
				// too.
				if (creationResult == 0 || creationResult == 160)
				{
					result = new RoutingCoords(row);
				}
				else
				{
					string errorMessage = new Win32Exception(Marshal.GetLastWin32Error()).Message;
					FileSystemHelper.PrimalTrace(String.Format("[ROUTER] LockAddressToAdapter(...) ERROR! CreateIpForwardEntry(...) returned {0} ({1}).", creationResult, errorMessage));
				}
				Marshal.FreeHGlobal(pRouteRow);
			}
			else if (foundAdapter == null)
			{
				FileSystemHelper.PrimalTrace(String.Format("[ROUTER] LockAddressToAdapter(...) ERROR! foundAdapter is NULL"));
			}
			else
			{
				FileSystemHelper.PrimalTrace(String.Format("[ROUTER] LockAddressToAdapter(...) ERROR! foundAdapter.Gateway is NULL"));
			}

			return result;
		}

		/// <summary>
		/// Deletes the exact row that LockAddressToAdapter stored. It returns true only for status
		/// 0, and an exception counts as failure.
		/// </summary>
		public static bool ReleaseAddressFromAdapter(RoutingCoords coords)
		{
			MIB_IPFORWARDROW row = coords.TableRow;
			
			IntPtr pRouteRow = Marshal.AllocHGlobal((int)Marshal.SizeOf(typeof(MIB_IPFORWARDROW)));
			Marshal.StructureToPtr(row, pRouteRow, false);

			int deletionResult;
			try
			{
				deletionResult = DeleteIpForwardEntry(pRouteRow);
			}
			catch (Exception)
			{
				deletionResult = 1;
			}

			bool result = (deletionResult == 0);

			Marshal.FreeHGlobal(pRouteRow);
			return result;
		}
		#endregion
		#region From Windows API v6+ (XP SP2/W7/WIN10; TRIED BUT DOESN'T WORK ON CE)
		/// <summary>
		/// Family 0 asks for all address families and Flags 0 keeps the default fields. Failure
		/// returns an empty list.
		/// </summary>
		public static List<IpAdapterAddresses> GetIpAdapterAddresses()
		{
			List<IpAdapterAddresses> adapters = new List<IpAdapterAddresses>();

			int bufferLength = (int)Marshal.SizeOf(typeof(IP_ADAPTER_ADDRESSES));
			IntPtr pBuffer = Marshal.AllocHGlobal(bufferLength);
			int returnedStatus = 0;

			returnedStatus = GetAdaptersAddressesSafe(0, 0, IntPtr.Zero, pBuffer, ref bufferLength);
			if (returnedStatus == ERROR_BUFFER_OVERFLOW)
			{
				pBuffer = Marshal.ReAllocHGlobal(pBuffer, (IntPtr)bufferLength);
				returnedStatus = GetAdaptersAddressesSafe(0, 0, IntPtr.Zero, pBuffer, ref bufferLength);
			}
			if (returnedStatus != NO_ERROR)
			{
				Marshal.FreeHGlobal(pBuffer);
				FileSystemHelper.PrimalTrace(String.Format("{0}.GetIpAdapterAddresses() - GetAdaptersAddresses failed: {1}", typeof(HardwareAccess).Name, returnedStatus));
				return adapters;
			}

			// Each node is converted right away, DNS list included, because those nested pointers
			// point into pBuffer, which is freed after the loop.
			IntPtr adapterPtr = pBuffer;
			while (adapterPtr != IntPtr.Zero)
			{
				IP_ADAPTER_ADDRESSES adapter = (IP_ADAPTER_ADDRESSES)Marshal.PtrToStructure(adapterPtr, typeof(IP_ADAPTER_ADDRESSES));
				IpAdapterAddresses managedAdapter = ConvertFromWrappedIpAdapterAddresses(adapter);
				adapters.Add(managedAdapter);
				adapterPtr = adapter.Next;
			}

			Marshal.FreeHGlobal(pBuffer);
			return adapters;
		}

		/// <summary>
		/// Enumerates again on every call and returns the first adapter with an equal MAC, or null.
		/// </summary>
		public static IpAdapterAddresses GetIpAdapterAddressesByMAC(MACAddress mac)
		{
			foreach (IpAdapterAddresses address in GetIpAdapterAddresses())
			{
				if (mac.Equals(address.MAC))
					return address;
			}
			return null;
		}

		/// <summary>
		/// Null means no adapter was found; an empty list means the adapter has no IPv4 DNS
		/// entries.
		/// </summary>
		public static List<IPAddress> GetDnsByMAC(MACAddress mac)
		{
			IpAdapterAddresses result = GetIpAdapterAddressesByMAC(mac);
			return (result != null) ? result.DnsAddresses : null;
		}

		/// <summary>
		/// Undefined when no adapter matches the MAC.
		/// </summary>
		public static IfOperStatus GetDetailedOperationStatusByMac(MACAddress mac)
		{
			IpAdapterAddresses result = GetIpAdapterAddressesByMAC(mac);
			return (result != null) ? result.OperStatus : IfOperStatus.Undefined;
		}

		public static bool IsActiveByMAC(MACAddress mac)
		{
			IpAdapterAddresses result = GetIpAdapterAddressesByMAC(mac);
			return (result == null) ? false : result.IsActive;
		}
		#endregion
		#endregion

		/// <summary>
		/// Shared override for GetChosenMAC; GetChosenAdapter still needs a present adapter with
		/// this MAC.
		/// </summary>
		public static MACAddress ChosenMacAddress { get; set; }
		#region Private methods
		/// <summary>
		/// First adapter whose parsed IPv4 address equals adapterAddress; adapters without an
		/// address are skipped.
		/// </summary>
		private static IpAdapterInfo GetAdapterFromAddress(IPAddress adapterAddress)
		{
			List<IpAdapterInfo> adapters = GetAdapters();
			foreach (IpAdapterInfo adapter in adapters)
			{
				if (adapter.Address != null && adapter.Address.Equals(adapterAddress))
					return adapter;
			}
			return null;
		}

		/// <summary>
		/// Copies only DNS, MAC, status and interface index. OperStatus is a direct numeric cast,
		/// so IfOperStatus values must match the native numbering.
		/// </summary>
		private static IpAdapterAddresses ConvertFromWrappedIpAdapterAddresses(IP_ADAPTER_ADDRESSES wrapped)
		{
			IpAdapterAddresses managedAdapter = new IpAdapterAddresses();

			// DNS
			List<IPAddress> dnsTable = new List<IPAddress>();
			ConvertFromPtrToDns(wrapped.FirstDnsServerAddress, dnsTable);
			managedAdapter.DnsAddresses = dnsTable;

			// MAC
			MACAddress address = new MACAddress(wrapped.PhysicalAddress, (int)wrapped.PhysicalAddressLength);
			managedAdapter.MAC = address;

			// Operational status
			managedAdapter.OperStatus = (IfOperStatus)wrapped.OperStatus;

			// IF Index
			managedAdapter.IfIndex = wrapped.IfIndex;

			return managedAdapter;
		}

		/// <summary>
		/// Walks the native DNS list by recursion, one level per entry, appending only entries that
		/// convert to IPv4.
		/// </summary>
		private static void ConvertFromPtrToDns(IntPtr wrappedDns, List<IPAddress> managedDns)
		{
			if (wrappedDns != IntPtr.Zero)
			{
				IP_ADAPTER_DNS_SERVER_ADDRESS wrapped = (IP_ADAPTER_DNS_SERVER_ADDRESS)Marshal.PtrToStructure(wrappedDns, typeof(IP_ADAPTER_DNS_SERVER_ADDRESS));
				IntPtr wrappedSockaddrPtr = wrapped.Address.lpSockaddr;
				if (wrappedSockaddrPtr != IntPtr.Zero)
				{
					// Convert the SOCKADDR struct to an IP address.
					SOCKADDR sock = (SOCKADDR)Marshal.PtrToStructure(wrappedSockaddrPtr, typeof(SOCKADDR));

					// Upon success, the IPv4 address is returned; otherwise the result is null.
					IPAddress unwrappedDns = ConvertFromWrappedSockaddr(sock);
					if (unwrappedDns != null)
					{
						managedDns.Add(unwrappedDns);
					}
				}

				// Analyze the next record in the wrapped list.
				IntPtr nextPtr = wrapped.Next;
				if (nextPtr != IntPtr.Zero)
				{
					ConvertFromPtrToDns(nextPtr, managedDns);
				}
			}
		}

		/// <summary>
		/// Returns null for any family other than AF_INET. Example: sa_data holding the port and
		/// then 8, 8, 8, 8 gives 8.8.8.8.
		/// </summary>
		private static IPAddress ConvertFromWrappedSockaddr(SOCKADDR sock)
		{
			IPAddress result;

			// If the address family is not IPv4, then return.
			if (sock.sa_family != AF_INET)
				return null;

			// Extract the IPv4 (IPv6 not supported) address from the byte array.
			byte[] rawAddress = new byte[IPV4_SIZE];
			Array.Copy(sock.sa_data, SOCKADDR_IPV4_OFFSET, rawAddress, 0, IPV4_SIZE);
			result = new IPAddress(rawAddress);

			return result;
		}
		#endregion

		#region Data
		/// <summary>
		/// Maps native interface type codes to IpAdapterType for GetAdapters; the first match wins.
		/// </summary>
		private static MapItem<int, IpAdapterType>[] ADAPTER_TYPE_MAP = new MapItem<int, IpAdapterType>[]
		{
			new MapItem<int, IpAdapterType>(6, IpAdapterType.Ethernet),
			new MapItem<int, IpAdapterType>(15, IpAdapterType.FDDI),
			new MapItem<int, IpAdapterType>(24, IpAdapterType.Loopback),
			new MapItem<int, IpAdapterType>(23, IpAdapterType.PPP),
			new MapItem<int, IpAdapterType>(28, IpAdapterType.Slip),
			new MapItem<int, IpAdapterType>(9, IpAdapterType.TokenRing)
		};
		private static System.Action<string> _rebootSystem;
		#endregion

		public static Action<string> RebootSystem
		{
			get
			{
				// Installs a no-op on first read, so callers can invoke it without a null check;
				// setting null brings the no-op back.
				return _rebootSystem ?? (_rebootSystem = (message) => { });
			}
			set => _rebootSystem = value;
		}
	}
}
