using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
    /// <summary>
    /// Singleton view of the configured cultures, with case-insensitive lookup by code, lookup by
    /// language ID, and lookup of a parent by two-letter prefix.
    /// </summary>
    internal sealed class Cultures : IEnumerable
    {
        #region Local data

        private const string NullCultureMessage = "A null or empty culture code string was provided.";

        /// <summary>
        /// Keys are trimmed, upper-cased culture codes; values are indexes into Items.
        /// </summary>
        private Hashtable _keysIndexes;
        /// <summary>
        /// Keys are language IDs; values are indexes into Items, so each language maps to exactly
        /// one culture.
        /// </summary>
        private Hashtable _languageIdIndexes;
        /// <summary>
        /// Keys are the upper-cased first two letters of a code; values are the code of the first
        /// configured culture with that prefix.
        /// </summary>
        private Hashtable _parentCultures;
        #endregion

        #region Singleton

        internal static readonly Cultures Instance = new Cultures();
        #endregion

        #region Methods

        internal bool Exists(string cultureCode)
        {
            if (cultureCode == null || cultureCode.Trim() == string.Empty)
            {
                return false;
            }
            // Lookups normalise the same way as the index keys, so " en-gb " matches "en-GB".
            return _keysIndexes.ContainsKey(cultureCode.Trim().ToUpperInvariant());
        }

        /// <summary>
        /// Check if a Language property has related Culture into configurarion 
        /// </summary>
        /// <param name="theLanguage"></param>
        internal bool Exists(Language theLanguage)
        {
            if (theLanguage == null)
            {
                return false;
            }
            
            return _languageIdIndexes.ContainsKey(theLanguage.LanguageId);
        }

        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        /// <summary>
        /// Return the Culture related to a specific culture code.
        /// </summary>
        /// <param name="cultureCode">Culture code.</param>
        /// <returns>Culture related to a specific culture code.</returns>
        /// <exception cref="ArgumentNullException">If null object is passed as argument.</exception>
        /// <exception cref="ArgumentOutOfRangeException">If cultureCode string passed as argument doesn't correspond to any valid culture code.</exception>
        internal Culture Item(string cultureCode)
        {
            int index;

            if (cultureCode == null || cultureCode.Trim()==string.Empty)
            {
                ArgumentNullException x = new ArgumentNullException("cultureCode", NullCultureMessage);
                Tracer.Trace(TraceLevel.Error, this, "Item", new object[]{cultureCode}, NullCultureMessage, x);
                throw x;
            }

            // A missing key gives null from Hashtable rather than throwing, and is turned into
            // ArgumentOutOfRangeException below.
            object key = this._keysIndexes[cultureCode.Trim().ToUpperInvariant()];

            if (key == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            index = (int)key;
            return this.Items[index];
        }

        /// <summary>
        /// Returns Culture realted to a Language.
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>        
        internal Culture Item(Language language)
        {
            if (language == null)
            {
                throw new ArgumentNullException("language");
            }

            object key = this._languageIdIndexes[language.LanguageId];

            if (key == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            var index = (int)key;
            return this.Items[index];
        }

        /// <summary>
        /// Check if exist a parent culture for cultureCode defined in Dalvato.Go.Dictionary.config
        /// For example if cultureCode it's "en-GB" and convenction parent culture is "en" the function return True
        /// if exist an sub culture that begin with "en-" by convention.
        /// </summary>
        /// <param name="cultureCode"></param>
        /// <returns></returns>
        internal bool ParentExists(string cultureCode)
        {
            if (cultureCode == null)
            {
                return false;
            }

            string code = GetParentCultureCode(cultureCode);
            // Only the prefix is checked here; ParentItem still throws if the mapped code is no
            // longer in the key index.
            return code != null && this._parentCultures.ContainsKey(code);
        }

        private static string GetParentCultureCode(string cultureCode)
        {
            // The length test uses the trimmed code, but Substring uses the untrimmed one, so "
            // en-GB" yields " E" rather than "EN".
            if (cultureCode.Trim().Length < 2)
            {
                return null;
            }
            // Example: "en-GB" gives "EN", which matches "en", "en-US" or any other configured
            // code starting with "en".
            return cultureCode.ToUpperInvariant().Substring(0, 2);
        }

        /// <summary>
        /// Returns Parent Culture object, for example if cultureCode it's "en-GB" and culture "en" exist, the object for "en" culture 
        /// is returned.
        /// </summary>
        /// <param name="cultureCode"></param>
        /// <returns></returns>
        internal Culture ParentItem(string cultureCode)
        {
            if (cultureCode == null || cultureCode.Trim() == string.Empty)
            {
                Tracer.Trace(TraceLevel.Error, this, "ParentItem(String)", new object[] { cultureCode}, NullCultureMessage);
                throw new ArgumentNullException("cultureCode", NullCultureMessage);                
            }

            if (this.ParentExists(cultureCode))
            {
                // The parent is whichever culture with this prefix came first in the
                // configuration, not necessarily the bare two-letter code.
                string parentCultureCode = this._parentCultures[GetParentCultureCode(cultureCode)].ToString();
                object key = this._keysIndexes[parentCultureCode.Trim().ToUpperInvariant()];
                if (key != null)
                {
                    int index = (int)key;
                    return this.Items[index];
                }
            }

            string message = string.Format("Missing parent culture for culture '{0}'.", cultureCode);
            Tracer.Trace(TraceLevel.Error, this, "ParentItem(String)", new object[] { cultureCode}, message);
            throw new ArgumentOutOfRangeException("cultureCode", message);
        }

        #endregion

        #region Properties
        internal List<Culture> Items { get; private set; }
        #endregion
        #region Constructors

        private Cultures()
        {
            InitLocalCollection();
        }

        private void InitLocalCollection()
        {
            this.Items = new List<Culture>();            
            this._keysIndexes = new Hashtable(); 
            this._languageIdIndexes = new Hashtable();
            this._parentCultures = new Hashtable();
            // Gives an empty list when the configuration could not be read, and null when it has
            // no CULTURES section, so Count below throws and the singleton fails to initialise.
            List<CultureElement>culturesFromConfig = DictionaryConfig.Instance.GetCulturesList();
            Tracer.Trace(TraceLevel.Debug, this, "InitLocalCollection()",null, "Loaded cultures: " + 
                string.Join(", ", (from x in culturesFromConfig select x.ToString()).ToArray()));
            
            for (int i=0; i < culturesFromConfig.Count; i++)
            {
                CultureElement element = culturesFromConfig[i];
                this.Items.Add(new Culture (element.CultureCode, element.LanguageId));
                // Hashtable.Add throws on a duplicate language ID or culture code, so each may
                // appear only once in the configuration.
                this._languageIdIndexes.Add(element.LanguageId, i);
                this._keysIndexes.Add(element.CultureCode.ToUpperInvariant(), i);
                
                // The first culture seen for a prefix wins, so configuration order decides which
                // culture is the parent.
                if (!this._parentCultures.ContainsKey(GetParentCultureCode(element.CultureCode)))
                {
                    this._parentCultures.Add(GetParentCultureCode(element.CultureCode), element.CultureCode);
                }
            }
        }
        #endregion
    }
}
