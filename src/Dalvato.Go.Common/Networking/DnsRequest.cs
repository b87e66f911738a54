using Dalvato.Go.Common.DataTypes;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Dalvato.Go.Common.Networking
{
	/// <summary>
	///     Implements a DNS request to server
	/// </summary>
	public static class DnsRequest
	{
		#region Public static methods

		/// <summary>
		///     Executes a DNS request with given FQDN as name and given DNS Server to get the IP address
		///     of the server specified
		/// </summary>
		/// <param name="dnsServerAddress">
		///     <b>[IN]</b> The <see cref="IPAddress" /> of the server on which the
		///     request is executed
		/// </param>
		/// <param name="name">
		///     <b>[IN]</b> The name for which the IP address needs to be translated. must not be null or
		///     empty
		/// </param>
		/// <returns>The IP address of server if request is successful, null pointer if any error is detected</returns>
		public static IPAddress Execute(IPAddress dnsServerAddress, string name)
		{
			return InnerExecute(dnsServerAddress, name, LOOP_START);
		}

		public static void Test()
		{
			foreach (string dnsAddressAsString in DNS_FOR_TEST)
			{
				Execute(IPAddress.Parse(dnsAddressAsString), "smtp.libero.it");
			}
		}

		#endregion 

		#region Private static methods

		/// <summary>
		/// Each value is written as 2 bytes, big-endian, as DNS header fields need; upper bits
		/// above 16 are dropped, e.g. 0x0100 gives 0x01, 0x00.
		/// </summary>
		private static void AddUIntListToByteList(List<uint> uintList, List<byte> byteList)
		{
			foreach (uint integer in uintList)
			{
				byteList.Add((byte)(integer >> 8));
				byteList.Add((byte)(integer & 0xFF));
			}
		}

		private static bool DecodeData(byte[] reply, ref int index, out DnsReply extractedData)
		{
			bool isSuccess = true;

			uint aType;
			uint aClass;
			string fieldName;
			// The steps run in order because each advances the shared index; all three still run
			// after a failure.
			isSuccess &= DecodeName(reply, ref index, out fieldName);
			isSuccess &= DecodeDataFields(reply, ref index, out aType, out aClass);
			isSuccess &= DecodeDataPayload(reply, ref index, aType, aClass, out extractedData);

			if (extractedData != null)
			{
				extractedData.FieldReference = fieldName;
			}

			return isSuccess;
		}

		/// <summary>
		/// SIZE_OF_DATA_FIELDS is type (2) + class (2) + TTL (4) = 8; the TTL is skipped unread.
		/// </summary>
		private static bool DecodeDataFields(byte[] reply, ref int index, out uint aType, out uint aClass)
		{
			aType = 0;
			aClass = 0;
			if ((index + SIZE_OF_DATA_FIELDS) > reply.Length)
			{
				return false; // Truncated data
			}

			aType = (uint)GetUIntFromByteArray(reply, ref index);
			aClass = (uint)GetUIntFromByteArray(reply, ref index);
			index += SIZE_OF_TTL;
			return true;
		}

		private static bool DecodeDataPayload(byte[] reply, ref int index, uint aType, uint aClass, out DnsReply extractedData)
		{
			extractedData = null;
			if ((index + sizeof(ushort)) > reply.Length)
			{
				return false; // Truncated data
			}

			extractedData = new DnsReply();
			extractedData.AType = aType;
			extractedData.AClass = aClass;

			// The 2-byte data length that follows the fixed fields; the bounds check above covers
			// it.
			uint length = (uint)GetUIntFromByteArray(reply, ref index);

			if ((aType == QTYPE_A) && (aClass == QCLASS_IN))
			{
				// An IN/A record must carry exactly 4 address bytes, otherwise the record is
				// rejected.
				if (((length != SIZE_OF_IP_ADDRESS) || ((index + SIZE_OF_IP_ADDRESS) > reply.Length)))
				{
					return false; // Truncated data
				}

				byte[] ip = new byte[SIZE_OF_IP_ADDRESS];
				for (int digitCount = 0; digitCount < SIZE_OF_IP_ADDRESS; digitCount++)
				{
					ip[digitCount] = reply[index++];
				}
				extractedData.Address = new IPAddress(ip);
			}
			else
			{
				List<char> bytes = new List<char>();
				// Any other record type is read as a name, e.g. a CNAME or NS target; a failed
				// decode leaves no record, but the index still moves past the data.
				if (DecodeString(reply, index, bytes, LOOP_START))
				{
					extractedData.FoundReference = new string(bytes.ToArray());
				}
				else
				{
					extractedData = null;
				}

				index += (int)length;
			}

			return true;

		}

		/// <summary>
		/// The message id must match the request's first two bytes, and a non-zero RCODE is treated
		/// as failure.
		/// </summary>
		private static bool DecodeHeader(byte[] reply, ref int index, byte[] request, out uint answerUpper, out uint authoritativeUpper, out uint totalReplies)
		{
			answerUpper = 0;
			authoritativeUpper = 0;
			totalReplies = 0;
			if ((index + SIZE_OF_HEADER) > reply.Length)
			{
				return false; // Truncated data
			}

			int localIndex = 0;
			uint MsgID = (uint)GetUIntFromByteArray(reply, ref index);
			uint originalMsgID = (uint)GetUIntFromByteArray(request, ref localIndex);

			if (MsgID != originalMsgID)
			{
				return false;
			}

			uint temp = (uint)GetUIntFromByteArray(reply, ref index);

			if ((temp & RCODE_MASK) != RCODE_NO_ERROR)
			{
				return false; // Server error
			}

			uint qdcount = (uint)GetUIntFromByteArray(reply, ref index);  // Ignore, we do not use it
			uint anCount = (uint)GetUIntFromByteArray(reply, ref index);
			uint nsCount = (uint)GetUIntFromByteArray(reply, ref index);
			uint arCount = (uint)GetUIntFromByteArray(reply, ref index);
			// An, Ns, Ar are the upped bounds for checks on fields (replies(0-...), NS(...-...), AR(...-End))
			answerUpper = anCount;
			// Record counts become running limits: with 2 answers, 1 authority and 3 additional
			// records, the limits are 2, 3 and 6.
			authoritativeUpper = answerUpper + nsCount;
			totalReplies = authoritativeUpper + arCount;

			return true;
		}

		private static bool DecodeName(byte[] reply, ref int index, out string fieldName)
		{
			fieldName = null;
			if (index >= reply.Length)
			{
				return false; // Truncated data
			}

			// Straighten out the string for use later on
			List<char> bytes = new List<char>();
			// The text is decoded first without moving the index; the code below only works out
			// how far the encoded name reaches.
			DecodeString(reply, index, bytes, LOOP_START);
			fieldName = new string(bytes.ToArray());

			// check if it's a pointer to another location
			if ((reply[index] & NAME_COMPRESSION_FLAGS) == NAME_COMPRESSION_FLAGS)
			{
				// A compressed name is a 2-byte pointer, so nothing follows it inside this name.
				index += sizeof(ushort);
				return true;
			}

			do // Skip the size indication, then the characters
			{
				// Byte 0 signals the end of the encoded name
				byte count = reply[index++];
				if (count == 0)
				{
					return true;
				}

				// A pointer after some labels ends the name; skip its second byte.
				if ((count & NAME_COMPRESSION_FLAGS) == NAME_COMPRESSION_FLAGS)
				{
					index += sizeof(byte);
					return true;
				}

				index += count;
			}
			while (index < reply.Length);

			return false; // Truncated data
		}

		private static List<DnsReply> DecodeReply(byte[] reply, byte[] request, int requestLength)
		{
			int index = 0;

			bool isSuccess = true;

			// Authoritative = after the Reply 
			// Additional = after the Authoritative
			// Reply ends when Reply portion ends, array is forced to
			List<DnsReply> eachReplies = new List<DnsReply>();

			// Decode the header part of the message
			uint answerUpper, authoritativeUpper, totalReplies;
			// Decoding continues after a header failure; the overall flag is not returned, so the
			// caller only sees the records that could be read.
			isSuccess &= DecodeHeader(reply, ref index, request, out answerUpper, out authoritativeUpper, out totalReplies);

			// Decode query part of reply (just ignore it because it is just the original request)
			isSuccess &= DecodeRequestResend(reply, ref index, requestLength);

			// Decode reply records: Replies, Authoritatives and Additional
			for (int replyNumber = 0; replyNumber < totalReplies; ++replyNumber)
			{
				DnsReply data;
				isSuccess &= DecodeData(reply, ref index, out data);

				if (data != null)
				{
					if (replyNumber < answerUpper)
					{
						data.Type = DnsReplyType.Reply;
					}
					else if (replyNumber < authoritativeUpper)
					{
						data.Type = DnsReplyType.Authoritative;
					}
					else
					{
						data.Type = DnsReplyType.Additional;
					}
				}

				// A null entry is kept for records that could not be decoded, so positions still
				// match the counts in the header.
				eachReplies.Add(data);
			}

			return eachReplies;
		}

		private static bool DecodeRequestResend(byte[] reply, ref int index, int requestLength)
		{
			// Skips the echoed question, which is assumed to be as long as the request minus its
			// 12-byte header.
			index += requestLength;
			return index <= reply.Length;
		}

		/// <summary>
		/// The depth guard limits pointer recursion to a few levels, so a self-referring pointer
		/// cannot recurse forever.
		/// </summary>
		private static bool DecodeString(byte[] reply, int index, List<char> bytes, int loopGuardian)
		{
			if (loopGuardian > LOOP_LIMIT)
			{
				return false;
			}

			++loopGuardian;

			while ((index < reply.Length) && (reply[index] != 0))
			{
				// Check for pointer to another location
				if ((reply[index] & NAME_COMPRESSION_FLAGS) == NAME_COMPRESSION_FLAGS)
				{
					if ((index + sizeof(ushort)) > reply.Length)
					{
						return false; // Truncated data
					}

					// The pointer is 14 bits: the low 6 bits of the first byte followed by the
					// second byte, e.g. C0 0C points to offset 12.
					int position = reply[index++] & NAME_COMPRESSION_FILTER;
					position <<= 8;
					position += reply[index++];

					// A pointer always ends the name, so the result of the recursive call is not
					// needed to stop the loop.
					DecodeString(reply, position, bytes, loopGuardian);
					return true;
				}

				int count = reply[index++];

				// Check data validity
				if ((index + count) >= reply.Length)
				{
					return false; // Truncated data
				}

				// Copy the next set of bytes
				for (int i = 0; i < count; ++i)
				{
					bytes.Add((char)reply[index++]);
				}

				// Add a return if still not at the end
				if (reply[index] != 0)
				{
					bytes.Add(DOMAIN_SEPARATOR);
				}
			}

			if ((index < reply.Length) && reply[index] == 0)
			{
				return true;
			}
			{
				return false;
			}
		}

		private static bool EncodeHeader(List<byte> byteSequence)
		{
			List<uint> uintList = new List<uint>();

			// Flags field
			uint temp = OPCODE_QUERY | QR_QUERY | RD_RECURSION_DESIRED;
			uintList.Add(temp);

			// 1 question
			temp = 1;
			uintList.Add(temp);

			// Other fields are zero
			temp = 0;
			uintList.Add(temp);

			temp = 0;
			uintList.Add(temp);

			temp = 0;
			uintList.Add(temp);

			AddUIntListToByteList(uintList, byteSequence);

			return true;
		}

		private static bool EncodeName(string name, List<byte> byteSequence)
		{
			// An empty label, as in "a..b" or a trailing dot, makes the encoding fail; each label
			// length is written as one byte, so longer labels wrap.
			string[] names = name.Split(DOMAIN_SEPARATOR);

			foreach (string Str in names)
			{
				if (!String.IsNullOrEmpty(Str))
				{
					byteSequence.Add((byte)Str.Length);
					foreach (char character in Str.ToCharArray())
					{
						// Each character is cut to one byte, so non-ASCII names are encoded
						// incorrectly.
						byteSequence.Add((byte)character);
					}
				}
				else
				{
					return false;
				}
			}

			byteSequence.Add(0);
			return true;
		}

		private static bool EncodeQRecords(List<byte> byteSequence)
		{
			// Asks for A records in class IN; the reply is then searched for A records.
			int typeAll = QTYPE_A;
			List<uint> uintList = new List<uint>() { (uint)typeAll, QCLASS_IN };
			AddUIntListToByteList(uintList, byteSequence);

			return true;
		}

		private static byte[] EncodeRequest(string name, out int requestLength)
		{
			bool isSuccess = true;

			List<byte> byteSequence = new List<byte>();

			isSuccess &= EncodeSequenceNumber(byteSequence);
			isSuccess &= EncodeHeader(byteSequence);
			isSuccess &= EncodeName(name, byteSequence);
			isSuccess &= EncodeQRecords(byteSequence);

			// The length of the question section only, used later to skip the echoed question in
			// the reply.
			int localRequestLength = byteSequence.Count - SIZE_OF_HEADER;
			requestLength = localRequestLength;

			if (isSuccess)
			{
				return byteSequence.ToArray();
			}
			else
			{
				return null;
			}
		}

		private static bool EncodeSequenceNumber(List<byte> byteSequence)
		{
			// The static counter is not synchronized; concurrent calls may share an id, and the
			// value wraps to 16 bits on the wire.
			uint currentId = MESSAGE_ID++;
			byteSequence.Add((byte)(currentId >> 8));
			byteSequence.Add((byte)(currentId & 0xFF));
			return true;
		}

		/// <summary>
		/// Reads a 16-bit big-endian value and returns null if the array ends. Callers cast
		/// straight to uint, which throws on null; the exception is caught in InnerExecute.
		/// </summary>
		private static uint? GetUIntFromByteArray(byte[] byteArray, ref int index)
		{
			uint value = 0;
			const int multiplier = sizeof(ushort);
			for (int iteration = 0; iteration < multiplier; ++iteration)
			{
				value <<= 8;
				if (index < byteArray.Length)
				{
					value += byteArray[index++];
				}
				else
				{
					return null;
				}
			}
			return value;
		}

		private static IPAddress InnerExecute(IPAddress dnsServerAddress, string name, int loopGuardian)
		{
			// LOOP_LIMIT bounds the chain of nested lookups that follow references and
			// delegations.
			if (loopGuardian > LOOP_LIMIT)
			{
				return null;
			}

			++loopGuardian;

			List<DnsReply> replies = null;
			List<Pair<string, IPAddress>> allAdditionalIps;
			Socket udpClient = null;

			try
			{
				int requestLength;
				byte[] request = EncodeRequest(name, out requestLength);

				if (request == null)
				{
					return null;
				}

				// The socket is closed once this attempt ends.
				udpClient = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

				IPAddress localIp = IPAddress.Any;
				udpClient.Bind(new IPEndPoint(localIp, 0));

				var dnsEndPoint = new IPEndPoint(dnsServerAddress, DNS_SERVER_PORT);
				udpClient.SendTo(request, dnsEndPoint);

				// Non callback net adapter wants a simple loop
				int receiveStepCounter = RECEIVE_STEPS;
				while (receiveStepCounter-- > 0)
				{
					if (udpClient.Available > 0)
					{
						byte[] reply = new byte[udpClient.Available];
						// A network or decode exception leaves replies null and the method returns
						// null.
						udpClient.Receive(reply);
						replies = DecodeReply(reply, request, requestLength);
						break;
					}
					Thread.Sleep(RECEIVE_STEP_TIMEOUT);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (udpClient != null)
				{
					udpClient.Close();
				}
			}

			if (replies == null)
			{
				return null;
			}

			allAdditionalIps = new List<Pair<string, IPAddress>>();

			// Scan the "Additional" array: if we don't have a result we need to continue searching into the "Authoritative" array(s),
			// so the aggregated collection of pairs fqdn-ipaddress will be used to speed that up
			foreach (DnsReply reply in replies)
			{
				if (reply != null)
				{
					if (reply.Type == DnsReplyType.Reply)
					{
						if (reply.Address != null)
						{
							// A DNS Server has already translated the address! Hurray!
							return reply.Address;
						}
					}
					else if (reply.Type == DnsReplyType.Additional)
					{
						if ((reply.FieldReference != null) && (reply.Address != null))
						{
							allAdditionalIps.Add(new Pair<string, IPAddress>(reply.FieldReference, reply.Address));
						}
					}
				}
			}

			// Else, scan the "Authoritative" array
			foreach (DnsReply reply in replies)
			{
				if (reply != null)
				{
					if (reply.FoundReference != null)
					{
						if (reply.Type == DnsReplyType.Reply)
						{
							// Note: we are in recursive mode, so this SHOULD NOT happen
							if (reply.FoundReference == name)
							{
								// It's an endless loop
								continue;
							}
							IPAddress lookupResult = InnerExecute(dnsServerAddress, reply.FoundReference, loopGuardian);
							if (lookupResult == null)
							{
								// Go on with other FoundReferences
								continue;
							}
							return lookupResult;
						}
						else if (reply.Type == DnsReplyType.Authoritative)
						{
							// Delegation: find the server's address in the additional records or
							// resolve it, then ask that server for the original name.
							if (reply.FoundReference != name)
							{
								IPAddress localIpAddress = null;

								foreach (Pair<string, IPAddress> additionalPair in allAdditionalIps)
								{
									if (additionalPair.FirstItem == reply.FoundReference)
									{
										localIpAddress = additionalPair.SecondItem;
										break;
									}
								}

								if (localIpAddress == null)
								{
									localIpAddress = InnerExecute(dnsServerAddress, reply.FoundReference, loopGuardian);
								}

								if (localIpAddress == null)
								{
									// Go on with other FoundReferences
									continue;
								}

								IPAddress lookupResult = InnerExecute(localIpAddress, name, loopGuardian);
								if (lookupResult == null)
								{
									// Go on with other FoundReferences
									continue;
								}
								return lookupResult;
							}

							// Assigns the value the record already holds, so this has no effect.
							reply.Type = DnsReplyType.Authoritative;
						}
					}
				}
			}

			return null;
		}
		#endregion

		#region Private constants

		private const int AA_AUTHORITATIVE_ANSWER = 0x0400;
		private const int AA_MASK = 0x0400;
		private const int DNS_SERVER_PORT = 53;
		private const char DOMAIN_SEPARATOR = '.';
		/// <summary>
		/// Shared by the string decoder and the lookup recursion.
		/// </summary>
		private const int LOOP_LIMIT = 3;
		private const int LOOP_START = 0;
		private const byte NAME_COMPRESSION_FILTER = 0x3F;
		private const byte NAME_COMPRESSION_FLAGS = 0xC0;
		private const int OPCODE_IQUERY = 0x0800;
		private const int OPCODE_MASK = 0x7800;
		private const int OPCODE_QUERY = 0x0000;
		private const int OPCODE_STATUS = 0x1000;
		private const int QCLASS_ANY = 255;
		private const int QCLASS_CH = 3;
		private const int QCLASS_CS = 2;
		private const int QCLASS_HS = 4;
		private const int QCLASS_IN = 1;
		private const int QR_MASK = 0x8000;
		private const int QR_QUERY = 0x0000;
		private const int QR_RESPONSE = 0x8000;
		private const int QTYPE_A = 1;
		private const int QTYPE_ANY = 255;
		private const int QTYPE_CNAME = 5;
		private const int QTYPE_MX = 15;
		private const int QTYPE_NS = 2;
		private const int RA_MASK = 0x0080;
		private const int RA_RECURSION_AVAILABLE = 0x0080;
		private const int RCODE_FORMAT_ERROR = 1;
		private const int RCODE_MASK = 0x000F;
		private const int RCODE_NAME_ERROR = 3;
		private const int RCODE_NO_ERROR = 0;
		private const int RCODE_NOT_IMPLEMENTED = 4;
		private const int RCODE_REFUSED = 5;
		private const int RCODE_SERVER_FAILURE = 2;
		private const int RD_MASK = 0x0100;
		private const int RD_RECURSION_DESIRED = 0x0100;
		private const int RECEIVE_STEP_TIMEOUT = 200;
		private const int RECEIVE_STEPS = 30;
		private const int SIZE_OF_DATA_FIELDS = 8;
		private const int SIZE_OF_HEADER = 12;
		private const int SIZE_OF_IP_ADDRESS = 4;
		private const int SIZE_OF_TTL = 4;
		private const int TC_MASK = 0x0200;
		private const int TC_TRUNCATION = 0x0200;

		#endregion

		#region Private static fields

		/// <summary>
		/// Used only by Test, which sends a live query to each listed server.
		/// </summary>
		private static readonly string[] DNS_FOR_TEST = new string[] { "10.39.4.12", "64.40.160.10", "64.40.160.15", "4.2.2.1", "4.2.2.2", "4.2.2.3", "4.2.2.4", "4.2.2.5", "4.2.2.6", "195.14.96.135", "212.216.172.222", "212.216.172.162", "212.216.172.62", "212.131.30.42", "212.216.112.112", "195.31.190.31", "194.243.154.62", "151.99.125.1", "151.99.125.3", "151.99.125.2", "151.99.250.2", "193.70.192.100", "195.210.91.100", "212.245.255.2", "212.245.158.66", "213.234.128.211", "213.234.132.130", "151.92.2.35", "195.110.128.1", "212.17.192.209", "194.20.8.1", "194.20.8.4", "212.34.224.132", "62.94.0.1", "62.94.0.2", "193.205.245.5", "193.205.245.8", "194.119.192.34", "151.197.0.38", "151.197.0.39", "151.202.0.84", "151.202.0.85", "151.203.0.84", "151.203.0.85", "199.45.32.37", "199.45.32.38", "199.45.32.40", "199.45.32.43", "206.124.64.1", "192.76.85.133", "208.67.222.222", "208.67.220.220", "220.233.167.31", "199.166.31.3", "66.93.87.2", "216.231.41.2", "216.254.95.2", "64.81.45.2", "64.81.111.2", "64.81.127.2", "64.81.79.2", "64.81.159.2", "66.92.64.2", "66.92.224.2", "66.92.159.2", "64.81.79.2", "64.81.159.2", "64.81.127.2", "64.81.45.2", "216.27.175.2", "66.92.159.2", "66.93.87.2", "199.2.252.10", "204.97.212.10", "204.117.214.10", "64.102.255.44", "128.107.241.185", "217.115.138.24", "216.87.84.209", "206.124.64.1", "205.166.226.38", "193.138.215.60" };

#pragma warning disable CS0169
		private static readonly string[] DNS_FOR_TEST_NOT_ALLOWED = new string[] { "212.131.30.42", "195.31.190.31", "195.110.128.1", "193.205.245.8", "216.87.84.209", "193.138.215.60" };
#pragma warning restore CS0169

		private static uint MESSAGE_ID = 0;

		#endregion
	}
}
