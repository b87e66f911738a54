using Dalvato.Go.Common.Helpers;
using System.Linq;
using System.Reflection;

namespace Dalvato.Go.Common.Hardware
{
	/// <summary>
	/// This is a table exposing the Windows's 32-bit IP Routing tab
	/// </summary>
	public struct MIB_IPFORWARDTABLE
	{
		/// <summary>
		/// the number of elements in the routing table. 
		/// The actual number of MIB_IPFORWARDROW entries appended after 
		/// dwNumEntries may be less than the value returned in this field.
		/// </summary>
		public int dwNumEntries;
		/// <summary>
		/// The rows of the table, held as a fixed number of fields.
		/// </summary>
		public MIB_IPFORWARDROW tab000;
		public MIB_IPFORWARDROW tab001;
		public MIB_IPFORWARDROW tab002;
		public MIB_IPFORWARDROW tab003;
		public MIB_IPFORWARDROW tab004;
		public MIB_IPFORWARDROW tab005;
		public MIB_IPFORWARDROW tab006;
		public MIB_IPFORWARDROW tab007;
		public MIB_IPFORWARDROW tab008;
		public MIB_IPFORWARDROW tab009;
		public MIB_IPFORWARDROW tab010;
		public MIB_IPFORWARDROW tab011;
		public MIB_IPFORWARDROW tab012;
		public MIB_IPFORWARDROW tab013;
		public MIB_IPFORWARDROW tab014;
		public MIB_IPFORWARDROW tab015;
		public MIB_IPFORWARDROW tab016;
		public MIB_IPFORWARDROW tab017;
		public MIB_IPFORWARDROW tab018;
		public MIB_IPFORWARDROW tab019;
		public MIB_IPFORWARDROW tab020;
		public MIB_IPFORWARDROW tab021;
		public MIB_IPFORWARDROW tab022;
		public MIB_IPFORWARDROW tab023;
		public MIB_IPFORWARDROW tab024;
		public MIB_IPFORWARDROW tab025;
		public MIB_IPFORWARDROW tab026;
		public MIB_IPFORWARDROW tab027;
		public MIB_IPFORWARDROW tab028;
		public MIB_IPFORWARDROW tab029;
		/// <summary>
		/// Gives positional access to the row fields: index 0 maps to tab000 and 29 to tab029.
		/// </summary>
		public MIB_IPFORWARDROW GetTableRow(int idx)
		{
			MIB_IPFORWARDROW[] rows = new MIB_IPFORWARDROW[]{ tab000, tab001, tab002, tab003, tab004, tab005, tab006, tab007, tab008, tab009,
				tab010, tab011, tab012, tab013, tab014, tab015, tab016, tab017, tab018, tab019,
				tab020, tab021, tab022, tab023, tab024, tab025, tab026, tab027, tab028, tab029 };
			// An index outside 0..29 yields a default row instead of throwing. dwNumEntries is not
			// consulted, so rows past it are still returned.
			if (idx >= 0 && idx < rows.Length)
				return rows[idx];
			else
				return new MIB_IPFORWARDROW();
		}
	}

	public class RoutingCoords
	{

		private MIB_IPFORWARDROW _tableRow;
		public RoutingCoords(MIB_IPFORWARDROW tableRow)
		{
			_tableRow = tableRow;
		}

		public override string ToString()
		{
			// Emits one "[Name:value]" line for each public field of the row, each ended with
			// CRLF.
			FieldInfo[] fields = typeof(MIB_IPFORWARDROW).GetFields();
			FastStringBuilder sb = new FastStringBuilder();
			foreach (FieldInfo field in fields)
			{
				sb.Append("[");
				sb.Append(field.Name);
				sb.Append(":");
				sb.Append(field.GetValue(_tableRow).ToString());
				sb.Append("]");
				sb.Append("\r\n");
			}

			return sb.ToString();
		}

		public MIB_IPFORWARDROW TableRow
		{
			get { return _tableRow; }
			set { _tableRow = value; }
		}
	}
}
