namespace Dalvato.Go.BusinessObjects
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Common.DataTypes;
  using Common.Helpers;
  using Recipients;

  /// <summary>
  /// Implements a simplified Recipient List.
  /// </summary>
  public struct SimplifiedRoutingList
  {
    /// <summary>
    /// Gets a list of entries.
    /// </summary>
    public ReadOnlyList<SimplifiedRouting> Entries { get; }

    /// <summary>
    /// Validates.
    /// </summary>
    public static string Validate(string text, string cultureCode, RecipientValidationType? validationType = null)
    {
      // Entries are trimmed before validation; each non-null result is an error message, and a
      // valid input produces null.
      var parsed = text
        .Split(';')
        .Select(s => s.Trim())
        .Select(s => SimplifiedRouting.Validate(s, cultureCode, validationType))
        .Where(e => e != null)
        .ToList();

      // A null return means every entry passed; otherwise the errors are joined one per line.
      return parsed.Count == 0 ? null : StringHelper.Listing(parsed, "\n");
    }

    /// <summary>
    /// Instantiates a Simplified Routing table from a text.
    /// </summary>
    public SimplifiedRoutingList(string text)
    {
      List<SimplifiedRouting> items = text
        .Split(';')
        .Where(e => SimplifiedRouting.Validate(e.Trim(), string.Empty, null) == null)
        .Select( e => new SimplifiedRouting( e.Trim() ) )
        .ToList();

      Entries = new ReadOnlyList<SimplifiedRouting>(items);
    }
  }
}
