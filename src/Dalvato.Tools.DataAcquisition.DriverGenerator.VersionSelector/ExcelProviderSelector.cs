/*
 * Enumerates installed OLE DB providers through the root enumerator, collects the SOURCES_NAME
 * value of each row, and returns the first one that matches, ignoring case, an entry of a fixed
 * provider list. The outer loop follows enumeration order, so the first installed match wins
 * rather than the latest version. An empty string means nothing matched or enumeration is not
 * implemented.
 */
using System.Collections.Generic;
using System.Data.OleDb;
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector
{
	public class ExcelProviderSelector
	{
		public static string GetExcelProviderString()
		{
			OleDbDataReader rootEnumerator;
			try
			{
				rootEnumerator = OleDbEnumerator.GetRootEnumerator();
			}
			catch (System.NotImplementedException)
			{
				// Mono has no OLE DB at all, so no provider is installed.
				return "";
			}
			var sourceTypes = new List<string>();
			while (rootEnumerator.Read())
			{
				for (int i = 0; i < rootEnumerator.FieldCount; i++)
				{
					if (rootEnumerator.GetName(i) == "SOURCES_NAME")
					{
						var value = rootEnumerator.GetValue(i).ToString();
						sourceTypes.Add(value);
					}
				}
			}
			foreach (var sourceType in sourceTypes)
			{
				foreach (string supportedOleProvider in GetSupportedOleProviders())
				{
					if (!string.Equals(sourceType, supportedOleProvider, System.StringComparison.CurrentCultureIgnoreCase))
					{
						continue;
					}

					return supportedOleProvider;
				}
			}
			return "";
		}

		internal static IEnumerable<string> GetSupportedOleProviders()
		{
			yield return "Microsoft.Jet.OLEDB.4.0";
			yield return "Microsoft.ACE.OLEDB.12.0";
			yield return "Microsoft.ACE.OLEDB.15.0";
		}
	}
}
