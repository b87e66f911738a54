/*
 * Gives the rest of the application one static entry point for translated labels and for language
 * or culture lookups. Label methods check DictionaryConfig.ShowLabelCode first. They then fetch
 * the culture's dictionary from the Dictionaries cache, falling back to the parent culture when it
 * is missing or empty, and finally use the caller's fallback or a generated label code. A flag
 * stored in CallContext records that a dictionary or language load failed. After that, most
 * methods skip loading for the rest of that logical call and return defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;

using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
  public static class DictionaryFacade
  {
    /// <summary>
    /// Placeholder used in label codes when no module id is given.
    /// </summary>
    const string NO_MODULE = "_";

    /// <summary>
    /// Cached in current call context: avoid repeating operations within the same request
    /// </summary>
    private const string CallContextKeyDictionaryLoadFailedOnceForCurrentRequest = "DictionaryLoadFailedOnceOnCurrentRequest";
    /// <summary>
    /// Reads false when nothing is stored. Any assignment stores true, so within one call context
    /// the flag can only be raised.
    /// </summary>
    private static bool DictionaryLoadFailedOnceForCurrentRequest
    {
      get
      {
        return (bool?)CallContext.GetData(CallContextKeyDictionaryLoadFailedOnceForCurrentRequest) ?? false;
      }
      set
      {
        CallContext.SetData(CallContextKeyDictionaryLoadFailedOnceForCurrentRequest, true);
      }
    }

    public static List<Language> Languages
    {
      get
      {
        try
        {
          if (!DictionaryLoadFailedOnceForCurrentRequest)
          {
            // Returns null instead of the list once a failure has been recorded, and also when
            // loading the languages throws.
            return Dalvato.Go.Dictionary.Languages.Instance.Items;
          }
        }
        catch
        {
          DictionaryLoadFailedOnceForCurrentRequest = true;
        }

        return null;
      }
    }

    public static void ClearDictionaryCache()
    {
      Dictionaries.Instance.ClearCache();
    }

    /// <summary>
    /// Falls back to "en-GB" when loading is blocked, the id is unknown, its culture is not listed,
    /// or a lookup throws.
    /// </summary>
    public static string GetCultureCodeFromLanguageId(int languageId)
    {
      const string defaultCultureCode = "en-GB";

      var cultureCode = defaultCultureCode;

      try
      {
        if (!DictionaryLoadFailedOnceForCurrentRequest)
        {
          Languages languages = Dalvato.Go.Dictionary.Languages.Instance;

          if (languages.Exists(languageId))
          {
            Language lang = languages.Item(languageId);

            // Both checks are needed because a language id can exist without a matching culture
            // entry.
            if (Cultures.Instance.Exists(lang))
            {
              cultureCode = Cultures.Instance.Item(lang).CultureCode;
            }
          }
        }
      }
      catch (Exception ex)
      {
        DictionaryLoadFailedOnceForCurrentRequest = true;
        Tracer.Trace(TraceLevel.Error, typeof(DictionaryFacade), "GetCultureCodeFromLanguageID(Int32)", new object[] { languageId }, "Error", ex);
      }

      return cultureCode;
    }

    public static Culture GetDefaultCulture()
    {
      try
      {
        // Does not consult the failure flag. Any exception is traced and null is returned.
        return Cultures.Instance.Item("en-GB");
      }
      catch (Exception ex)
      {
        Tracer.Trace(TraceLevel.Error, typeof(DictionaryFacade), "GetDefaultCulture", null, "Error", ex);
        return null;
      }
    }

    public static Language GetDefaultLanguage()
    {
      try
      {
        if (!DictionaryLoadFailedOnceForCurrentRequest)
        {
          const int defaultLanguageId = 44;

          Languages instance = Dalvato.Go.Dictionary.Languages.Instance;

          // Prefers id 44. Without it, returns the first language, or null when the list is empty.
          return instance.Exists(defaultLanguageId) ? instance.Item(defaultLanguageId) : instance.Items.FirstOrDefault();
        }
      }
      catch (Exception ex)
      {
        DictionaryLoadFailedOnceForCurrentRequest = true;
        Tracer.Trace(TraceLevel.Error, typeof(DictionaryFacade), "GetDefaultLanguage", null, "Error", ex);
      }

      return null;
    }

    public static string WithKeyOnly(string cultureCode, int key, string fallback)
    {
      // With label codes switched on, no dictionary is loaded and the code itself is returned.
      if (DictionaryConfig.Instance.ShowLabelCode)
      {
        return TranslationHelper.Inject(GetLabelCode(cultureCode, null, key.ToString()));
      }

      var dictionary = GetDictionaryOrParent(cultureCode);

      if (dictionary != null && dictionary.LabelExists(key))
      {
        return TranslationHelper.Inject(dictionary.GetLabel(key));
      }

      // A missing label uses the caller's fallback, or the label code when the fallback is null,
      // e.g. "#fr-FR#_#345#".
      return fallback ?? TranslationHelper.Inject(GetLabelCode(cultureCode, null, key.ToString()));
    }

    public static string WithModuleAndKey(string cultureCode, int moduleId, int key, string fallback = null)
    {
      if (DictionaryConfig.Instance.ShowLabelCode)
      {
        return TranslationHelper.Inject(GetLabelCode(cultureCode, moduleId, key.ToString()));
      }

      var dictionary = GetDictionaryOrParent(cultureCode);

      if (dictionary != null && dictionary.LabelExists(moduleId, key))
      {
        return TranslationHelper.Inject(dictionary.GetLabel(moduleId, key));
      }

      // Example: culture "fr-FR", module 12 and key 345, with no label and no fallback, give
      // "#fr-FR#12#345#" passed through Inject.
      return fallback ?? TranslationHelper.Inject(GetLabelCode(cultureCode, moduleId, key.ToString()));
    }

    public static string WithNamespaceAndKey(string cultureCode, string @namespace, string key, string fallback)
    {
      if (DictionaryConfig.Instance.ShowLabelCode)
      {
        // Unlike the other label methods, this returns the quoted pair without Inject. For
        // example, namespace ns and key title give "ns"."title" with the quotes.
        return $"\"{@namespace}\".\"{key}\"";
      }

      var dictionary = GetDictionaryOrParent(cultureCode);

      if (dictionary != null && dictionary.LabelExists(@namespace, key))
      {
        return TranslationHelper.Inject(dictionary.GetLabel(@namespace, key));
      }

      // The generated code joins namespace and key with a dot under the "_" module, e.g.
      // "#fr-FR#_#ns.title#".
      return fallback ?? TranslationHelper.Inject(GetLabelCode(cultureCode, null, @namespace + "." + key));
    }

    public static string WithStringCode(string cultureCode, string labelId, string fallback)
    {
      if (DictionaryConfig.Instance.ShowLabelCode)
      {
        return TranslationHelper.Inject(GetLabelCode(cultureCode, null, labelId));
      }

      var dictionary = GetDictionaryOrParent(cultureCode);

      if (dictionary != null && dictionary.LabelExists(labelId))
      {
        return TranslationHelper.Inject(dictionary.GetLabel(labelId));
      }

      return fallback ?? TranslationHelper.Inject(GetLabelCode(cultureCode, null, labelId));
    }

    public static string WithEntry(string cultureCode, TranslationEntry entry, string fallback = null)
    {
      // A non-empty Untranslated text replaces any fallback argument.
      if (!string.IsNullOrEmpty(entry.Untranslated))
      {
        fallback = entry.Untranslated;
      }

      // Selection order is namespace with TextKey, then module with Key, then Key alone.
      if (entry.Namespace != null)
      {
        return WithNamespaceAndKey(cultureCode, entry.Namespace, entry.TextKey, fallback);
      }
      else if (entry.Module != null)
      {
        return WithModuleAndKey(cultureCode, (int)entry.Module, entry.Key, fallback);
      }
      else
      {
        return WithKeyOnly(cultureCode, entry.Key, fallback);
      }
    }

    /// <summary>
    /// Returns 44 unless the culture or its parent is listed, and does not check the failure flag.
    /// Lookup errors are traced with the culture code sanitized before logging.
    /// </summary>
    public static int GetLanguageIDFromCulture(string cultureCode)
    {
      const int defaultLanguageId = 44;

      int languageId = defaultLanguageId;

      try
      {
        if (Cultures.Instance.Exists(cultureCode))
        {
          languageId = Cultures.Instance.Item(cultureCode).LanguageId;
        }
        else if (Cultures.Instance.ParentExists(cultureCode))
        {
          languageId = Cultures.Instance.ParentItem(cultureCode).LanguageId;
        }
      }
      catch (Exception ex)
      {
        string sanitizedCultureCode = Tracer.SanitizeForLog(cultureCode);
        Tracer.Trace(TraceLevel.Error, typeof(DictionaryFacade), "GetLanguageIDFromCulture(String cultureCode)", new object[] { sanitizedCultureCode }, "Null or missing culture: '" + sanitizedCultureCode + "'.", ex);
      }

      return languageId;
    }

    private static Dictionary GetDictionaryOrParent(string cultureCode)
    {
      Dictionary ret = null;

      try
      {
        if (!DictionaryLoadFailedOnceForCurrentRequest)
        {
          ret = Dictionaries.Instance.Item(cultureCode);

          // If "fr-FR" loads zero items, the dictionary of its parent culture is used instead,
          // provided Cultures lists one.
          if (ret == null || ret.ItemsCount == 0)
          {
            if (Cultures.Instance.ParentExists(cultureCode))
            {
              ret = Dictionaries.Instance.Item(Cultures.Instance.ParentItem(cultureCode).CultureCode);
            }
          }
        }
      }
      catch (Exception)
      {
        // A failure sets the flag, so later label calls in the same request go straight to their
        // fallbacks.
        DictionaryLoadFailedOnceForCurrentRequest = true;
        return null;
      }
      return ret;
    }

    /// <summary>
    /// Produces "#culture#module#key#", with "_" standing in for a missing module.
    /// </summary>
    private static string GetLabelCode(string cultureCode, int? moduleId, string labelKey)
    {
      return "#" + cultureCode + "#" + (moduleId.HasValue ? moduleId.ToString() : NO_MODULE) + "#" + labelKey + "#";
    }
  }
}
