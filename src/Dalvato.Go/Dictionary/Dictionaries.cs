/*
 * Keeps a small process-wide cache of loaded Dictionary objects keyed by culture code, created on
 * first access to Instance. Item looks up the cache under a lock. On a miss it builds a Dictionary
 * for the culture, traces its item count, and stores it only when it holds items, first evicting
 * the entry with the oldest CreationDateTime if the cache is full. ClearCache empties the table
 * under the same lock that Item uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

using Dalvato.Go.Common.Localization;
using Dalvato.Go.Trace;
using Dalvato.Go.Localization;

namespace Dalvato.Go.Dictionary
{
  internal sealed class Dictionaries
  {
    private const short DEFAULT_MAX_DICTIONARIES_COUNT = 3;

    private static Dictionaries _instance;

    private readonly Hashtable _dictionaries;
    private readonly object _syncThreads;

    internal static Dictionaries Instance
    {
      get
      {
        // If the constructor throws, the exception is swallowed and null is returned, and the next
        // access tries again.
        if (_instance == null)
        {
          try
          {
            _instance = new Dictionaries();
          }
          catch
          {
          }
        }

        return _instance;
      }
    }

    private Dictionaries()
    {
      // With a limit of 3, at most three cultures stay cached. A value of zero or less would turn
      // caching off through IsCacheEnabled.
      MaxDictionariesCount = DEFAULT_MAX_DICTIONARIES_COUNT;
      _dictionaries = new Hashtable(MaxDictionariesCount);
      _syncThreads = new object();
    }

    private bool IsCacheEnabled
    {
      get { return (MaxDictionariesCount > 0); }
    }

    private short MaxDictionariesCount { get; set; }

    private short Count
    {
      get { return (short)_dictionaries.Count; }
    }

    /// <summary>
    /// For example "fr-FR" becomes "KEY_fr-FR", and a null code gives "KEY_".
    /// </summary>
    private static string Key(string cultureCode)
    {
      return string.Format("KEY_{0}", cultureCode);
    }

    /// <summary>
    /// Clears under _syncThreads, so it does not run concurrently with Item.
    /// </summary>
    internal void ClearCache()
    {
      lock (_syncThreads)
      {
        _dictionaries.Clear();
      }
    }

    internal Dictionary Item(string cultureCode)
    {
      string key = Key(cultureCode);

      lock (_syncThreads)
      {
        if (_dictionaries.ContainsKey(key))
        {
          return (Dictionary)_dictionaries[key];
        }
        else
        {
          // get dictionary from its provider
          var ret = new Dictionary(cultureCode);
          Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Dictionary),
                       string.Format("Dictionary {0} loaded, item count: {1}", cultureCode, ret.ItemsCount));

          if (IsCacheEnabled)
          {
            // Example: with "it", "fr" and "de" cached and "es" requested, Count equals 3, so the
            // entry with the earliest CreationDateTime is removed and "es" is then added, leaving
            // three.
            if (Count == MaxDictionariesCount)
            {
              object oldestDictionaryKey = null;
              DateTime oldestDictionaryDateTime = DateTime.MaxValue;

              foreach (object cacheKey in _dictionaries.Keys)
              {
                var cacheDictionary = (Dictionary)_dictionaries[cacheKey];
                DateTime creationDateTime = cacheDictionary.CreationDateTime;
                if (creationDateTime < oldestDictionaryDateTime)
                {
                  oldestDictionaryKey = cacheKey;
                  oldestDictionaryDateTime = creationDateTime;
                }
              }

              if (oldestDictionaryKey != null)
              {
                _dictionaries.Remove(oldestDictionaryKey);
              }
            }

            // A dictionary with no items is returned but not stored, so the next request for that
            // culture loads it again.
            if (ret.ItemsCount > 0)
            {
              _dictionaries.Add(key, ret);
            }
          }

          return ret;
        }
      }
    }
  }
}
