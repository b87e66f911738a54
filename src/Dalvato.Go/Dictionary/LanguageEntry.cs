/*
 * Carries one language as returned by a provider: its id, display name and culture code.
 */
using Dalvato.Go.Presentation.Web;

namespace Dalvato.Go.Dictionary
{
  public struct LanguageEntry
  {
    /// <summary>
    /// Chains to this() so the struct is fully assigned before its auto-properties are set.
    /// </summary>
    public LanguageEntry(int languageId, string name, string cultureCode)
      : this()
    {
      LanguageId = languageId;
      Name = name;
      CultureCode = cultureCode;
    }

    internal int LanguageId { get; private set; }

    internal string Name { get; private set; }

    public string CultureCode { get; private set; }

    public override string ToString()
    {
      // For name "Italiano" and id 7 this yields "Italiano (7)".
      return string.Format("{0} ({1})", Name, LanguageId);
    }
  }
}
