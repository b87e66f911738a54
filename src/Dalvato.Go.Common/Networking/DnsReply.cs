/*
 * Holds one decoded DNS resource record: its type and class codes, either an IPv4 address or a
 * referenced name, the owner name, and which reply section it came from.
 */
using System.Net;

namespace Dalvato.Go.Common.Networking
{
	/// <summary>
	///     Represents a DNS reply
	/// </summary>
	public sealed class DnsReply
	{
		#region Properties

		public uint AClass { get; set; }

		public IPAddress Address { get; set; }

		public uint AType { get; set; }

		public string FieldReference { get; set; }

		public string FoundReference { get; set; }

		public DnsReplyType Type { get; set; }

		#endregion

		#region Public overrides

		public override string ToString()
		{
			string dataToString = "Type:" + AType.ToString() + " ";
			dataToString += "Class:" + AClass.ToString() + " ";
			// Address takes priority over FoundReference. When neither is set, the output reads
			// "Data unknown".
			if (Address != null)
			{
				dataToString += "IP:" + (Address?.ToString() + " ");
			}
			else if (FoundReference != null)
			{
				dataToString += "FoundRef:" + FoundReference + " ";
			}
			else
			{
				dataToString += "Data unknown ";
			}

			if (FieldReference != null)
			{
				dataToString += "FieldRef:" + FieldReference + " ";
			}
			// The section type comes last, with no trailing space.
			dataToString += Type.ToString();

			return dataToString;
		}

		#endregion
	}
}
