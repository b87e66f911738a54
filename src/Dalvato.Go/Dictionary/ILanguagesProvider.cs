/*
 * Returns the available language entries as a list.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Dictionary
{
    public interface ILanguagesProvider
    {
        List<LanguageEntry> GetLanguages();
    }
}
