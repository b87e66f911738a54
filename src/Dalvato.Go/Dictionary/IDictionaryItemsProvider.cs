/*
 * Supplies localized string entries by language id or culture code; DictionaryKeyType tells a
 * caller which lookup the provider expects.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Common.Localization;

namespace Dalvato.Go.Dictionary
{
    public interface IDictionaryItemsProvider
    {
        DictionaryKeyTypeEnum DictionaryKeyType { get; }

        [Obsolete]
        List<DictionaryItemEntry> GetStrings(int languageId);

        List<DictionaryItemEntry> GetStrings(string cultureCode);
    }
}
