/*
 * Sorts text keys into dictionary namespaces by their leading characters and lists every namespace
 * name once.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Common.Localization
{
    public static class DictionaryNamespaces
    {
        private const String ParametersNamespace = "parameters";
        private const String AlarmsNamespace = "alarms";
        private const String ResourcesNamespace = "resources";
        private const String CommandsNamespace = "commands";
        private const string ExtraNamespace = "extra";
        private const string UnitsNamespace = "units";

        /// <summary>
        /// Keys shorter than 8 characters give null. A leading 'P' means parameters, checked before
        /// any prefix. Otherwise the first three characters decide. Example: "ALM00012" gives
        /// alarms, "STA00001" gives resources, "XYZ12345" gives extra, and "ALM1" gives null.
        /// </summary>
        public static string ComputeNamespace(String textKeyOnly)
        {
            if (textKeyOnly.Length < 8)
                return null;

            if (textKeyOnly[0] == (Char)'P')
                return ParametersNamespace;

            return textKeyOnly.Substring(0, 3)switch
            {
                "ALM" => AlarmsNamespace,
                "INP" => ResourcesNamespace,
                "STA" => ResourcesNamespace,
                "FNC" => CommandsNamespace,
                "VMU" => UnitsNamespace,
                _ => ExtraNamespace,
            };
        }

        /// <summary>
        /// Yields the six names in alphabetical order. "resources" appears once even though two
        /// prefixes map to it.
        /// </summary>
        public static IEnumerable<string> GetAllNamespaces()
        {
            yield return AlarmsNamespace;
            yield return CommandsNamespace;
            yield return ExtraNamespace;
            yield return ParametersNamespace;
            yield return ResourcesNamespace;
            yield return UnitsNamespace;
        }
    }
}
