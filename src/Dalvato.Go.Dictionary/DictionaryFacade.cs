/*
 * Public entry point for localized texts. Each lookup method returns a label code when the
 * config's ShowLabelCode is set. Otherwise it fetches the culture's Dictionary through the
 * Dictionaries cache, switching to the parent culture's dictionary when the requested one has no
 * entries. A found label is passed through Inject. A missing label gives the caller's fallback or,
 * without one, a label code such as "#it-IT#5#12#". The culture and language helpers map between
 * culture codes and language IDs through the Cultures and Languages singletons; they trace any
 * exception and return a fixed default or null instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
    public static class DictionaryFacade
    {
        /// <summary>
        /// Returns the singleton's own list, not a copy, so changes made by callers affect every
        /// later lookup.
        /// </summary>
        public static List<Culture> Cultures
        {
            get { return Dalvato.Go.Dictionary.Cultures.Instance.Items; }
        }

        public static string DataSource
        {
            get { return DictionaryConfig.Instance.DataSource; }
        }

        public static List<Language> Languages
        {
            get { return Dalvato.Go.Dictionary.Languages.Instance.Items; }
        }
        
        /// <summary>
        /// Fills the module slot of a label code when there is no module, as in "#en-GB#_#12#".
        /// </summary>
        private const string NO_MODULE = "_";

        #region Public Methods

        public static void ClearDictionaryCache()
        {
            Dictionaries.Instance.ClearCache();
        }

        /// <param name="languageId"></param>
        /// <returns></returns>        
        public static string GetCultureCodeFromLanguageID(int languageId)
        {
            // Returned when the ID is unknown, when the language has no configured culture, or
            // when a lookup throws.
            string cultureCode = "en-GB";
            try
            {
                if (Dalvato.Go.Dictionary.Languages.Instance.Exists(languageId))
                {
                    Language language = Dalvato.Go.Dictionary.Languages.Instance.Item(languageId);
                    if (Dalvato.Go.Dictionary.Cultures.Instance.Exists(language))
                    {
                        cultureCode = Dalvato.Go.Dictionary.Cultures.Instance.Item(language).CultureCode;
                    }
                }
            }
            catch (Exception x)
            {
                Tracer.Trace(TraceLevel.Error, typeof(DictionaryFacade), "GetCultureCodeFromLanguageID(Int32)", new object[] { languageId }, 
                    "Error", x);
            }
            return cultureCode;
        }

        /// <returns></returns>
        public static Culture GetDefaultCulture()
        {
            try
            {
                // Item throws when "en-GB" is not configured; the exception is traced and turned
                // into null.
                return Dalvato.Go.Dictionary.Cultures.Instance.Item("en-GB");
            }
            catch (Exception x)
            {
                Tracer.Trace(TraceLevel.Error, typeof(DictionaryFacade), "GetDefaultCulture()", null, "Error", x);
                return null;
            }
        }

        /// <returns></returns>
        public static Language GetDefaultLanguage()
        {
            try
            {
                // Uses language ID 44 when present, otherwise the first language in the list, or
                // null when the list is empty.
                return Dalvato.Go.Dictionary.Languages.Instance.Exists(44) ?
                    Dalvato.Go.Dictionary.Languages.Instance.Item(44) :
                    Dalvato.Go.Dictionary.Languages.Instance.Items.FirstOrDefault();
            }
            catch (Exception x)
            {
                Tracer.Trace(TraceLevel.Error, typeof(DictionaryFacade), "GetDefaultLanguage()", null, "Error", x);
                return null;
            }
        }

        /// <param name="cultureCode"></param>
        /// <returns></returns>
        public static Dalvato.Go.Dictionary.Dictionary GetDictionary(string cultureCode)
        {
            return Dictionaries.Instance.Item(cultureCode);
        }

        /// <summary>
        /// Retrive a text with key and cultureCode, the fallback parameter substitue the text if the cultureCode 
        /// is not valid or if the key doesn't exist in dictionary.
        /// </summary>
        /// <param name="cultureCode"></param>
        /// <param name="key"></param>
        /// <param name="fallback"></param>
        /// <returns></returns>
        public static string WithKeyOnly(string cultureCode, int key, string fallback = null)
        {
            // When this is set, no dictionary is loaded and the caller always gets the code, for
            // example "#en-GB#_#12#" for key 12.
            if (DictionaryConfig.Instance.ShowLabelCode)
            {
                return GetLabelCode(cultureCode, null, key.ToString()).Inject();
            }

            Dalvato.Go.Dictionary.Dictionary dictionary = GetDictionaryOrParent(cultureCode);

            if (dictionary.LabelExists(key))
            {
                return dictionary.GetLabel(key).Inject();
            }

            // An empty-string fallback is returned as it is; only null falls through to the label
            // code.
            return fallback ?? GetLabelCode(cultureCode, null, key.ToString()).Inject();
        }

        /// <summary>
        /// Retrive a text with labelId and cultureCode, the fallback parameter substitue the text if the cultureCode 
        /// is not valid or if the key doesn't exist in dictionary.
        /// </summary>
        /// <param name="cultureCode"></param>
        /// <param name="labelId"></param>
        /// <param name="fallback"></param>
        /// <returns></returns>
        public static string WithStringCode(string cultureCode, string labelId, string fallback = null)
        {
            if (DictionaryConfig.Instance.ShowLabelCode)
            {
                return GetLabelCode(cultureCode, null, labelId).Inject();
            }

            Dalvato.Go.Dictionary.Dictionary dictionary = GetDictionaryOrParent(cultureCode);

            // labelId is looked up as a text-only key, so it also finds namespace entries stored
            // with a null namespace.
            if (dictionary.LabelExists(labelId))
            {
                return dictionary.GetLabel(labelId).Inject();
            }

            return fallback ?? GetLabelCode(cultureCode, null, labelId).Inject();
        }
        
        /// <param name="cultureCode"></param>
        /// <param name="moduleId"></param>
        /// <param name="key"></param>
        /// <param name="fallback"></param>
        /// <returns></returns>
        public static string WithModuleAndKey(string cultureCode, int moduleId, int key, string fallback = null)
        {
            if (DictionaryConfig.Instance.ShowLabelCode)
            {
                return GetLabelCode(cultureCode, moduleId, key.ToString()).Inject();
            }

            Dalvato.Go.Dictionary.Dictionary dictionary = GetDictionaryOrParent(cultureCode);

            if (dictionary.LabelExists(moduleId, key))
            {
                return dictionary.GetLabel(moduleId, key).Inject();
            }
            
            return fallback ?? GetLabelCode(cultureCode, moduleId, key.ToString()).Inject();
        }

        // mette insieme il nome dell'argomento con quello del campo (o operazione) di riferimento

        /// <param name="cultureCode"></param>
        /// <param name="namespace"></param>
        /// <param name="key"></param>
        /// <param name="fallback"></param>
        /// <returns></returns>
        public static string WithNamespaceAndKey(string cultureCode, string @namespace, string key, string fallback = null  )
        {
            if (DictionaryConfig.Instance.ShowLabelCode)
            {
                // Unlike the other lookups, this code form skips Inject and leaves out the
                // culture: namespace "ui" and key "ok" give "ui"."ok" with each part in double
                // quotes.
                return "\"" + @namespace + "\".\"" + key + "\"";
            }

            Dalvato.Go.Dictionary.Dictionary dictionary = GetDictionaryOrParent(cultureCode);

            if (dictionary.LabelExists(@namespace, key))
            {
                return dictionary.GetLabel(@namespace, key).Inject();
            }

            // Example: namespace "ui", key "ok" and culture "it-IT" with no fallback give
            // "#it-IT#_#ui.ok#".
            return fallback ?? GetLabelCode(cultureCode, null, @namespace + "." + key).Inject();
        }

        /// <param name="cultureCode"></param>
        /// <param name="entry"></param>
        /// <param name="fallback"></param>
        /// <returns></returns>
        public static string WithEntry(this string cultureCode, TranslationEntry entry, string fallback = null)
        {
            // A non-empty Untranslated text replaces any fallback the caller passed.
            if (!string.IsNullOrEmpty(entry.Untranslated))
            {
                fallback = entry.Untranslated;
            }

            // Precedence: a namespace wins over a module, and the plain key is used only when
            // neither is set. An empty namespace still counts as set.
            if (entry.Namespace != null)
            {
                return WithNamespaceAndKey(cultureCode, entry.Namespace, entry.TextKey, fallback);
            }

            if (entry.Module.HasValue)
            {
                return WithModuleAndKey(cultureCode, entry.Module.Value, entry.Key, fallback);
            }

            return WithKeyOnly(cultureCode, entry.Key, fallback);
        }

        /// <summary>
        /// The text of a module label, as the pages and the Web API ask for it.
        /// </summary>
        public static string GetDictionaryItem(string cultureCode, int moduleId, int labelId)
        {
            return WithModuleAndKey(cultureCode, moduleId, labelId);
        }

        public static string GetDictionaryItem(string cultureCode, TranslationEntry entry)
        {
            // No fallback is passed, so only the entry's Untranslated text or the label code can
            // replace a missing text.
            return WithEntry(cultureCode, entry);
        }
        
        /// <summary>
        /// Returns languageId associated with culture, for example 'it' = 22
        /// </summary>
        /// <param name="cultureCode"></param>
        /// <returns></returns>
        public static int GetLanguageIDFromCulture(string cultureCode)
        {
            // Returned for an unknown code with no configured parent, or when a lookup throws.
            int languageId = 44;
            try
            {
                if (Dalvato.Go.Dictionary.Cultures.Instance.Exists(cultureCode))
                {
                    languageId = Dalvato.Go.Dictionary.Cultures.Instance.Item(cultureCode).LanguageId;
                }
                else if (Dalvato.Go.Dictionary.Cultures.Instance.ParentExists(cultureCode))
                {
                    // Example: if "en-GB" is the first configured code starting with "en", then
                    // "en-AU" resolves to en-GB's language ID.
                    languageId = Dalvato.Go.Dictionary.Cultures.Instance.ParentItem(cultureCode).LanguageId;
                }
            }
            catch (Exception x)
            {
                Tracer.Trace(TraceLevel.Error, typeof(DictionaryFacade), "GetLanguageIDFromCulture(String cultureCode)",
                    new object[]{cultureCode}, 
                    "Null or missing culture: '" + cultureCode + "'.", x);
            }
            return languageId;
        }
        #endregion
        #region Private Methods
        
        private static Dalvato.Go.Dictionary.Dictionary GetDictionaryOrParent(string cultureCode)
        {
            Dalvato.Go.Dictionary.Dictionary dictionary = Dictionaries.Instance.Item(cultureCode);

            // Return dictionary if it isn't empty or there aren't parent culture availabe
            if (dictionary.ItemsCount == 0 && Dalvato.Go.Dictionary.Cultures.Instance.ParentExists(cultureCode))
            {
                // The parent is the first configured culture that shares the first two letters.
                // Its dictionary is loaded and cached as well, so one miss can fill two cache
                // slots. If the parent's dictionary is also empty, it is returned anyway.
                dictionary = Dictionaries.Instance.Item(Dalvato.Go.Dictionary.Cultures.Instance.ParentItem(cultureCode).CultureCode);
            }

            return dictionary;
        }

        private static string GetLabelCode(string cultureCode, int? moduleId, string labelKey)
        {
            // The code has the form "#culture#module#key#" with "_" for no module. A null culture
            // leaves the first slot empty and gives "##_#12#".
            return  "#" + cultureCode + "#" + (moduleId == null ? NO_MODULE : moduleId.ToString()) + "#" + labelKey + "#";
        }
        #endregion
    }
}
