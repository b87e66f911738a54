/*
 * Holds one translation entry per enum value, across any number of enum types. Each value is
 * wrapped in an EnumTranslationKey<T>, so equal underlying values of different types stay
 * distinct.
 */
using System.Collections.Generic;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Common
{
    public class EnumTranslationRepository
    {
        private readonly Dictionary<EnumTranslationKeyCore, TranslationEntry> _dictionary = new Dictionary<EnumTranslationKeyCore, TranslationEntry>();

        public void Add<T>(T keyValue, TranslationEntry entry)
        {
            var key = new EnumTranslationKey<T>(keyValue);
            // Dictionary.Add throws ArgumentException when the same value of the same type is
            // added twice.
            _dictionary.Add(key, entry);

        }

        public TranslationEntry Get<T>(T keyValue)
        {
            var key = new EnumTranslationKey<T>(keyValue);
            // The dictionary indexer throws KeyNotFoundException for a value that was never added.
            return _dictionary[key];
        }
    }
}
