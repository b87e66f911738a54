/*
 * Holds the labels for one culture in a Hashtable keyed by strings that GenerateKey builds from
 * each entry's type, module, label ID, namespace and text key. The constructor asks the configured
 * items provider for the entries. Depending on the provider's key type, it asks either by culture
 * code or by the language ID that Cultures maps the code to, and it records every namespace it
 * sees. Lookups rebuild a key through the same GenerateKey, so LabelExists and GetLabel find an
 * entry only if it was stored under the same key shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.Localization;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
    public sealed class Dictionary
    {
        #region Properties
        public readonly Hashtable Labels;

        public int ItemsCount
        {
            get
            {
                return this.Labels.Count;
            }
        }
        #endregion

        #region Methods

        /// <param name="nameSpace"></param>
        /// <returns></returns>
        public IEnumerable<DictionaryItemEntry> GetEntries(string nameSpace)
        {
            // Namespaces are compared with ordinal string equality, so a null nameSpace matches
            // entries whose Namespace is null. Values that are not DictionaryItemEntry are
            // filtered out.
            return from d in Labels.Values.OfType<DictionaryItemEntry>() where d.Namespace == nameSpace select d;
        }


        /// <param name="moduleId"></param>
        /// <param name="labelId"></param>
        /// <returns></returns>
        public string GetLabel(int moduleId, int labelId)
        {
            // A missing key yields null from the Hashtable, and reading Text from null throws
            // NullReferenceException. Callers therefore check LabelExists first, as
            // DictionaryFacade does.
            return ((DictionaryItemEntry)this.Labels[Key(moduleId, labelId)]).Text;
        }

        /// <param name="labelId"></param>
        /// <returns></returns>
        public string GetLabel(int labelId)
        {
            return ((DictionaryItemEntry)this.Labels[Key(null, labelId)]).Text;
        }

        /// <param name="labelKey"></param>
        /// <returns></returns>
        public string GetLabel(string labelKey)
        {
            return ((DictionaryItemEntry)this.Labels[Key(labelKey)]).Text;
        }

        /// <param name="namespace"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetLabel(string @namespace, string key)
        {
            return ((DictionaryItemEntry)this.Labels[Key(@namespace, key)]).Text;
        }

        /// <returns></returns>
        public IEnumerable<string> GetNamespaces()
        {
            // Returns the internal list itself, in the order namespaces were introduced: first
            // those from DictionaryNamespaces, then any new ones found in entries.
            return _namespaces;
        }
        
        /// <param name="moduleId"></param>
        /// <param name="labelId"></param>
        /// <returns></returns>
        public bool LabelExists(int moduleId, int labelId)
        {
            return this.Labels.ContainsKey(Key(moduleId, labelId));
        }

        /// <param name="labelId"></param>
        /// <returns></returns>
        public bool LabelExists(int labelId)
        {
            return this.Labels.ContainsKey(Key(null, labelId));
        }

        /// <param name="labelKey"></param>
        /// <returns></returns>
        public bool LabelExists(string labelKey)
        {
            return this.Labels.ContainsKey(Key(labelKey));
        }

        /// <param name="namespace"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool LabelExists(string @namespace, string key)
        {
            return this.Labels.ContainsKey(Key(@namespace, key));
        }
        #endregion
        #region Constructors

        readonly List<string> _namespaces = new List<string>();

        internal Dictionary(string cultureCode)
        {
            this.Labels = new Hashtable();
            
            IDictionaryItemsProvider detailsProvider = DictionaryItemsProviderFactory.GetDictionaryItemsProvider();

            List<DictionaryItemEntry> texts = null;
            if (detailsProvider.DictionaryKeyType == DictionaryKeyTypeEnum.CultureCodeAsString)
            {
                texts = detailsProvider.GetStrings(cultureCode);
            }
            else
            {
                int? languageId = null;
                // When the code is not configured, languageId stays null, texts stays null, and
                // the dictionary ends up empty.
                if (Cultures.Instance.Exists(cultureCode))
                {
                    languageId = Cultures.Instance.Item(cultureCode).LanguageId;
                }
                if (languageId != null)
                {
                    texts = detailsProvider.GetStrings(languageId.Value);
                }
            }
            // This is set before the early return, so an empty dictionary still gets a creation
            // time, which Dictionaries uses to choose what to evict.
            CreationDateTime = DateTime.Now;
            if (texts == null)
            {
                return;
            }

            //Init namespaces
            foreach (string ns in DictionaryNamespaces.GetAllNamespaces())
            {
                // Known namespaces are added only when the provider returned a list, even an empty
                // one.
                this.IntroduceNamespace(ns);
            }

            //Parse the string list and fill the dictionary
            foreach (DictionaryItemEntry entry in texts)
            {
                if (entry.Type == DictionaryItemEntry.DictionaryItemType.NamespaceAndKey)
                {
                    var ns = entry.Namespace;
                    this.IntroduceNamespace(ns);
                }
                try
                {
                    // Hashtable.Add throws on a duplicate key, and GenerateKey throws on an
                    // unknown entry type. The empty catch drops either entry, so the first entry
                    // with a given key wins.
                    this.Labels.Add(this.GenerateKey(entry), entry);
                }
                catch
                {}
            }
        }

        /// <summary>
        /// Date and time of dictionary creation.
        /// </summary>
        internal DateTime CreationDateTime { get;  } 

        #region private methods

        private string GenerateKey(DictionaryItemEntry entry)
        {
            switch (entry.Type)
            {
                case DictionaryItemEntry.DictionaryItemType.ModuleAndKey:
                    if (!entry.ModuleId.HasValue)
                    {
                        // Example: module 5 and label 12 give "KEY_5_N12"; label 12 with no module
                        // gives "KEY_N12".
                        return "KEY_N" + entry.LabelId;
                    }
                    return "KEY_" + entry.ModuleId.Value + "_N" + entry.LabelId;
                case DictionaryItemEntry.DictionaryItemType.NamespaceAndKey:
                    // A null namespace maps to "/", so a namespace entry with text key "x" and no
                    // namespace gets "KEY_/_Nx", the same key as a text-only entry with key "x".
                    return "KEY_" + (entry.Namespace ?? "/")  + "_N" + entry.LabelKey;
                case DictionaryItemEntry.DictionaryItemType.TextKeyOnly:
                    return "KEY_/" + "_N" + entry.LabelKey;
                default:
                    throw new ArgumentOutOfRangeException("entry");
            }
        }

        private void IntroduceNamespace(string ns)
        {
            // Null namespaces are skipped, and duplicates are kept out with a linear Contains.
            if (ns != null && !this._namespaces.Contains(ns))
            {
                this._namespaces.Add(ns);
            }
        }

        private string Key(int? moduleId, int labelId)
        {
            // Builds a throwaway entry only to reuse GenerateKey, which keeps lookup keys in step
            // with the keys used when storing.
            return GenerateKey(DictionaryItemEntry.NewModuleAndKey(moduleId, labelId, ""));            
        }

        private string Key(string labelKey)
        {
            return GenerateKey(DictionaryItemEntry.NewTextKeyOnly(labelKey, ""));            
        }

        private string Key(string namespaceText, string labelKey)
        {
            return GenerateKey(DictionaryItemEntry.NewNamespaceAndKey(namespaceText, labelKey, ""));            
        }        
        #endregion
        #endregion
    }
}
