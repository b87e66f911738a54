/*
 * Serves as the empty provider for both dictionary items and languages, returning an empty list
 * from every method. Because it reports CultureCodeAsString, Dictionary calls GetStrings(string),
 * which traces the request. The resulting empty dictionary makes DictionaryFacade try the parent
 * culture and then fall back.
 */
using System.Collections.Generic;
using Dalvato.Go.Common.Localization;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
    internal sealed class DummyDictionaryProvider : IDictionaryItemsProvider, ILanguagesProvider
    {
        private static readonly object _instanceSynchronization = new object();
        private static DummyDictionaryProvider _instance;

        private DummyDictionaryProvider()
        {
        }

        public static DummyDictionaryProvider Instance
        {
            get
            {
                // Creation happens under the lock, so concurrent first calls still share one
                // instance.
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

        #region IDictionaryItemsProvider

        public DictionaryKeyTypeEnum DictionaryKeyType
        {
            get { return DictionaryKeyTypeEnum.CultureCodeAsString; }
        }

        public List<DictionaryItemEntry> GetStrings(int languageId)
        {
            return new List<DictionaryItemEntry>();
        }

        public List<DictionaryItemEntry> GetStrings(string cultureCode)
        {
            Tracer.Trace(TraceLevel.Debug, this, "GetStrings(String cultureCode)", new object[]{cultureCode}, 
                "Using dummy dictionary for " + cultureCode);
            return new List<DictionaryItemEntry>();
        }

        #endregion
        #region ILanguagesProvider

        public List<LanguageEntry> GetLanguages()
        {
            return new List<LanguageEntry>();
        }
        #endregion
    }
}
