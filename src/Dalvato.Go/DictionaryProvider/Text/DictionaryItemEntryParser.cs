using System;
using System.Text.RegularExpressions;
using Dalvato.Go.Common.Localization;

namespace Dalvato.Go.DictionaryProvider.Text {
  public static class DictionaryItemEntryParser {

    /// <summary>
    /// AAAAAAAA Text
    /// </summary>
    public static readonly Regex MatchStringKeyLine = new Regex(@"^(?<key>\w{8}) (?<value>.*)$");

    /// <summary>
    /// key Text
    /// </summary>
    public static readonly Regex MatchIntegerKeyLineWithoutModule = new Regex(@"^(?<key>\d+) (?<value>.*)$");

    /// <summary>
    /// Module,key Text
    /// </summary>
    public static readonly Regex MatchIntegerKeyLineWithModule = new Regex(@"^(?<module>\d+),(?<key>\d+) (?<value>.*)$");

    /// <summary>
    /// "Namespace"."Key": "Value"
    /// </summary>
    public static readonly Regex MatchJsonNamespaceAndKey = new Regex(@"^\""(?<ns>.+)\""\.\""(?<key>.*)\"": *\""(?<value>.*)""$", RegexOptions.Compiled);

    /// <summary>
    /// Formats are tried in a fixed order and the first match wins. An 8-digit numeric key such as
    /// "12345678 Text" also fits \w{8}, so it becomes a text key, not an integer key. Returns null
    /// when no format matches.
    /// </summary>
    public static DictionaryItemEntry? GetStringKeyDictionaryItem(string line) {
      // 1) try to match "namespace"."key": "value"
      var match = MatchJsonNamespaceAndKey.Match(line);
      if(match.Success)
        return DictionaryItemEntry.NewNamespaceAndKey(match.Groups["ns"].Value, match.Groups["key"].Value, match.Groups["value"].Value);

      // 2) try to match product string key format: AAAAAAAA
      match = MatchStringKeyLine.Match(line);
      if(match.Success)
        return DictionaryItemEntry.NewTextKeyOnly(match.Groups["key"].Value, match.Groups["value"].Value);

      // 3) try to match GO integer key format with module: Module,Key
      match = MatchIntegerKeyLineWithModule.Match(line);
      if(match.Success) {
        // Convert.ToInt32 throws OverflowException for digit runs beyond int range; the regexes do
        // not bound the length.
        int module = Convert.ToInt32(match.Groups["module"].Value);
        int key = Convert.ToInt32(match.Groups["key"].Value);
        return DictionaryItemEntry.NewModuleAndKey(module, key, match.Groups["value"].Value);
      }

      // 4) try to match GO integer key format without module: Key
      match = MatchIntegerKeyLineWithoutModule.Match(line);
      if(match.Success) {
        int key = Convert.ToInt32(match.Groups["key"].Value);
        // A missing module is passed as null, so integer keys without a module stay distinct from
        // those with one.
        return DictionaryItemEntry.NewModuleAndKey(null, key, match.Groups["value"].Value);
      }

      return null;
    }

  }
}
