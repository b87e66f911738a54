using System;
using System.Collections;
using System.Collections.Generic;

using Dalvato.Go.Common.Localization;

namespace Dalvato.Go.Dictionary
{
  /// <summary>
  ///   Describes the collection of the available languages and provides an enumerator
  ///   and the method to retrieve an element of the collection by the id value.
  /// </summary>
  public sealed class Languages : IEnumerable
  {
    /// <summary>
    ///   One and only instance of the Languages class in the application.
    /// </summary>
    private static Languages _instance;

    private Hashtable _languageIdIndexes;
    private List<Language> _languages;

    /// <summary>
    /// Lazy creation without a lock; _instance is assigned only after loading succeeds, so a
    /// failure leaves it null and the next call retries.
    /// </summary>
    public static Languages Instance
    {
      get
      {
        if (_instance == null)
        {
          try
          {
            var newInstance = new Languages();
            newInstance.InitLocalCollection();
            _instance = newInstance;
          }
          catch
          {
            throw;
          }
        }

        return _instance;
      }
    }



    public List<Language> Items
    {
      get { return _languages; }
    }

    private Languages() { }

    #region Private methods ...........................................................

    /// <summary>
    /// Duplicate language ids from the backend are skipped; the first occurrence wins. The
    /// hashtable maps each id to its position in _languages.
    /// </summary>
    private void InitLocalCollection()
    {
      _languages = new List<Language>();
      _languageIdIndexes = new Hashtable();
      var provider = LanguagesProviderFactory.GetLanguagesProvider();

      // extremely less expensive than retrieving the dictionary
      List<LanguageEntry> languages = provider.GetLanguages();

      for (int i=0; i<languages.Count; i++)
      {
        LanguageEntry lang = languages[i];

        if (!_languageIdIndexes.Contains(lang.LanguageId))
        {
          // Language rejects ids below 1 and blank names, so one such entry aborts the whole load.
          _languages.Add(new Language(lang.LanguageId, lang.Name));
          _languageIdIndexes.Add(lang.LanguageId, _languages.Count - 1);
        }
      }
    }
    #endregion

    public bool Exists(int languageId)
    {
      return (_languageIdIndexes.ContainsKey(languageId));
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an unknown id; check Exists first.
    /// </summary>
    internal Language Item(int languageId)
    {
      object index = (_languageIdIndexes[languageId]);
      if (index == null)
      {
        throw new ArgumentOutOfRangeException();
      }
      else
      {
        var i = (int)index;
        return _languages[i];
      }
    }

    #region IEnumerable Members .......................................................

    public IEnumerator GetEnumerator()
    {
      return _languages.GetEnumerator();
    }

    #endregion
  }
}
