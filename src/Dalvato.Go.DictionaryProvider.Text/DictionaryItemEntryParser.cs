namespace Dalvato.Go.DictionaryProvider.Text
{
    using System;
    using System.Text.RegularExpressions;
    using Dalvato.Go.Common.Localization;

    public static class DictionaryItemEntryParser
    {
        /// <summary>
        /// Parses a line from the dictionary, to check if a value is valid. The valid formats are:
        /// 0. "Namespace"."Key": "Value"
        /// 1. TEXTKEY Value (a key of 8 characters)
        /// 2. Module,Integer key Value form of the value
        /// 3. Integer key Value in form of the value
        /// </summary>
        /// <param name="line">The line of the file to verify.</param>
        /// <returns>
        /// A DictionaryItemEntry if the line was in a correct format; null otherwise
        /// </returns>
        /// <remarks>
        /// If it is a correct "textkey value" line then, the DictionaryItemEntry returned
        /// will only have a filled up "key" and "value" field. The fields for module
        /// and id will be null.
        /// 
        /// On the other hand, if it is format 2 or 3, then it will return a DictionaryItemEntry with
        /// all the three fields: module, key and value. In case format 3 is used then module will
        /// always be null.
        /// </remarks>
        public static DictionaryItemEntry? GetStringKeyDictionaryItem(string line)
        {
            // The namespace form is tried first because a line such as "ns"."key": "v" would
            // otherwise never reach the later patterns in a useful way; order of the checks
            // decides which format wins.
            Match match = MatchJsonNamespaceAndKey.Match(line);
            if (match.Success)
            {
                return DictionaryItemEntry.NewNamespaceAndKey(
                    match.Groups["ns"].Value,
                    match.Groups["key"].Value,
                    match.Groups["value"].Value);
            }

            // A key of exactly eight word characters is tried before the numeric forms, so a line
            // like "12345678 Text" is read as a text key, not as integer id 12345678.
            match = MatchStringKeyLine.Match(line);
            if (match.Success)
            {
                return DictionaryItemEntry.NewTextKeyOnly(
                    match.Groups["key"].Value,
                    match.Groups["value"].Value);
            }

            // The module form must be tested before the plain integer form; the plain pattern
            // would fail on "3,15 Text" anyway, but "3 Text" only matches here as id 3 with no
            // module.
            match = MatchIntegerKeyLineWithModule.Match(line);
            if (match.Success)
            {
                // The digit groups are unbounded, so a value above Int32.MaxValue makes
                // Convert.ToInt32 throw OverflowException rather than return null.
                int module = Convert.ToInt32(match.Groups["module"].Value);
                int key = Convert.ToInt32(match.Groups["key"].Value);

                return DictionaryItemEntry.NewModuleAndKey(
                    module,
                    key,
                    match.Groups["value"].Value);
            }

            match = MatchIntegerKeyLineWithoutModule.Match(line);
            if (match.Success)
            {
                int key = Convert.ToInt32(match.Groups["key"].Value);

                return DictionaryItemEntry.NewModuleAndKey(
                    null,
                    key,
                    match.Groups["value"].Value);
            }

            // An empty line or a header line such as "en-GB English" falls through to here when no
            // pattern matches.
            return null;
        }

        #region Some static RegularExpression delegates

        public static readonly Regex MatchIntegerKeyLineWithModule = new Regex(@"^(?<module>\d+),(?<key>\d+) (?<value>.*)$");
        public static readonly Regex MatchIntegerKeyLineWithoutModule = new Regex(@"^(?<key>\d+) (?<value>.*)$");
        public static readonly Regex MatchStringKeyLine = new Regex(@"^(?<key>\w{8}) (?<value>.*)$");
        /// <summary>
        /// Only this pattern is compiled; the value group must end right before a closing quote at
        /// the end of the line, so trailing text after the quote makes the match fail.
        /// </summary>
        public static readonly Regex MatchJsonNamespaceAndKey = new Regex(@"^\""(?<ns>.+)\""\.\""(?<key>.*)\"": *\""(?<value>.*)""$", RegexOptions.Compiled);

        #endregion Some static RegularExpression delegates

    }
}
