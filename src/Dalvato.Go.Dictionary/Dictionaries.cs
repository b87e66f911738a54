/*
 * Caches loaded Dictionary objects per culture code and holds at most three at a time. On a cache
 * miss, Item builds a new Dictionary; if the cache is already full, it first evicts the entry with
 * the earliest CreationDateTime. The oldest loaded dictionary therefore goes first, however
 * recently it was used. Item and ClearCache take one shared lock, so lookups, loads and clears run
 * one at a time, and loading a new dictionary blocks other callers until the load finishes.
 */
using System;
using System.Collections;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
    internal sealed class Dictionaries
    {
        #region Data

        private const short DEFAULT_MAX_DICTIONARIES_COUNT = 3;

        private readonly Hashtable _dictionaries;
        private readonly object _syncThreads;
        #endregion

        #region Singleton section

        internal static readonly Dictionaries Instance = new Dictionaries();

        private Dictionaries()
        {
            // It is set only here. A value of zero or less would turn caching off (see
            // IsCacheEnabled), and Item would then build a fresh Dictionary on every call.
            this.MaxDictionariesCount = DEFAULT_MAX_DICTIONARIES_COUNT;
            this._dictionaries = new Hashtable(this.MaxDictionariesCount);
            this._syncThreads = new object();
        }
        #endregion

        #region Properties

        private bool IsCacheEnabled
        {
            get
            {
                return this.MaxDictionariesCount > 0;
            }
        }

        /// <summary>
        /// Property for dictionaries quantity, in simple
        /// cache strategy you can manage only a specific number
        /// of instance.
        /// </summary>
        private short MaxDictionariesCount { get; set; }

        private short Count
        {
            get
            {
                return (short) this._dictionaries.Count;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Generate dictionary key based on cultureCode provided
        /// </summary>
        /// <param name="cultureCode"></param>
        /// <returns></returns>
        private static string Key(string cultureCode)
        {
            // The code is used as given, so "en-GB" and "en-gb" are cached separately. A null code
            // gives "KEY_".
            return string.Format("KEY_{0}", cultureCode);
        }

        internal void ClearCache()
        {
            // Takes the lock that Item takes, so it does not run concurrently with Item.
            lock (this._syncThreads)
            {
                this._dictionaries.Clear();
            }
        }

        internal Dictionary Item(string cultureCode)
        {
            string key = Key(cultureCode);
            lock (this._syncThreads)
            {
                if (this._dictionaries.ContainsKey(key))
                {
                    return (Dictionary) this._dictionaries[key];
                }
                else
                {
                    // The dictionary is built inside the lock, so two threads asking for the same
                    // missing culture cannot both add it; Hashtable.Add would throw on the second
                    // attempt.
                    var newDictionary = new Dictionary(cultureCode);
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Debug, TraceScopes.Dictionary), string.Format("Dictionary {0} loaded, item count: {1}", cultureCode, newDictionary.ItemsCount));
                    if (this.IsCacheEnabled)
                    {
                        // Example: with en-GB, it-IT and fr-FR loaded in that order, a request for
                        // de-DE removes en-GB, which has the earliest CreationDateTime, and then
                        // adds de-DE.
                        if (this.Count == this.MaxDictionariesCount)
                        {
                            //Elimino il primo;
                            object key2Remove = null;
                            var minCreationTime = DateTime.MaxValue;
                            foreach (string candidate2Remove in this._dictionaries.Keys)
                            {
                                DateTime candidateTime = ((Dictionary) this._dictionaries[candidate2Remove]).CreationDateTime;
                                // This is the same as candidateTime < minCreationTime, so when two
                                // times are equal the first key seen is kept.
                                if (!(candidateTime >= minCreationTime))
                                {
                                    key2Remove = candidate2Remove;
                                    minCreationTime = candidateTime;        
                                }                                
                            }
                            if (key2Remove != null)
                            {
                                this._dictionaries.Remove(key2Remove);
                            }                            
                        }
                        this._dictionaries.Add(key, newDictionary);
                    }
                    return newDictionary;
                }                
            }
        }
        #endregion
    }
}
