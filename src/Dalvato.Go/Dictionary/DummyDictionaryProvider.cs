/*
 * Stands in for a real provider by returning empty lists of strings and languages. The
 * culture-code lookup also writes a verbose trace. Instance is created lazily under a lock, so one
 * shared object is reused.
 */
using System.Collections.Generic;
using Dalvato.Go.Common.Localization;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
  internal sealed class DummyDictionaryProvider : IDictionaryItemsProvider, ILanguagesProvider
  {
    private static DummyDictionaryProvider _instance;
    private static readonly object _instanceSynchronization = new object();

    private DummyDictionaryProvider()
    {
    }

    public static DummyDictionaryProvider Instance
    {
      get
      {
        lock (_instanceSynchronization)
        {
          if (_instance == null)
          {
            _instance = new DummyDictionaryProvider();
          }

          return _instance;
        }
      }
    }

    #region IDictionaryItemsProvider Members ..........................................

    /// <summary>
    /// Declares culture-code keys, matching the web API provider.
    /// </summary>
    public DictionaryKeyTypeEnum DictionaryKeyType => DictionaryKeyTypeEnum.CultureCodeAsString;

    /// <summary>
    /// Returns an empty list for any id, whereas the web API provider throws for integer ids.
    /// </summary>
    public List<DictionaryItemEntry> GetStrings(int languageId)
    {
      return new List<DictionaryItemEntry>();
    }

    #endregion

    #region IDictionaryItemsProvider Members

    public List<DictionaryItemEntry> GetStrings(string cultureCode)
    {
      Tracer.Trace(TraceLevel.Verbose, this, "GetStrings(String cultureCode)", new object[] { cultureCode }, "Using dummy dictionary for " + cultureCode);
      return new List<DictionaryItemEntry>();
    }

    #endregion

    public List<LanguageEntry> GetLanguages()
    {
      return new List<LanguageEntry>();
    }
  }
}
