/*
 * Maps a text key to one of six fixed namespace names by its leading characters, and lists those
 * six names.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Common.Localization
{
	public static class DictionaryNamespaces
	{
		private const string AlarmsNamespace = "alarms";
		private const string CommandsNamespace = "commands";
		private const string ExtraNamespace = "extra";
		private const string ParametersNamespace = "parameters";
		private const string ResourcesNamespace = "resources";
		private const string UnitsNamespace = "units";

		public static string ComputeNamespace(string textKeyOnly)
		{
			// Keys under 8 characters give null, and a leading P wins before the prefix check, so
			// "PALM1234" gives parameters, "INP00012" gives resources and "XYZ12345" gives extra.
			if(textKeyOnly.Length < 8)
				return null;

			if(textKeyOnly[0] == 'P')
				return ParametersNamespace;

			switch(textKeyOnly.Substring(0, 3))
			{
				case "ALM":
					return AlarmsNamespace;
				case "INP":
					return ResourcesNamespace;
				case "STA":
					return ResourcesNamespace;
				case "FNC":
					return CommandsNamespace;
				case "VMU":
					return UnitsNamespace;
				default:
					return ExtraNamespace;
			}
		}

		public static IEnumerable<string> GetAllNamespaces()
		{
			// These are the same six values ComputeNamespace can return, in alphabetical order.
			yield return AlarmsNamespace;
			yield return CommandsNamespace;
			yield return ExtraNamespace;
			yield return ParametersNamespace;
			yield return ResourcesNamespace;
			yield return UnitsNamespace;
		}
	}
}
