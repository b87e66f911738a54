/*
 * Whether dictionary entries are keyed by numeric language id or culture code.
 */
namespace Dalvato.Go.Dictionary
{
    public enum DictionaryKeyTypeEnum
    {
        LanguageIdAsNumber = 0,
        CultureCodeAsString = 1
    }
}
